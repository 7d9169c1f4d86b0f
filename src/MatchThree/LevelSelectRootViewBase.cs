/*
 * Seeds a LevelSelectRootViewModel from inspector-serialized values and mirrors its two
 * collections, CategoryGroups and Pages, as child views. InitializeViewModel resolves the
 * serialized current-category view to its view model and copies the popup flag and the per-page
 * level limit. Bind then hands each collection, when its toggle is on, to BindToViewCollection
 * with its own create, added and removed hooks, parent transform and ordering flag. Unlike the
 * other views here, the default identifier is a fixed string rather than the inherited one.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using MatchThree;
using UniRx;

namespace MatchThree {
    public class LevelSelectRootViewBase : ViewBase {

        /// <summary>
        /// Each collection has its own parent transform and view-first flag; FormerlySerializedAs
        /// keeps values saved under the older lowercase names loading.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("_CategoryGroupsparent")]
        [UFGroup("CategoryGroups")]
        [HideInInspector]
        protected Transform _CategoryGroupsParent;

        [SerializeField]
        [FormerlySerializedAs("_CategoryGroupsviewFirst")]
        [UFGroup("CategoryGroups")]
        [HideInInspector]
        protected bool _CategoryGroupsViewFirst ;

        [SerializeField]
        [FormerlySerializedAs("_Pagesparent")]
        [UFGroup("Pages")]
        [HideInInspector]
        protected Transform _PagesParent;

        [SerializeField]
        [FormerlySerializedAs("_PagesviewFirst")]
        [UFGroup("Pages")]
        [HideInInspector]
        protected bool _PagesViewFirst ;

        /// <summary>
        /// Stored as a view, not a model: InitializeViewModel turns it into that view's
        /// CategoryViewModel.
        /// </summary>
        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public ViewBase _CurrentCategory;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public bool _DisplayPopup;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _MaxLevelInAPage;

        /// <summary>
        /// Each toggle gates only its own collection binding, so groups and pages can be bound
        /// independently.
        /// </summary>
        [UFToggleGroup("CategoryGroups")]
        [HideInInspector]
        public bool _BindCategoryGroups = true;

        [UFToggleGroup("Pages")]
        [HideInInspector]
        public bool _BindPages = true;

        public override string DefaultIdentifier {
            get {
                return "LevelSelectRoot";
            }
        }

        public override Type ViewModelType {
            get {
                return typeof(LevelSelectRootViewModel);
            }
        }

        public LevelSelectRootViewModel LevelSelectRoot {
            get {
                return ((LevelSelectRootViewModel)(this.ViewModelObject));
            }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            LevelSelectRootViewModel casted = ((LevelSelectRootViewModel)(model));
            // An unassigned view gives a null category, and a fetched model that is not a
            // CategoryViewModel also becomes null through the as-cast.
            casted.CurrentCategory = ((this._CurrentCategory == null) ? null : (ViewService.FetchViewModel(this._CurrentCategory) as CategoryViewModel));
            casted.DisplayPopup = this._DisplayPopup;
            casted.MaxLevelInAPage = this._MaxLevelInAPage;
        }

        /// <summary>
        /// Binds the specified view by creating the bindings to it's event or properties.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindCategoryGroups) {
                uFrame.MVVM.Bindings.ViewBindings.BindToViewCollection<CategoryGroupViewModel>(this, this.LevelSelectRoot.CategoryGroups, this.CategoryGroupsCreateView, this.CategoryGroupsAdded, this.CategoryGroupsRemoved, this._CategoryGroupsParent, this._CategoryGroupsViewFirst);
            }
            if (this._BindPages) {
                uFrame.MVVM.Bindings.ViewBindings.BindToViewCollection<PageViewModel>(this, this.LevelSelectRoot.Pages, this.PagesCreateView, this.PagesAdded, this.PagesRemoved, this._PagesParent, this._PagesViewFirst);
            }
        }

        /// <summary>
        /// Default creation instantiates a view for each group model; the added and removed hooks
        /// below do nothing unless overridden.
        /// </summary>
        public virtual ViewBase CategoryGroupsCreateView(ViewModel viewModel) {
            return this.InstantiateView(viewModel);
        }

        public virtual void CategoryGroupsAdded(ViewBase view) {
        }

        public virtual void CategoryGroupsRemoved(ViewBase view) {
        }

        /// <summary>
        /// Page creation follows the same pattern; LevelSelectRootView overrides it to cast the
        /// result to PageView.
        /// </summary>
        public virtual ViewBase PagesCreateView(ViewModel viewModel) {
            return this.InstantiateView(viewModel);
        }

        public virtual void PagesAdded(ViewBase view) {
        }

        public virtual void PagesRemoved(ViewBase view) {
        }
    }
}
