/*
 * Category group controller that adds nothing to base initialization, which only registers each
 * new view model with its manager.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    public class CategoryGroupController : CategoryGroupControllerBase
    {
        
        public override void InitializeCategoryGroup(CategoryGroupViewModel viewModel)
        {
            base.InitializeCategoryGroup(viewModel);
        }
    }
}
