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
    public class MyGoogleMobileAdsTestControllerBase : Controller
    {
        private IViewModelManager _MyGoogleMobileAdsTestViewModelManager;
        private MyServiceRootViewModel _MyServiceRoot;

        /// <summary>
        /// Filled by the uFrame container under this name; it must be set before Initialize or
        /// DisposingViewModel runs.
        /// </summary>
        [Inject("MyGoogleMobileAdsTest")]
        public IViewModelManager MyGoogleMobileAdsTestViewModelManager
        {
            get { return _MyGoogleMobileAdsTestViewModelManager; }
            set { _MyGoogleMobileAdsTestViewModelManager = value; }
        }

        [Inject("MyServiceRoot")]
        public MyServiceRootViewModel MyServiceRoot
        {
            get { return _MyServiceRoot; }
            set { _MyServiceRoot = value; }
        }


        public IEnumerable<MyGoogleMobileAdsTestViewModel> MyGoogleMobileAdsTestViewModels
        {
            get
            {
                // Filters out managed view models of any other type.
                return MyGoogleMobileAdsTestViewModelManager.OfType<MyGoogleMobileAdsTestViewModel>();
            }
        }

        public override void Setup()
        {
            base.Setup();
        }

        public override void Initialize(ViewModel viewModel)
        {
            base.Initialize(viewModel);
            // The cast throws if a view model of another type is passed.
            InitializeMyGoogleMobileAdsTest((MyGoogleMobileAdsTestViewModel)viewModel);
        }
        
        public virtual MyGoogleMobileAdsTestViewModel CreateMyGoogleMobileAdsTest()
        {
            // A new GUID gives each created view model a unique identifier.
            return (MyGoogleMobileAdsTestViewModel)Create(System.Guid.NewGuid().ToString());
        }

        public override ViewModel CreateEmpty()
        {
            return new MyGoogleMobileAdsTestViewModel(this.EventAggregator );
        }
        
        public virtual void InitializeMyGoogleMobileAdsTest(MyGoogleMobileAdsTestViewModel viewModel)
        {
            this.MyGoogleMobileAdsTestViewModelManager.Add(viewModel);
        }

        public override void DisposingViewModel(ViewModel viewModel)
        {
            base.DisposingViewModel(viewModel);
            // Removed after the base cleanup has run.
            this.MyGoogleMobileAdsTestViewModelManager.Remove(viewModel);
        }
    }

}
