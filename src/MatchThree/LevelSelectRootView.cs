/*
 * Level-select screen controller built on two snap scroll rects, one paging through category
 * groups and one through level pages. Start clears both and hooks their page-change callbacks.
 * Bind keeps the total-star label live, re-initializes each snap rect when the main menu requests
 * its screen, and returns to the first level page whenever a non-null category becomes current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uFrame.IOC;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;

namespace MatchThree
{
    public class LevelSelectRootView : LevelSelectRootViewBase
    {
        public Text Category_GroupName;
        public Text Category_GroupnStars;
        public Text Level_CategoryName;
        public Snap2DScrollRect CategoryGroupSnap;
        public Snap2DScrollRect LevelPageSnap;

        public List<Color> PageColors;

        public Text Level_CategorynStars;

        [Inject]
        public LevelManagerService LevelManagerService { get; set; }

        /// <summary>
        /// Clearing and hooking happen before base.Start, so both snap rects are empty and
        /// listening before the base startup runs.
        /// </summary>
        protected override IEnumerator Start() {
            this.CategoryGroupSnap.Clear(false);            
            this.LevelPageSnap.Clear(!this._PagesViewFirst);
            this.CategoryGroupSnap.onPageChanged += OnCategoryGroupChange;
            this.LevelPageSnap.onPageChanged += OnPageGroupChange;
            return base.Start();
        }

        public override void Bind() {
            base.Bind();

            this.BindProperty(LevelManagerService.TotalStarProperty, total => {
                Category_GroupnStars.text = total.ToString();
            },true);

            // Filtering by screen type means each snap rect is only re-initialized when its own
            // screen is requested; DisposeWith ties the subscription's disposal to this view.
            this.OnEvent<RequestMainMenuScreenCommand>()
            .Where(data => data.ScreenType == typeof(CategorySelectScreenViewModel))
            .Subscribe(_ =>
            {
                this.CategoryGroupSnap.Init();
            }).DisposeWith(this);

            this.OnEvent<RequestMainMenuScreenCommand>()
            .Where(data => { return data.ScreenType == typeof(LevelSelectScreenViewModel); })
            .Subscribe(_ =>
            {
                this.LevelPageSnap.Init();
                if (Level_CategorynStars != null) {
                    // Shows stars earned over the category's maximum of three per level: progress
                    // 10 across 6 levels reads 10/18.
                    Level_CategorynStars.text = LevelSelectRoot.CurrentCategory.Progress + "/" + LevelSelectRoot.CurrentCategory.Descriptor.Levels.Count * 3;
                }
            }).DisposeWith(this);

            // A null category, as InitializeViewModel sets when no category view is assigned, is
            // skipped.
            this.LevelSelectRoot.CurrentCategoryProperty.Where(category => category != null).Subscribe(category=>
            {
                // Each category switch starts the level pages again from the first page.
                LevelPageSnap.currentPage = 0;
                Level_CategoryName.text = category.Descriptor.CategoryName;
            }).DisposeWith(this);
        }

        /// <summary>
        /// Any index outside the service's group list, such as 3 when there are three groups,
        /// blanks the group name instead of throwing.
        /// </summary>
        public void OnCategoryGroupChange(int group)  {
            if (group >= 0 && group < LevelManagerService.CategoryGroups.Count) {
                Category_GroupName.text = LevelManagerService.CategoryGroups[group].Name;
            }
            else {
                Category_GroupName.text = string.Empty;
            }
        }

        /// <summary>
        /// Returns early when pages are missing, the index lies past the end or the page has no
        /// slots, before the first slot's level id is read.
        /// </summary>
        public void OnPageGroupChange(int page) {
            if (this.LevelSelectRoot.Pages == null) return;
            if (this.LevelSelectRoot.Pages.Count <= page) return;
            if (this.LevelSelectRoot.Pages[page].LevelSlots.Count <= 0) return;
            var level = this.LevelSelectRoot.Pages[page].LevelSlots[0].LevelId;
        }

        /// <summary>
        /// The as-cast yields null whenever the base creates something other than a PageView.
        /// </summary>
        public override ViewBase PagesCreateView(ViewModel viewModel) {
            return base.PagesCreateView(viewModel) as PageView;
        }

        public override void PagesAdded(ViewBase view) {
            base.PagesAdded(view);
        }

        public override ViewBase CategoryGroupsCreateView(ViewModel viewModel) {
            return this.InstantiateView(viewModel);
        }

        public override void CategoryGroupsAdded(ViewBase view) {            
            base.CategoryGroupsAdded(view);
        }
    }
}
