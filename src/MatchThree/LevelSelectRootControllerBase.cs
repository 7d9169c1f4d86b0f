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
    /// Base class for <see cref="LevelSelectRootController"/>
    /// </summary>
    public class LevelSelectRootControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _LevelSelectRootViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="LevelSelectRootViewModel"/> instances and contains all instances of <see cref="LevelSelectRootViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("LevelSelectRoot")]
        public uFrame.MVVM.IViewModelManager LevelSelectRootViewModelManager
        {
            get
            {
                return this._LevelSelectRootViewModelManager;
            }
            set
            {
                this._LevelSelectRootViewModelManager = value;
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
        /// IEnumerable version to access all instances of LevelSelectRootViewModel.  This is more lazy than using <see cref="uFrame.MVVM.ControllerBase.All"/>
        /// </summary>
        public System.Collections.Generic.IEnumerable<LevelSelectRootViewModel> LevelSelectRootViewModels
        {
            get
            {
                // Filtered lazily on each enumeration. If the manager has not been injected yet,
                // OfType throws on the null source.
                return this.LevelSelectRootViewModelManager.OfType<LevelSelectRootViewModel>();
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
        /// This will create/initialize a new instance of the <see cref="LevelSelectRootViewModel"/> and return the reference to it
        /// </summary>
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException if a view model of another type is passed in.
            this.InitializeLevelSelectRoot(((LevelSelectRootViewModel)(viewModel)));
        }
        
        /// <summary>
        /// This will create/initialize a new iniavailable LevelSelectRootViewModel and return the reference to it
        /// </summary>
        public virtual LevelSelectRootViewModel CreateLevelSelectRoot()
        {
            // Every call gets a fresh GUID string as identifier, so repeated creations never share
            // an id.
            return ((LevelSelectRootViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        /// <summary>
        /// This method is used by uFrame to construct a new instance of LevelSelectRootViewModel when binding from Xml or when the ViewModelManager resolves the Item property
        /// </summary>
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // The new instance shares this controller's EventAggregator.
            return new LevelSelectRootViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Populate the data for the <see cref="LevelSelectRootViewModel"/>
        /// </summary>
        public virtual void InitializeLevelSelectRoot(LevelSelectRootViewModel viewModel)
        {
            // Adding to the manager is what makes the instance appear in
            // LevelSelectRootViewModels. Overrides must call this base method or the instance
            // stays unregistered.
            this.LevelSelectRootViewModelManager.Add(viewModel);
        }
        
        /// <summary>
        /// Called when an instance of LevelSelectRootViewModel is being destroyed 
        /// </summary>
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Pairs with the Add in InitializeLevelSelectRoot. Without it, disposed instances
            // would still be enumerated.
            this.LevelSelectRootViewModelManager.Remove(viewModel);
        }
        
    }
}
