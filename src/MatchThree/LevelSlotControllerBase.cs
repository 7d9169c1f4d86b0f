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
    /// Base class for <see cref="LevelSlotController"/>
    /// </summary>
    public class LevelSlotControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _LevelSlotViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="LevelSlotViewModel"/> instances and contains all instances of <see cref="LevelSlotViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("LevelSlot")]
        public uFrame.MVVM.IViewModelManager LevelSlotViewModelManager
        {
            get
            {
                return this._LevelSlotViewModelManager;
            }
            set
            {
                this._LevelSlotViewModelManager = value;
            }
        }
        
        private LevelSelectRootViewModel _LevelSelectRoot;
        
        /// <summary>
        /// The reference to the injected or selected <see cref="LevelSelectRootViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("LevelSelectRoot")]
        public LevelSelectRootViewModel LevelSelectRoot
        {
            get
            {
                return this._LevelSelectRoot;
            }
            set
            {
                this._LevelSelectRoot = value;
            }
        }
        
        /// <summary>
        /// IEnumerable version to access all instances of LevelSlotViewModel.  This is more lazy than using <see cref="uFrame.MVVM.ControllerBase.All"/>
        /// </summary>
        public System.Collections.Generic.IEnumerable<LevelSlotViewModel> LevelSlotViewModels
        {
            get
            {
                // Filtered lazily on each enumeration. A manager that is not yet injected makes
                // OfType throw on the null source.
                return this.LevelSlotViewModelManager.OfType<LevelSlotViewModel>();
            }
        }
        
        /// <summary>
        /// Called before any initialization occurs when the Controller is created
        /// </summary>
        public override void Setup()
        {
            base.Setup();
        }
        
        /// <summary>
        /// This will create/initialize a new instance of the <see cref="LevelSlotViewModel"/> and return the reference to it
        /// </summary>
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type.
            this.InitializeLevelSlot(((LevelSlotViewModel)(viewModel)));
        }
        
        /// <summary>
        /// This will create/initialize a new iniavailable LevelSlotViewModel and return the reference to it
        /// </summary>
        public virtual LevelSlotViewModel CreateLevelSlot()
        {
            // Each call gets a new GUID string as identifier, so ids never repeat.
            return ((LevelSlotViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        /// <summary>
        /// This method is used by uFrame to construct a new instance of LevelSlotViewModel when binding from Xml or when the ViewModelManager resolves the Item property
        /// </summary>
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // The instance shares this controller's EventAggregator.
            return new LevelSlotViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Populate the data for the <see cref="LevelSlotViewModel"/>
        /// </summary>
        public virtual void InitializeLevelSlot(LevelSlotViewModel viewModel)
        {
            // The command actions are bound before the instance is registered, so any slot
            // reachable through the manager already routes both commands here.
            viewModel.UpdateLevelSlotView.Action = new System.Action<UpdateLevelSlotViewCommand>(this.UpdateLevelSlotViewHandler);
            viewModel.LevelSelect.Action = new System.Action<LevelSelectCommand>(this.LevelSelectHandler);
            // Overrides of InitializeLevelSlot must call base, or the commands stay unbound and
            // the slot is never registered.
            this.LevelSlotViewModelManager.Add(viewModel);
        }
        
        /// <summary>
        /// Called when an instance of LevelSlotViewModel is being destroyed 
        /// </summary>
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Undoes the Add in InitializeLevelSlot so disposed slots drop out of
            // LevelSlotViewModels.
            this.LevelSlotViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Access this property in derived classes to code the logic for the UpdateLevelSlotView command
        /// </summary>
        public virtual void UpdateLevelSlotView(LevelSlotViewModel viewModel)
        {
        }
        
        /// <summary>
        /// Access this property in derived classes to code the logic for the LevelSelect command
        /// </summary>
        public virtual void LevelSelect(LevelSlotViewModel viewModel)
        {
        }
        
        /// <summary>
        /// Handler for the UpdateLevelSlotView command, it will ensure that the command passes through the <see cref="UpdateLevelSlotView"/> method before being published
        /// </summary>
        public virtual void UpdateLevelSlotViewHandler(UpdateLevelSlotViewCommand command)
        {
            // Unlike LevelSelect, this command is not published after handling. A sender of
            // another type reaches the override as null.
            this.UpdateLevelSlotView(command.Sender as LevelSlotViewModel);
        }
        
        /// <summary>
        /// Handler for the LevelSelect command, it will ensure that the command passes through the <see cref="LevelSelect"/> method before being published
        /// </summary>
        public virtual void LevelSelectHandler(LevelSelectCommand command)
        {
            // A sender that is not a LevelSlotViewModel reaches the override as null.
            this.LevelSelect(command.Sender as LevelSlotViewModel);
            // Published only after the override has run, so subscribers see the command after
            // local handling.
            this.Publish(command);
        }
    }
}
