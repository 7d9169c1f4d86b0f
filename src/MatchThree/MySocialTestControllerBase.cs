// ReSharper disable All
namespace MatchThree
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using UniRx;
    using UnityEngine;
    using uFrame.Attributes;
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.Serialization;


    /// <summary>
    /// Keeps the view models it creates and initializes in the injected manager, and drops them
    /// from it on disposal.
    /// </summary>
    public class MySocialTestControllerBase : Controller
    {
        private IViewModelManager _MySocialTestViewModelManager;
        private MyServiceRootViewModel _MyServiceRoot;

        /// <summary>
        /// Filled by the uFrame container under this name; it must be set before use.
        /// </summary>
        [Inject("MySocialTest")]
        public IViewModelManager MySocialTestViewModelManager
        {
            get { return _MySocialTestViewModelManager; }
            set { _MySocialTestViewModelManager = value; }
        }

        [Inject("MyServiceRoot")]
        public MyServiceRootViewModel MyServiceRoot
        {
            get { return _MyServiceRoot; }
            set { _MyServiceRoot = value; }
        }


        public IEnumerable<MySocialTestViewModel> MySocialTestViewModels
        {
            get
            {
                return MySocialTestViewModelManager.OfType<MySocialTestViewModel>();
            }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws for any view model that is not a MySocialTestViewModel.
            InitializeMySocialTest((MySocialTestViewModel)viewModel);
        }
        
        public virtual MySocialTestViewModel CreateMySocialTest()
        {
            // A GUID identifier keeps each created instance distinct.
            return (MySocialTestViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override ViewModel CreateEmpty()
        {
            return new MySocialTestViewModel(this.EventAggregator );
        }
        
        public virtual void InitializeMySocialTest(MySocialTestViewModel viewModel)
        {
            this.MySocialTestViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removed only after the base disposal completes.
            this.MySocialTestViewModelManager.Remove(viewModel);
        }
    }

}
