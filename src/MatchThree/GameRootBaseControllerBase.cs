using System;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.IOC;
using System.Linq;
using UniRx;
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// Base class for <see cref="GameRootBaseController"/>
    /// </summary>
    public class GameRootBaseControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _GameRootBaseViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="GameRootBaseViewModel"/> instances and contains all instances of <see cref="GameRootBaseViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("GameRootBase")]
        public uFrame.MVVM.IViewModelManager GameRootBaseViewModelManager
        {
            get
            {
                return this._GameRootBaseViewModelManager;
            }
            set
            {
                this._GameRootBaseViewModelManager = value;
            }
        }
        
        /// <summary>
        /// IEnumerable version to access all instances of GameRootBaseViewModel.
        /// </summary>
        public System.Collections.Generic.IEnumerable<GameRootBaseViewModel> GameRootBaseViewModels
        {
            get
            {
                return this.GameRootBaseViewModelManager.OfType<GameRootBaseViewModel>();
            }
        }
        
        /// <summary>
        /// Called before any initialization occurs when the Controller is created
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            this.OnEvent<GameEndEvent>().Subscribe(this.GameEndEventHandler);
        }
        
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            this.InitializeGameRootBase(((GameRootBaseViewModel)(viewModel)));
        }
        
        public virtual GameRootBaseViewModel CreateGameRootBase()
        {
            return ((GameRootBaseViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            return new GameRootBaseViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Routes the three game root commands to this controller and registers the view model.
        /// </summary>
        public virtual void InitializeGameRootBase(GameRootBaseViewModel viewModel)
        {
            viewModel.GameRoot_Start.Action = new System.Action<GameRoot_StartCommand>(this.GameRoot_StartHandler);
            viewModel.GameRoot_Replay.Action = new System.Action<GameRoot_ReplayCommand>(this.GameRoot_ReplayHandler);
            viewModel.GameRoot_Clear.Action = new System.Action<GameRoot_ClearCommand>(this.GameRoot_ClearHandler);
            this.GameRootBaseViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.GameRootBaseViewModelManager.Remove(viewModel);
        }
        
        public virtual void GameRoot_Start(GameRootBaseViewModel viewModel)
        {
        }
        
        public virtual void GameRoot_Replay(GameRootBaseViewModel viewModel)
        {
        }
        
        public virtual void GameRoot_Clear(GameRootBaseViewModel viewModel)
        {
        }
        
        /// <summary>
        /// Called for every game root this controller holds when a game ends.
        /// </summary>
        public virtual void OnGameEndEvent(GameRootBaseViewModel viewModel, GameEndEvent data)
        {
        }
        
        public virtual void GameRoot_StartHandler(GameRoot_StartCommand command)
        {
            this.GameRoot_Start(command.Sender as GameRootBaseViewModel);
            this.Publish(command);
        }
        
        public virtual void GameRoot_ReplayHandler(GameRoot_ReplayCommand command)
        {
            this.GameRoot_Replay(command.Sender as GameRootBaseViewModel);
            this.Publish(command);
        }
        
        public virtual void GameRoot_ClearHandler(GameRoot_ClearCommand command)
        {
            this.GameRoot_Clear(command.Sender as GameRootBaseViewModel);
            this.Publish(command);
        }
        
        public virtual void GameEndEventHandler(GameEndEvent data)
        {
            foreach (var viewModel in this.GameRootBaseViewModels.ToArray())
            {
                this.OnGameEndEvent(viewModel, data);
            }
        }
    }
}
