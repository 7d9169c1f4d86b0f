/*
 * Category controller whose CategorySelect adds nothing before the base handler publishes the
 * command.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    public class CategoryController : CategoryControllerBase
    {
        
        public override void CategorySelect(CategoryViewModel viewModel)
        {
            base.CategorySelect(viewModel);
        }
    }
}
