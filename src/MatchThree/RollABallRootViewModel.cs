/*
 * Concrete roll-a-ball root view model that adds nothing to its base and only passes the event
 * aggregator through.
 */
namespace MatchThree
{
    using UniRx;
    using UnityEngine;
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.Attributes;
    using uFrame.MVVM;
    using uFrame.ECS;
    using uFrame.Serialization;
    
    public class RollABallRootViewModel : RollABallRootViewModelBase {
        
        public RollABallRootViewModel(IEventAggregator aggregator)
            : 
                base(aggregator)
        {
        }
    }
}
