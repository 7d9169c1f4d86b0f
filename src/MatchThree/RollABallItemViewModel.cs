/*
 * Item view model; isFree returns true only when Bitmask is zero and Type is ItemType.None.
 */
using UniRx;
using Common;
using uFrame.Kernel;
using UnityEngine;

namespace MatchThree
{
    public partial class RollABallItemViewModel : RollABallItemViewModelBase
    {
        public RollABallItemViewModel(IEventAggregator aggregator) : base(aggregator) {
        }

        public bool isFree() {
            return Bitmask == 0 && Type == ItemType.None;
        }
    }
}
