/*
 * Declares a game-end event with a win flag, and a UI component that turns button presses into
 * game root commands or state changes, and state changes into panels, popups and level changes.
 * The base component stamps each command with the view model as Sender before pushing it into its
 * signal. Bind then wires the buttons and subscribes to the next-level and state properties.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.Kernel;

namespace MatchThree
{
	public class GameEndEventBase {
		private bool _Win;
		public bool Win { get { return _Win; } set { _Win=value; } }
	}
	public class GameEndEvent : GameEndEventBase {
	}
	public class GameRootBaseBindUIComponentBase : uFrame.MVVM.ViewComponent {
		public virtual GameRootBaseViewModel GameRootBase { get { return (GameRootBaseViewModel)View.ViewModelObject; } }
		/// <summary>
		/// Each parameterless Execute builds a fresh command, sets the current view model as Sender
		/// and pushes it into the matching signal; the overloads below do the same with a
		/// caller-supplied command.
		/// </summary>
		public virtual void ExecuteGameRoot_Start() {
			GameRoot_StartCommand command = new GameRoot_StartCommand();
			command.Sender = GameRootBase;
			GameRootBase.GameRoot_Start.OnNext(command);
		}
		public virtual void ExecuteGameRoot_Replay() {
			GameRoot_ReplayCommand command = new GameRoot_ReplayCommand();
			command.Sender = GameRootBase;
			GameRootBase.GameRoot_Replay.OnNext(command);
		}
		public virtual void ExecuteGameRoot_Clear() {
			GameRoot_ClearCommand command = new GameRoot_ClearCommand();
			command.Sender = GameRootBase;
			GameRootBase.GameRoot_Clear.OnNext(command);
		}
		public virtual void ExecuteGameRoot_Start(GameRoot_StartCommand command) {
			command.Sender = GameRootBase;
			GameRootBase.GameRoot_Start.OnNext(command);
		}
		public virtual void ExecuteGameRoot_Replay(GameRoot_ReplayCommand command) {
			command.Sender = GameRootBase;
			GameRootBase.GameRoot_Replay.OnNext(command);
		}
		public virtual void ExecuteGameRoot_Clear(GameRoot_ClearCommand command) {
			command.Sender = GameRootBase;
			GameRootBase.GameRoot_Clear.OnNext(command);
		}
	}
	public class GameRootBaseBindUIComponent : GameRootBaseBindUIComponentBase {
		public GameObject _Play; public GameObject _Pause; public GameObject _Win; public GameObject _GameOver; public Button Play_BtnPause; public Button Play_BtnClear; public Button Pause_BtnResume; public Button Pause_BtnClose; public Button Win_BtnReplay; public Button Win_BtnNext; public Button Win_BtnCategory; public Button GameOver_Replay;
		public override void Bind(uFrame.MVVM.ViewBase view) {
			base.Bind(  view);
			var gameRootView = view as GameRootViewBase;
			view.BindButtonToCommand<GameRoot_ClearCommand>(Play_BtnClear, GameRootBase.GameRoot_Clear);
			// Pause only takes effect from Play, so pressing it on a Win or GameOver screen leaves
			// the state unchanged.
			view.BindButtonToHandler(Play_BtnPause, () => { if (GameRootBase.State==GameState.Play) { GameRootBase.State= GameState.Pause; } });
			view.BindButtonToHandler(Pause_BtnResume, () => { GameRootBase.State = GameState.Play; });
			// Closing the pause panel behaves exactly like Resume: both return to Play, which the
			// state binding turns into closing the popup.
			view.BindButtonToHandler(Pause_BtnClose, () => { GameRootBase.State = GameState.Play; });

			view.BindButtonToCommand<GameRoot_ReplayCommand>(Win_BtnReplay, GameRootBase.GameRoot_Replay);
			view.BindButtonToHandler(Win_BtnNext, () => { gameRootView.LevelManagerService.PlayNextLevel(); });
			view.BindButtonToCommand<GameRoot_ReplayCommand>(GameOver_Replay, GameRootBase.GameRoot_Replay);

			view.BindProperty(gameRootView.LevelManagerService.NextLevelProperty, (next) =>
			{
				// Exactly one of Next and Category is visible: Next when a following level exists,
				// Category when NextLevel is null.
				Win_BtnNext.gameObject.SetActive(next != null);
				Win_BtnCategory.gameObject.SetActive(next==null);
			}, true);

			view.BindProperty(GameRootBase.StateProperty, (state) =>
			{
				// The play panel stays active in every state, while each overlay panel is shown
				// for one state only, so at most one overlay is visible.
				_Play.SetActive(true);
				_Pause.SetActive(state==GameState.Pause);
				_Win.SetActive(state == GameState.Win);
				_GameOver.SetActive(state == GameState.GameOver);

				if (state==GameState.Play) {
					PopupManager.Instance.ClosePopup();
				}
				if (state==GameState.Pause) {
					PopupManager.Instance.ShowPopup(PopupEnum.Pause)
						.Subscribe();
				}

				if (state==GameState.Win) {
					// Play modes other than Normal and TimeTrial get neither a popup nor an
					// automatic next level on Win.
					if (GameRootBase.PlayMode==GamePlayMode.Normal) {
						// After 500 ms, a normal level shows the Win popup, unless Replay or Next
						// has already left the Win state.
						Observable.Timer(System.TimeSpan.FromMilliseconds(500))
							.Where(_ => GameRootBase.State == GameState.Win)
							.Subscribe(_ =>
							{
								PopupManager.Instance.ShowPopup(PopupEnum.Win)
									.Subscribe();
							});
					}
					else if (GameRootBase.PlayMode == GamePlayMode.TimeTrial) {
						// In time trial the next level starts 500 ms after Win without rechecking
						// the state, so it goes ahead even if the state changed in the meantime.
						Observable.Timer(System.TimeSpan.FromMilliseconds(500))
							.Subscribe(_ =>
							{
								LevelManagerService.Instance.PlayNextLevel();
							});
					}
				}
				if (state==GameState.GameOver) {
					PopupManager.Instance.ShowPopup(PopupEnum.GameOver)
						.Subscribe();
				}
			}, true);
		}
	}
}
