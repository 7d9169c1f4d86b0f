/*
 * Concrete game root view model that adds nothing beyond its generated base class.
 */
using UniRx;
using Common;
using uFrame.Kernel;
using UnityEngine;

namespace MatchThree
{
    public class GameRootBaseViewModel : GameRootBaseViewModelBase
    {
        public GameRootBaseViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }
}
