/*
 * Command types for the board and root view models: nine in all, two of them carrying an Argument.
 * The board controller routes seven; the root controller routes RAB_HintCommand and
 * RAB_UndoCommand.
 */
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// Generated from: RollABallBoard
    /// </summary>
    public class RAB_InitItemsCommand : uFrame.MVVM.ViewModelCommand
    {
    }

    public class RAB_MoveItemCommand : uFrame.MVVM.ViewModelCommand
    {
        /// <summary>
        /// Cast to int by RollABallBoardController and used as the index into
        /// RollABallHelper.directionPoints.
        /// </summary>
        public RAB_DirectionEnum Argument { get; set; }
    }

    public class RAB_WinCommand : uFrame.MVVM.ViewModelCommand
    {
    }

    public class RAB_MouseOnItemCommand : uFrame.MVVM.ViewModelCommand
    {
        public RollABallItemViewModel Argument { get; set; }
    }

    public class RAB_DoHintCommand : uFrame.MVVM.ViewModelCommand
    {
    }

    public class RAB_DoUndoCommand : uFrame.MVVM.ViewModelCommand
    {
    }

    public class RAB_DoRollCommand : uFrame.MVVM.ViewModelCommand
    {
    }

    /// <summary>
    /// Generated from: RollABallRoot
    /// </summary>
    public class RAB_HintCommand : uFrame.MVVM.ViewModelCommand
    {
    }

    public class RAB_UndoCommand : uFrame.MVVM.ViewModelCommand
    {
    }
}
