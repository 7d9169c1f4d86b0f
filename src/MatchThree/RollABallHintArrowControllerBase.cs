/*
 * Creates hint arrow view models and keeps every live one in a manager injected under the
 * "RollABallHintArrow" identifier. Arrows have no commands, so initializing one only registers it
 * with the manager, and disposing it unregisters it.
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
    /// Base class for <see cref="RollABallHintArrowController"/>
    /// </summary>
    public class RollABallHintArrowControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _RollABallHintArrowViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="RollABallHintArrowViewModel"/> instances and contains all instances of <see cref="RollABallHintArrowViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("RollABallHintArrow")]
        public uFrame.MVVM.IViewModelManager RollABallHintArrowViewModelManager
        {
            get
            {
                return this._RollABallHintArrowViewModelManager;
            }
            set
            {
                this._RollABallHintArrowViewModelManager = value;
            }
        }
        
        public System.Collections.Generic.IEnumerable<RollABallHintArrowViewModel> RollABallHintArrowViewModels
        {
            get
            {
                // Filters the manager's entries down to arrows, evaluated anew on each
                // enumeration.
                return this.RollABallHintArrowViewModelManager.OfType<RollABallHintArrowViewModel>();
            }
        }
        
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // A direct cast: any other view model type throws InvalidCastException.
            this.InitializeRollABallHintArrow(((RollABallHintArrowViewModel)(viewModel)));
        }
        
        public virtual RollABallHintArrowViewModel CreateRollABallHintArrow()
        {
            // Each arrow gets a new GUID string as its identifier.
            return ((RollABallHintArrowViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // A bare arrow sharing this controller's event aggregator.
            return new RollABallHintArrowViewModel(this.EventAggregator);
        }
        
        public virtual void InitializeRollABallHintArrow(RollABallHintArrowViewModel viewModel)
        {
            // Registering here is what makes the arrow appear in RollABallHintArrowViewModels.
            this.RollABallHintArrowViewModelManager.Add(viewModel);
        }
        
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removed after the base disposal step, so the arrow leaves
            // RollABallHintArrowViewModels.
            this.RollABallHintArrowViewModelManager.Remove(viewModel);
        }
    }
}
