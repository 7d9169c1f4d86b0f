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
    /// Base class for <see cref="PageController"/>
    /// </summary>
    public class PageControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _PageViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="PageViewModel"/> instances and contains all instances of <see cref="PageViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("Page")]
        public uFrame.MVVM.IViewModelManager PageViewModelManager
        {
            get
            {
                return this._PageViewModelManager;
            }
            set
            {
                this._PageViewModelManager = value;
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
        /// IEnumerable version to access all instances of PageViewModel.  This is more lazy than using <see cref="uFrame.MVVM.ControllerBase.All"/>
        /// </summary>
        public System.Collections.Generic.IEnumerable<PageViewModel> PageViewModels
        {
            get
            {
                // Filtered lazily on each enumeration. A null, uninjected manager makes OfType
                // throw.
                return this.PageViewModelManager.OfType<PageViewModel>();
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
        /// This will create/initialize a new instance of the <see cref="PageViewModel"/> and return the reference to it
        /// </summary>
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type.
            this.InitializePage(((PageViewModel)(viewModel)));
        }
        
        /// <summary>
        /// This will create/initialize a new iniavailable PageViewModel and return the reference to it
        /// </summary>
        public virtual PageViewModel CreatePage()
        {
            // Each call gets a new GUID string as identifier, so ids never repeat.
            return ((PageViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        /// <summary>
        /// This method is used by uFrame to construct a new instance of PageViewModel when binding from Xml or when the ViewModelManager resolves the Item property
        /// </summary>
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // The instance shares this controller's EventAggregator.
            return new PageViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Populate the data for the <see cref="PageViewModel"/>
        /// </summary>
        public virtual void InitializePage(PageViewModel viewModel)
        {
            // Registration is what makes the page appear in PageViewModels. Overrides must call
            // base.
            this.PageViewModelManager.Add(viewModel);
        }
        
        /// <summary>
        /// Called when an instance of PageViewModel is being destroyed 
        /// </summary>
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Undoes the Add in InitializePage so disposed pages are no longer enumerated.
            this.PageViewModelManager.Remove(viewModel);
        }
    }
}
