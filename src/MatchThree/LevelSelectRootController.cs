/*
 * Builds the level select tree when the root view model is initialized. It creates one category
 * group view model per group in LevelManagerService and fills each with category view models whose
 * Descriptor points at the matching scene category. Nothing is built when CategoryViewFirst is
 * set.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    public class LevelSelectRootController : LevelSelectRootControllerBase
    {
        
        [uFrame.IOC.Inject]
        public CategoryGroupController CategoryGroupController;
        
        [uFrame.IOC.Inject]
        public CategoryController CategoryController;
        
        [uFrame.IOC.Inject]
        public LevelManagerService LevelManagerService
        {
            get;
            set;
        }
        
        public override void InitializeLevelSelectRoot(LevelSelectRootViewModel viewModel)
        {
            base.InitializeLevelSelectRoot(viewModel);
            this.InitCategories();
        }

        private void InitCategories()
        {
            if (!LevelManagerService.CategoryViewFirst)
            {
                // Ids run on across groups instead of restarting in each group: groups of 3 and 2
                // categories give ids 0-2, then 3-4.
                int categoryIndex = 0;
                for (int i = 0; i < LevelManagerService.CategoryGroups.Count; i++)
                {
                    var categoryGroupViewModel = CategoryGroupController.CreateCategoryGroup();
                    LevelSelectRoot.CategoryGroups.Add(categoryGroupViewModel);

                    for (int j = 0; j < LevelManagerService.CategoryGroups[i].Categories.Count; j++)
                    {
                        // A null category is only logged; a view model is still created with a
                        // null Descriptor, so the ids stay contiguous.
                        if (LevelManagerService.CategoryGroups[i].Categories[j] == null) Debug.LogError("Error : Category " + LevelManagerService.CategoryGroups[i].Name + "-" + j + " is null, please check in kernel scene");
                        var categoryViewModel = CategoryController.CreateCategory();
                        categoryViewModel.Id = categoryIndex;
                        // Every category starts unlocked here, and UnlockCondition is not
                        // consulted.
                        categoryViewModel.IsUnlocked = true;
                        categoryViewModel.Descriptor = LevelManagerService.CategoryGroups[i].Categories[j];
                        categoryGroupViewModel.Categories.Add(categoryViewModel);
                        categoryIndex++;
                    }
                }
            }
        }
    }
}
