/*
 * Bridges level commands and game events to the shared root view model. StartLevelCommandHandler
 * shows the play screen, copies the level data and starts the root. GameEndEventHandler scores a
 * won level or moves on in endless play. The hint count is read from PlayerPrefs once in Setup,
 * and every later change is saved back and mirrored to the root. The Escape key is turned into a
 * CustomEscapeEvent, whose handler closes popups or changes state in a fixed order of priority.
 */
using MatchThree;
using System;
using UniRx;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using UnityEngine;

namespace MatchThree {
public class RollABallServiceBase : SystemServiceMonoBehavior {
	public override void Setup(){
		base.Setup ();

		// Routes both events to virtual handlers that do nothing here, so a subclass only
		// overrides what it needs.
		this.OnEvent<StartLevelCommand>().Subscribe(StartLevelCommandHandler);
		this.OnEvent<GameEndEvent>().Subscribe(GameEndEventHandler);
	}

	public virtual void StartLevelCommandHandler(StartLevelCommand data){
	}

	public virtual void GameEndEventHandler(GameEndEvent data){
	}
}

public class RollABallService : RollABallServiceBase {
    [Inject("RollABallRoot")]
    public RollABallRootViewModel RollABallRoot;

    [Inject]
    public LevelManagerService LevelManagerService
    {
        get;
        set;
    }

    /// <summary>
    /// Holds the shared hint count; the root controller raises and lowers it.
    /// </summary>
    public P<int> nHintsProperty = new P<int>();

	public override void Setup()
    {
		base.Setup();

        //Get the current nHints value and update the UI
        nHintsProperty.Value = PlayerPrefs.GetInt("nHints");

        // Every write is saved to PlayerPrefs and copied to the root, so the stored and shown
        // counts stay the same.
        nHintsProperty.Subscribe(nHints =>
        {
            //Save the new nHints value and update the UI
            PlayerPrefs.SetInt("nHints", nHints);
            RollABallRoot.nHints = nHints;
        });

        // Only the first matching branch acts: a How-To-Play popup, then the rate-us popup, then
        // pause or resume, then a return to level select after a win or while busy. A GameOver
        // state matches none of these, so Escape does nothing then.
        this.OnEvent<CustomEscapeEvent>().Subscribe(_ =>
        {
            if (PopupManager.Instance._currentPopup == PopupEnum.HowToPlay)
            {
                PopupManager.Instance.ClosePopup();
            }
            else if (RateUsManager.Instance.IsShowing)
            {
                RateUsManager.Instance.IsShowing = false;
            }
            else if (RollABallRoot.State == GameState.Play)
            {
                RollABallRoot.State = GameState.Pause;
            }
            else if (RollABallRoot.State == GameState.Pause)
            {
                RollABallRoot.State = GameState.Play;
                // Resuming also closes the pause popup, but only when it is the one open.
                if (PopupManager.Instance._currentPopup == PopupEnum.Pause)
                {
                    PopupManager.Instance.ClosePopup();
                }
            }
            else if (RollABallRoot.State == GameState.Win || RollABallRoot.State == GameState.Busy)
            {
                var cmd = new RequestMainMenuScreenCommand();
                cmd.ScreenType = typeof(LevelSelectScreenViewModel);
                Publish(cmd);
            }
        });
	}

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Publish(new CustomEscapeEvent());
        }
    }

	public override void StartLevelCommandHandler (StartLevelCommand data)
	{
		base.StartLevelCommandHandler (data);

        var cmd = new RequestMainMenuScreenCommand();
        cmd.ScreenType = typeof(PlayScreenViewModel);
        Publish(cmd);

        // Endless play runs as TimeTrial, and any other play runs as Normal.
        if (this.LevelManagerService.IsEndlessPlay)
        {
            RollABallRoot.PlayMode = GamePlayMode.TimeTrial;
        }
        else
        {
            RollABallRoot.PlayMode = GamePlayMode.Normal;
        }

		RollABallRoot.nHints = nHintsProperty.Value;
		RollABallRoot.CategoryId = data.Input.CategoryId;
		RollABallRoot.LevelId = data.Input.LevelId;
		// Win scoring reads HintSteps from this descriptor, so it must be a RollABallLevel.
		RollABallRoot.LevelDescriptor = data.Input.Descriptor as RollABallLevel;
        RollABallRoot.Board.LevelDescriptor = data.Input.Descriptor as RollABallLevel;

        RollABallRoot.GameRoot_Start.Publish();
	}

	public override void GameEndEventHandler (GameEndEvent data)
	{
		base.GameEndEventHandler (data);

		if (data.Win)
		{
            if (!LevelManagerService.IsEndlessPlay)
            {
                // Stars come from moves beyond the hint solution length. With 5 hint steps: 5 or
                // fewer moves give 3, 6 to 8 give 2, and 9 or more give 1.
                int star = 1;
                if (RollABallRoot.nMoves <= RollABallRoot.LevelDescriptor.HintSteps.Count)
                {
                    star = 3;
                }
                else if(RollABallRoot.nMoves - RollABallRoot.LevelDescriptor.HintSteps.Count <= 3)
                {
                    star = 2;
                }
                LevelManagerService.SaveLevelData(LevelManagerService.CurrentCategory.Id, RollABallRoot.LevelId, star, RollABallRoot.nMoves);

                RollABallRoot.State = GameState.Win;
            }
            else
            {
                // Endless play saves no stars and goes straight to the next level.
                LevelManagerService.PlayNextLevel();
            }
        }
        else
        {
            RollABallRoot.State = GameState.GameOver;
        }
	}
}
}
