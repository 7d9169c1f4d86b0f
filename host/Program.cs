// The start program: does the host engine's part for the game and no more. It loads the kernel
// scene and the first scene (IntroScene, or the scene named on the command line), runs the frame
// loop on simulated time and reads commands from standard input, one a line:
//   click NAME       clicks the active object NAME (or showing the text NAME), or the nearest clickable parent
//   key KEY          presses a key (Escape is the back button)
//   move COL ROW DIR moves the board's tile at COL ROW (Top, Right, Bottom or Left), as a drag would
//   wait SECONDS     lets simulated time pass
//   show             prints the screen
// The game runs for one second before the first command. After each command (the first three
// also let one second pass) it prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MatchThree;
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        Debug.Output = line => Console.WriteLine("log: " + line);
        Scenes.Register();
        SceneManager.LoadScene(Scenes.Kernel);
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "IntroScene");
        Engine.Advance(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                WatchBoards();
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Show();
        }
        return 0;
    }

    static void Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(string.Join(" ", words.Skip(1)));
                Engine.Advance(1);
                break;
            case "key":
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                Engine.Advance(1);
                break;
            case "move":
                var board = Board();
                if (board == null) throw new Exception("no board on the screen");
                var point = new Point(int.Parse(words[1]), int.Parse(words[2]));
                board.ExecuteRAB_MouseOnItem(board.RollABallBoard.Items.FirstOrDefault(item => item.Point == point));
                board.ExecuteRAB_MoveItem((RAB_DirectionEnum)Enum.Parse(typeof(RAB_DirectionEnum), words[3], true));
                Engine.Advance(1);
                break;
            case "wait":
                Engine.Advance(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                break;
            default:
                throw new Exception("unknown command " + words[0]);
        }
    }

    static GameObject Find(string name, Transform t)
    {
        if (!t.gameObject.activeInHierarchy) return null;
        var text = t.GetComponent<Text>();
        if (t.name == name || text != null && text.text == name) return t.gameObject;
        foreach (Transform child in t)
        {
            var found = Find(name, child);
            if (found != null) return found;
        }
        return null;
    }

    static void Click(string name)
    {
        var target = Engine.Roots.Select(root => Find(name, root.transform)).FirstOrDefault(found => found != null);
        if (target == null) throw new Exception("nothing active is called " + name);
        for (var t = target.transform; t != null; t = t.parent)
        {
            var handlers = t.GetComponents<IPointerClickHandler>();
            if (handlers.Length == 0) continue;
            foreach (var handler in handlers) handler.OnPointerClick(new PointerEventData());
            return;
        }
        throw new Exception(name + " does not take clicks");
    }

    static RollABallBoardViewBase Board()
    {
        return Engine.Roots.SelectMany(root => root.GetComponentsInChildren<RollABallBoardViewBase>()).FirstOrDefault();
    }

    static bool Shows(Transform t)
    {
        return t.gameObject.activeInHierarchy &&
            (t.GetComponent<Graphic>() != null || t.GetComponent<Button>() != null || t.GetComponent<Toggle>() != null ||
             t.GetComponent<RollABallBoardViewBase>() != null || t.Cast<Transform>().Any(Shows));
    }

    static void Show()
    {
        foreach (var root in Engine.Roots.Where(root => Shows(root.transform)))
            Print(root.transform, 1);
    }

    static void Print(Transform t, int depth)
    {
        var pad = new string(' ', depth * 2);
        var line = pad + t.name;
        var text = t.GetComponent<Text>();
        if (text != null) line += ": " + text.text;
        var image = t.GetComponent<Image>();
        if (image != null && image.fillAmount < 1) line += " (fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + ")";
        var toggle = t.GetComponent<Toggle>();
        if (toggle != null) line += toggle.isOn ? " [on]" : " [off]";
        if (t.GetComponent<Button>() != null) line += " [button]";
        Console.WriteLine(line);
        var board = t.GetComponent<RollABallBoardViewBase>();
        if (board != null)
        {
            PrintBoard(board.RollABallBoard, pad + "  ");
            return;
        }
        foreach (Transform child in t)
            if (Shows(child)) Print(child, depth + 1);
    }

    const string Glyphs = " ╵╶└╷│┌├╴┘─┴┐┤┬┼";

    /// <summary>Draws the board as a renderer would: each cell's open sides, free cells blank,
    /// fixed tiles marked with *, then the hint arrow.</summary>
    static void PrintBoard(RollABallBoardViewModel board, string pad)
    {
        if (board == null || board.LevelDescriptor == null || board.Items.Count == 0) return;
        int cols = board.LevelDescriptor.Cols, rows = board.LevelDescriptor.Rows;
        Console.WriteLine(pad + "   " + string.Concat(Enumerable.Range(0, cols).Select(c => c.ToString().PadRight(3))));
        for (int row = 0; row < rows; row++)
        {
            var cells = Enumerable.Range(0, cols).Select(col =>
            {
                var item = board.Items.First(i => i.Point == new Point(col, row));
                var glyph = item.Bitmask == 0 && item.Type != ItemType.None ? '■' : Glyphs[item.Bitmask & 15];
                return glyph + (item.Type == ItemType.Fixed ? "* " : "  ");
            });
            Console.WriteLine(pad + row.ToString().PadRight(3) + string.Concat(cells));
        }
        if (board.IsHinting && board.HintArrow != null && board.HintArrow.RootPoint != null)
            Console.WriteLine(pad + "hint: move " + board.HintArrow.RootPoint.toString() + " " + board.HintArrow.Direction);
    }

    static readonly HashSet<RollABallBoardViewModel> watched = new HashSet<RollABallBoardViewModel>();

    /// <summary>Shows the ball rolling its path, as the renderer would, on every board of the game.</summary>
    static void WatchBoards()
    {
        foreach (var view in Engine.Roots.SelectMany(root => root.GetComponentsInChildren<RollABallBoardViewBase>(true)))
        {
            var board = view.RollABallBoard;
            if (board == null || !watched.Add(board)) continue;
            board.RAB_DoRoll.Subscribe(_ =>
                Console.WriteLine("ball rolls: " + string.Join(" ", board.GetBallMovePath().Select(p => p.toString()))));
        }
    }
}
