/*
 * Concrete hint arrow view model; all state and serialization come from its generated base.
 */
using UniRx;
using Common;
using uFrame.Kernel;
using UnityEngine;

namespace MatchThree
{
    public class RollABallHintArrowViewModel : RollABallHintArrowViewModelBase
    {
        public RollABallHintArrowViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }
}
