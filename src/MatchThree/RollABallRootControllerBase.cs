/*
 * Extends the game root controller with the roll-a-ball root: it creates root view models, keeps
 * live ones in a manager, and routes the root's RAB_Hint and RAB_Undo commands to overridable
 * methods that are empty here. Each handler calls its method with the sender cast to a root, then
 * republishes the command. The root is injected under the same "RollABallRoot" identifier that
 * RollABallBoardControllerBase uses, and RollABallBoardController changes its nMoves.
 */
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
    /// Base class for <see cref="RollABallRootController"/>
    /// </summary>
    public class RollABallRootControllerBase : GameRootBaseController
    {
        
        /// <summary>
        /// Subscriptions that last while a game runs; the controller clears them when it ends.
        /// </summary>
        protected CompositeDisposable _myDisposables = new CompositeDisposable();
        
        private uFrame.MVVM.IViewModelManager _RollABallRootViewModelManager;
        
        private RollABallRootViewModel _RollABallRoot;
        
        /// <summary>
        /// Injected under the same "RollABallRoot" identifier as the root view model below; the two
        /// differ by type.
        /// </summary>
        [uFrame.IOC.Inject("RollABallRoot")]
        public uFrame.MVVM.IViewModelManager RollABallRootViewModelManager
        {
            get
            {
                return this._RollABallRootViewModelManager;
            }
            set
            {
                this._RollABallRootViewModelManager = value;
            }
        }
        
        /// <summary>
        /// The reference to the injected or selected <see cref="RollABallRootViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("RollABallRoot")]
        public RollABallRootViewModel RollABallRoot
        {
            get
            {
                return this._RollABallRoot;
            }
            set
            {
                this._RollABallRoot = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<RollABallRootViewModel> RollABallRootViewModels
        {
            get
            {
                // Filters the manager's entries down to roots, evaluated anew on each enumeration.
                return this.RollABallRootViewModelManager.OfType<RollABallRootViewModel>();
            }
        }
        
        /// <summary>
        /// The game root part is initialized first, then the roll-a-ball part.
        /// </summary>
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // A direct cast: a view model of another type throws InvalidCastException, after the
            // game root part has already run.
            this.InitializeRollABallRoot(((RollABallRootViewModel)(viewModel)));
        }
        
        public virtual RollABallRootViewModel CreateRollABallRoot()
        {
            // Each root gets a new GUID string as its identifier.
            return ((RollABallRootViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // A bare root sharing this controller's event aggregator.
            return new RollABallRootViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRollABallRoot(RollABallRootViewModel viewModel)
        {
            // Each Action points its command at the handler of the same name below.
            viewModel.RAB_Hint.Action = new System.Action<RAB_HintCommand>(this.RAB_HintHandler);
            viewModel.RAB_Undo.Action = new System.Action<RAB_UndoCommand>(this.RAB_UndoHandler);
            // Registering here is what makes the root appear in RollABallRootViewModels.
            this.RollABallRootViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removed after the base disposal step, so the root leaves RollABallRootViewModels.
            this.RollABallRootViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty hooks, each run just before its command is published.
        /// </summary>
        public virtual void RAB_Hint(RollABallRootViewModel viewModel)
        {
        }
        
        public virtual void RAB_Undo(RollABallRootViewModel viewModel)
        {
        }
        
        public virtual void RAB_HintHandler(RAB_HintCommand command)
        {
            // as gives null when the sender is not a root, and the hook then receives null.
            this.RAB_Hint(command.Sender as RollABallRootViewModel);
            // Published after the hook, so listeners see the root as the hook left it.
            this.Publish(command);
        }
        
        public virtual void RAB_UndoHandler(RAB_UndoCommand command)
        {
            this.RAB_Undo(command.Sender as RollABallRootViewModel);
            this.Publish(command);
        }
    }
}
