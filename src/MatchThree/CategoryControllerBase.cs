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
    /// Base class for <see cref="CategoryController"/>
    /// </summary>
    public class CategoryControllerBase : uFrame.MVVM.Controller
    {
        
        private uFrame.MVVM.IViewModelManager _CategoryViewModelManager;
        
        /// <summary>
        /// The manager used to create <see cref="CategoryViewModel"/> instances and contains all instances of <see cref="CategoryViewModel"/>
        /// </summary>
        [uFrame.IOC.Inject("Category")]
        public uFrame.MVVM.IViewModelManager CategoryViewModelManager
        {
            get
            {
                return this._CategoryViewModelManager;
            }
            set
            {
                this._CategoryViewModelManager = value;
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
        /// IEnumerable version to access all instances of CategoryViewModel.  This is more lazy than using <see cref="uFrame.MVVM.ControllerBase.All"/>
        /// </summary>
        public System.Collections.Generic.IEnumerable<CategoryViewModel> CategoryViewModels
        {
            get
            {
                // Filtered lazily on each enumeration. If the manager has not been injected,
                // OfType throws on the null source.
                return this.CategoryViewModelManager.OfType<CategoryViewModel>();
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
        /// This will create/initialize a new instance of the <see cref="CategoryViewModel"/> and return the reference to it
        /// </summary>
        public override void Initialize(uFrame.MVVM.ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws InvalidCastException for any other view model type.
            this.InitializeCategory(((CategoryViewModel)(viewModel)));
        }
        
        /// <summary>
        /// This will create/initialize a new iniavailable CategoryViewModel and return the reference to it
        /// </summary>
        public virtual CategoryViewModel CreateCategory()
        {
            // Each call gets a new GUID string as identifier.
            return ((CategoryViewModel)(this.Create(System.Guid.NewGuid().ToString())));
        }
        
        /// <summary>
        /// This method is used by uFrame to construct a new instance of CategoryViewModel when binding from Xml or when the ViewModelManager resolves the Item property
        /// </summary>
        public override uFrame.MVVM.ViewModel CreateEmpty()
        {
            // The instance shares this controller's EventAggregator.
            return new CategoryViewModel(this.EventAggregator);
        }
        
        /// <summary>
        /// Populate the data for the <see cref="CategoryViewModel"/>
        /// </summary>
        public virtual void InitializeCategory(CategoryViewModel viewModel)
        {
            // The select action is bound before registration, so every category held by the
            // manager already routes CategorySelect here. Overrides must call base.
            viewModel.CategorySelect.Action = new System.Action<CategorySelectCommand>(this.CategorySelectHandler);
            this.CategoryViewModelManager.Add(viewModel);
        }
        
        /// <summary>
        /// Called when an instance of CategoryViewModel is being destroyed 
        /// </summary>
        public override void DisposingViewModel(uFrame.MVVM.ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Undoes the Add in InitializeCategory so disposed categories leave
            // CategoryViewModels.
            this.CategoryViewModelManager.Remove(viewModel);
        }
        
        /// <summary>
        /// Access this property in derived classes to code the logic for the CategorySelect command
        /// </summary>
        public virtual void CategorySelect(CategoryViewModel viewModel)
        {
        }
        
        /// <summary>
        /// Handler for the CategorySelect command, it will ensure that the command passes through the <see cref="CategorySelect"/> method before being published
        /// </summary>
        public virtual void CategorySelectHandler(CategorySelectCommand command)
        {
            // A sender that is not a CategoryViewModel reaches the override as null.
            this.CategorySelect(command.Sender as CategoryViewModel);
            // Published only after the override runs, so subscribers act after local handling.
            this.Publish(command);
        }
    }
}
