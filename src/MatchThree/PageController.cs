/*
 * Page controller with no extra initialization; the base only registers the page view model with
 * its manager.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    public class PageController : PageControllerBase
    {
        
        public override void InitializePage(PageViewModel viewModel)
        {
            base.InitializePage(viewModel);
        }
    }
}
