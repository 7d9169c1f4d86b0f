/*
 * Creates item view models and keeps each live one in a manager injected under "RollABallItem".
 * Initializing an item only adds it to the manager and disposing removes it; items carry no
 * commands. RollABallBoardController calls CreateRollABallItem once per cell when it lays out a
 * board, then sets each item's Id, Point, Bitmask, Type and flags.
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
    /// Base class for <see cref="RollABallItemController"/>
    /// </summary>
    public class RollABallItemControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _RollABallItemViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="RollABallItemViewModel"/> instances and contains all instances of <see cref="RollABallItemViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("RollABallItem")]
        public uFrame.MVVM.IViewModelManager RollABallItemViewModelManager
        {
            get
            {
                return this._RollABallItemViewModelManager;
            }
            set
            {
                this._RollABallItemViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<RollABallItemViewModel> RollABallItemViewModels
        {
            get
            {
                // Filters the manager's entries down to items, evaluated anew on each enumeration.
                return this.RollABallItemViewModelManager.OfType<RollABallItemViewModel>();
            }
        }
        
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // A direct cast: any other view model type throws InvalidCastException.
            this.InitializeRollABallItem(((RollABallItemViewModel)(viewModel)));
        }
        
        public virtual RollABallItemViewModel CreateRollABallItem()
        {
            // Each item gets a new GUID string as its identifier.
            return ((RollABallItemViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // A bare item sharing this controller's event aggregator.
            return new RollABallItemViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRollABallItem(RollABallItemViewModel viewModel)
        {
            this.RollABallItemViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removed after the base disposal step, so the item leaves RollABallItemViewModels.
            this.RollABallItemViewModelManager.Remove(viewModel);
        }
    }
}
