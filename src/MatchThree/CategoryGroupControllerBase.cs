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
    /// Base class for <see cref="CategoryGroupController"/>
    /// </summary>
    public class CategoryGroupControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _CategoryGroupViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="CategoryGroupViewModel"/> instances and contains all instances of <see cref="CategoryGroupViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("CategoryGroup")]
        public uFrame.MVVM.IViewModelManager CategoryGroupViewModelManager
        {
            get
            {
                return this._CategoryGroupViewModelManager;
            }
            set
            {
                this._CategoryGroupViewModelManager = value;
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
        /// IEnumerable version to access all instances of CategoryGroupViewModel.  This is more lazy than using <see cref="uFrame.MVVM.ControllerBase.All"/>
        /// </summary>
        public System.Collections.Generic.IEnumerable<CategoryGroupViewModel> CategoryGroupViewModels
        {
            get
            {
                // Filtered lazily on each enumeration. A null, uninjected manager makes OfType
                // throw.
                return this.CategoryGroupViewModelManager.OfType<CategoryGroupViewModel>();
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
        /// This will create/initialize a new instance of the <see cref="CategoryGroupViewModel"/> and return the reference to it
        /// </summary>
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type.
            this.InitializeCategoryGroup(((CategoryGroupViewModel)(viewModel)));
        }
        
        /// <summary>
        /// This will create/initialize a new iniavailable CategoryGroupViewModel and return the reference to it
        /// </summary>
        public virtual CategoryGroupViewModel CreateCategoryGroup()
        {
            // Each call gets a new GUID string as identifier.
            return ((CategoryGroupViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        /// <summary>
        /// This method is used by uFrame to construct a new instance of CategoryGroupViewModel when binding from Xml or when the ViewModelManager resolves the Item property
        /// </summary>
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // The instance shares this controller's EventAggregator.
            return new CategoryGroupViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Populate the data for the <see cref="CategoryGroupViewModel"/>
        /// </summary>
        public virtual void InitializeCategoryGroup(CategoryGroupViewModel viewModel)
        {
            // Registration is what makes the group appear in CategoryGroupViewModels. Overrides
            // must call base or the group stays unregistered.
            this.CategoryGroupViewModelManager.Add(viewModel);
        }
        
        /// <summary>
        /// Called when an instance of CategoryGroupViewModel is being destroyed 
        /// </summary>
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Undoes the Add in InitializeCategoryGroup so disposed groups are dropped.
            this.CategoryGroupViewModelManager.Remove(viewModel);
        }
    }
}
