/*
 * Creates board view models, routes each of their seven commands to an overridable method, and
 * tracks every live board in an injected manager. A board is added to the manager when Initialize
 * runs on it and removed when it is disposed. Every command handler first calls its virtual method
 * with the sender cast to a board, then republishes the command on the event aggregator, so
 * listeners run after the subclass has acted. The methods here are empty; RollABallBoardController
 * overrides them with the game rules and changes the injected root's move count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.IOC;
using System.Linq;
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// Base class for <see cref="RollABallBoardController"/>
    /// </summary>
    public class RollABallBoardControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _RollABallBoardViewModelManager;
        
        private RollABallRootViewModel _RollABallRoot;
        
        /// <summary>
        /// The manager used to create <see cref="RollABallBoardViewModel"/> instances and contains all instances of <see cref="RollABallBoardViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("RollABallBoard")]
        public uFrame.MVVM.IViewModelManager RollABallBoardViewModelManager
        {
            get
            {
                return this._RollABallBoardViewModelManager;
            }
            set
            {
                this._RollABallBoardViewModelManager = value;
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
        
        /// <summary>
        /// OfType skips entries of other types and is evaluated anew on each enumeration, so it
        /// reflects boards added or removed since.
        /// </summary>
        public System.Collections.Generic.IEnumerable<RollABallBoardViewModel> RollABallBoardViewModels
        {
            get
            {
                return this.RollABallBoardViewModelManager.OfType<RollABallBoardViewModel>();
            }
        }
        
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // A direct cast: a view model of another type throws InvalidCastException here, while
            // the handlers below use as and pass null instead.
            this.InitializeRollABallBoard(((RollABallBoardViewModel)(viewModel)));
        }
        
        public virtual RollABallBoardViewModel CreateRollABallBoard()
        {
            // A new GUID string as identifier, so each created board gets a distinct one.
            return ((RollABallBoardViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // The bare board gets this controller's aggregator; its commands reach this controller
            // only once InitializeRollABallBoard has run on it.
            return new RollABallBoardViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Routes the board's seven commands to this controller and registers the view model.
        /// </summary>
        public virtual void InitializeRollABallBoard(RollABallBoardViewModel viewModel)
        {
            viewModel.RAB_InitItems.Action = new System.Action<RAB_InitItemsCommand>(this.RAB_InitItemsHandler);
            viewModel.RAB_MoveItem.Action = new System.Action<RAB_MoveItemCommand>(this.RAB_MoveItemHandler);
            viewModel.RAB_Win.Action = new System.Action<RAB_WinCommand>(this.RAB_WinHandler);
            viewModel.RAB_MouseOnItem.Action = new System.Action<RAB_MouseOnItemCommand>(this.RAB_MouseOnItemHandler);
            viewModel.RAB_DoHint.Action = new System.Action<RAB_DoHintCommand>(this.RAB_DoHintHandler);
            viewModel.RAB_DoUndo.Action = new System.Action<RAB_DoUndoCommand>(this.RAB_DoUndoHandler);
            viewModel.RAB_DoRoll.Action = new System.Action<RAB_DoRollCommand>(this.RAB_DoRollHandler);
            // Added so RollABallBoardViewModels lists it; DisposingViewModel removes it again.
            this.RollABallBoardViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            this.RollABallBoardViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Empty hooks, each run just before its command is published; RollABallBoardController
        /// overrides them.
        /// </summary>
        public virtual void RAB_InitItems(RollABallBoardViewModel viewModel)
        {
        }
        
        public virtual void RAB_MoveItem(RollABallBoardViewModel viewModel, RAB_DirectionEnum arg)
        {
        }
        
        public virtual void RAB_Win(RollABallBoardViewModel viewModel)
        {
        }
        
        public virtual void RAB_MouseOnItem(RollABallBoardViewModel viewModel, RollABallItemViewModel arg)
        {
        }
        
        public virtual void RAB_DoHint(RollABallBoardViewModel viewModel)
        {
        }
        
        public virtual void RAB_DoUndo(RollABallBoardViewModel viewModel)
        {
        }
        
        public virtual void RAB_DoRoll(RollABallBoardViewModel viewModel)
        {
        }
        
        public virtual void RAB_InitItemsHandler(RAB_InitItemsCommand command)
        {
            // as gives null when the sender is not a board, and the hook then receives null.
            this.RAB_InitItems(command.Sender as RollABallBoardViewModel);
            // Published after the hook, so listeners see the board as the hook left it.
            this.Publish(command);
        }
        
        public virtual void RAB_MoveItemHandler(RAB_MoveItemCommand command)
        {
            // Argument is the direction to move; RollABallBoardController casts it to an index
            // into RollABallHelper.directionPoints.
            this.RAB_MoveItem(command.Sender as RollABallBoardViewModel, command.Argument);
            this.Publish(command);
        }
        
        public virtual void RAB_WinHandler(RAB_WinCommand command)
        {
            this.RAB_Win(command.Sender as RollABallBoardViewModel);
            // RollABallBoardController's RAB_Win publishes a GameEndEvent, which therefore goes
            // out before this RAB_WinCommand.
            this.Publish(command);
        }
        
        public virtual void RAB_MouseOnItemHandler(RAB_MouseOnItemCommand command)
        {
            // Argument is the item under the pointer, which RollABallBoardController stores as the
            // board's CurrentItem.
            this.RAB_MouseOnItem(command.Sender as RollABallBoardViewModel, command.Argument);
            this.Publish(command);
        }
        
        public virtual void RAB_DoHintHandler(RAB_DoHintCommand command)
        {
            this.RAB_DoHint(command.Sender as RollABallBoardViewModel);
            this.Publish(command);
        }
        
        public virtual void RAB_DoUndoHandler(RAB_DoUndoCommand command)
        {
            this.RAB_DoUndo(command.Sender as RollABallBoardViewModel);
            this.Publish(command);
        }
        
        public virtual void RAB_DoRollHandler(RAB_DoRollCommand command)
        {
            // RollABallBoardController's override only starts a timer, so this command is
            // published before the win, which comes when the timer fires.
            this.RAB_DoRoll(command.Sender as RollABallBoardViewModel);
            this.Publish(command);
        }
    }
}
