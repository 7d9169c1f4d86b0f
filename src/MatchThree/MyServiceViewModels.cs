/*
 * Three view models with no state or commands: the scene root, which MyServiceSystemLoader creates
 * once, and two test models whose managers and controllers that loader registers.
 */
using uFrame.Kernel;
using uFrame.MVVM;

namespace MatchThree
{
    /// <summary>
    /// Root of the service test scene.
    /// </summary>
    public class MyServiceRootViewModel : ViewModel
    {
        public MyServiceRootViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }

    public class MySocialTestViewModel : ViewModel
    {
        public MySocialTestViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }

    public class MyGoogleMobileAdsTestViewModel : ViewModel
    {
        public MyGoogleMobileAdsTestViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }
}
