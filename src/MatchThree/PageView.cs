/*
 * Level page view that shows or hides its GameObject from the page model's Active flag and creates
 * one slot view per level slot model. The added and removed hooks do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;

namespace MatchThree
{
    public class PageView : PageViewBase
    {
        internal PaginationScript pagination;
        internal Color color;

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            
        }
        public override void Bind() {
            base.Bind();

            this.BindProperty(Page.ActiveProperty, value =>
            {
                this.gameObject.SetActive(value);
            },true);
        }


        /// <summary>
        /// The as-cast returns null if the instantiated view is not a LevelSlotView.
        /// </summary>
        public override ViewBase LevelSlotsCreateView(ViewModel viewModel) {
            return InstantiateView(viewModel) as LevelSlotView;
        }
        
        public override void LevelSlotsAdded(ViewBase view) {
            
        }

        public override void LevelSlotsRemoved(ViewBase view) {
           
        }
    }
}
