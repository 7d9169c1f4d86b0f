/*
 * Runs the roll-a-ball game root. It wires the board the first time one appears, starts each round
 * and checks every clear, hint and undo request against the board's IsPlaying and IsHinting flags.
 * The hint count lives in the injected RollABallService, and this class raises or lowers it.
 */
using MatchThree;
using UniRx;
using UnityEngine;
using System.Collections;
using uFrame.Kernel;
using uFrame.IOC;

namespace MatchThree {
public class RollABallRootController : RollABallRootControllerBase  {
    [Inject]
    public RollABallService RollABallService
    {
        get;
        set;
    }

	public override void InitializeRollABallRoot(RollABallRootViewModel viewModel)
    {
        base.InitializeRollABallRoot(viewModel);
        // Take(1) wires only the first non-null board; a board assigned later gets no
        // subscriptions from here.
        viewModel.BoardProperty.Where(board => board != null).Take(1).Subscribe(board =>
        {
            RateUsManager.DontShowAgain = false;
            RateUsManager.LastTimeRate = RateUsManager.Instance.UnixTimeNow();
            #region Events of Board
            // Keeps board.IsPlaying true only in the Play state, so Clear, Hint and Undo below do
            // nothing while paused or won.
            viewModel.StateProperty.Subscribe(state => 
			{ 
				board.IsPlaying = state == GameState.Play; 
			} );

            board.RAB_Win.Subscribe(_ =>
            {
                viewModel.State = GameState.Busy;
                // Disposes the collected subscriptions, which include the StartGame coroutine
                // added in GameRoot_Start.
                _myDisposables.Clear();
                RateUsManager.Instance.ShouldShowRateUs = true;
            });
			#endregion
        });
    }

    public override void OnGameEndEvent(GameRootBaseViewModel viewModel, GameEndEvent data)
    {
        base.OnGameEndEvent(viewModel, data);
        // The award is used once: one hint is added, then the flag is reset so a later game end
        // does not add another.
        if (LevelManagerService.Instance.Award)
        {
            RollABallService.nHintsProperty.Value += 1;
            LevelManagerService.Instance.Award = false;
        }
    }

    public override void GameRoot_Start(GameRootBaseViewModel viewModel)
    {
        base.GameRoot_Start(viewModel);

        // The cast expects a RollABallRootViewModel; for any other type gameRoot is null and the
        // next line throws.
        RollABallRootViewModel gameRoot = viewModel as RollABallRootViewModel;
        // Each start counts its moves from 0.
        gameRoot.nMoves = 0;

        RateUsManager.Instance.CheckShowRateUs();

        Observable.FromCoroutine(() => StartGame(gameRoot))
            .Subscribe(_ => { }).AddTo(_myDisposables);
    }

    private IEnumerator StartGame(RollABallRootViewModel gameRoot)
    {
        // Checks once per frame, so items, clock and sound start only after the rate-us object is
        // hidden.
        while (RateUsManager.Instance.gameObject.activeSelf)
        {
            yield return null;
        }

        gameRoot.Board.RAB_InitItems.Publish();
        StartClock(gameRoot);

        MyAudioControllerService.Instance.Play(SoundEnum.GameStart);
    }

    public override void GameRoot_Replay(GameRootBaseViewModel viewModel)
    {
        base.GameRoot_Replay(viewModel);
        // Replay goes through the full start path, so moves reset and the board is reinitialized.
        viewModel.GameRoot_Start.Publish();
    }

    public override void GameRoot_Clear(GameRootBaseViewModel viewModel)
    {
        base.GameRoot_Clear(viewModel);

        if (RollABallRoot.Board.IsPlaying && !RollABallRoot.Board.IsHinting)
        {
            RollABallRoot.Board.RAB_InitItems.Publish();
            RollABallRoot.nMoves = 0;
        }
    }

    public override void RAB_Hint(RollABallRootViewModel viewModel)
    {
        base.RAB_Hint(viewModel);

        // A hint needs at least one left. The board is then cleared and the moves reset before the
        // hint runs.
        if (RollABallRoot.Board.IsPlaying && !RollABallRoot.Board.IsHinting && viewModel.nHints > 0)
        {
            RollABallService.nHintsProperty.Value -= 1;
            viewModel.GameRoot_Clear.Publish();
            viewModel.Board.RAB_DoHint.Publish();
        }
    }

    public override void RAB_Undo(RollABallRootViewModel viewModel)
    {
        base.RAB_Undo(viewModel);

        if (RollABallRoot.Board.IsPlaying && !RollABallRoot.Board.IsHinting)
        {
            viewModel.Board.RAB_DoUndo.Publish();
        }
    }
}
}
