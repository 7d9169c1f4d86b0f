/*
 * Registers, in the container, a view model manager and a controller for each of the two test view
 * models, then one shared root view model. Each controller comes from Container.CreateInstance and
 * is registered under its base controller type.
 */
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// Registers the service test controllers with their managers and the "MyServiceRoot" view
    /// model they inject.
    /// </summary>
    public class MyServiceSystemLoader : SystemLoader
    {
        public override void Load()
        {
            Container.RegisterViewModelManager<MySocialTestViewModel>(new ViewModelManager<MySocialTestViewModel>());
            Container.RegisterController<MySocialTestControllerBase>(Container.CreateInstance(typeof(MySocialTestControllerBase)) as MySocialTestControllerBase);
            Container.RegisterViewModelManager<MyGoogleMobileAdsTestViewModel>(new ViewModelManager<MyGoogleMobileAdsTestViewModel>());
            Container.RegisterController<MyGoogleMobileAdsTestControllerBase>(Container.CreateInstance(typeof(MyGoogleMobileAdsTestControllerBase)) as MyGoogleMobileAdsTestControllerBase);
            // The view model is created and registered with the same "MyServiceRoot" identifier,
            // so an injection by that name resolves to this instance.
            Container.RegisterViewModel<MyServiceRootViewModel>(this.CreateViewModel<MyServiceRootViewModel>("MyServiceRoot"), "MyServiceRoot");
        }
    }
}
