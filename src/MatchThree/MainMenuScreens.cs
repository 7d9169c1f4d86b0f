/*
 * Three view models, for the category select, level select and play screens, that add no
 * properties or commands; each only hands the event aggregator to the ViewModel base.
 */
using uFrame.Kernel;
using uFrame.MVVM;

namespace MatchThree
{
    public class CategorySelectScreenViewModel : ViewModel
    {
        public CategorySelectScreenViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }

    public class LevelSelectScreenViewModel : ViewModel
    {
        public LevelSelectScreenViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }

    public class PlayScreenViewModel : ViewModel
    {
        public PlayScreenViewModel(IEventAggregator aggregator) : base(aggregator) {
        }
    }
}
