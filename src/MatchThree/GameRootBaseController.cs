using System;
using System.Collections;
using UnityEngine;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using UniRx;
using MatchThree;

namespace MatchThree
{
    public class GameRootBaseController : GameRootBaseControllerBase
    {
        [Inject]
        public LevelManagerService LevelManagerService { get; set; }

        private IDisposable _timer;

        /// <summary>
        /// A level starts in Play with its clock stopped at 0.
        /// </summary>
        public override void GameRoot_Start(GameRootBaseViewModel viewModel)
        {
            base.GameRoot_Start(viewModel);
            viewModel.TimeCount = 0;
            viewModel.State = GameState.Play;
            if (_timer != null) _timer.Dispose();
        }

        /// <summary>
        /// Starts the clock from 0 once the board is set up. It runs while in Play; when the
        /// level has a time limit and it runs out, the game ends lost.
        /// </summary>
        protected void StartClock(GameRootBaseViewModel viewModel)
        {
            viewModel.TimeCount = 0;
            if (_timer != null) _timer.Dispose();
            _timer = Observable.FromCoroutine(() => CountTime(viewModel, LevelManagerService.CurrentLevel.Descriptor.TimeLimit)).Subscribe();
        }

        private IEnumerator CountTime(GameRootBaseViewModel viewModel, int timeLimit)
        {
            while (timeLimit <= 0 || viewModel.TimeCount < timeLimit)
            {
                yield return null;
                if (viewModel.State == GameState.Play)
                {
                    viewModel.TimeCount += Time.deltaTime;
                }
                else if (viewModel.State != GameState.Pause)
                {
                    yield break;
                }
            }
            Publish(new GameEndEvent() { Win = false });
        }
    }
}
