/*
 * Category-group view that creates one child view per category view model through InstantiateView
 * and otherwise keeps the base setup and binding. The added and removed hooks are empty, so
 * nothing extra happens when categories enter or leave the group.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;

namespace MatchThree
{
    public class CategoryGroupView : CategoryGroupViewBase
    {
        public override ViewBase CategoriesCreateView(ViewModel viewModel)
        {
            return this.InstantiateView(viewModel);
        }

        public override void CategoriesAdded(ViewBase view)
        {
            
        }

        public override void CategoriesRemoved(ViewBase view)
        {
            
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
