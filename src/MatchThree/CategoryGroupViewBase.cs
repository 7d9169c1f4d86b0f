/*
 * Seeds a CategoryGroupViewModel from inspector-serialized values and mirrors its Categories
 * collection as child views. InitializeViewModel copies the name and group id into the model. Bind
 * then, if the toggle allows, hands the collection to BindToViewCollection together with the three
 * virtual hooks, a parent transform and an ordering flag. Subclasses change how child views are
 * made, or react to them, by overriding those hooks.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;

namespace MatchThree {
    public class CategoryGroupViewBase : ViewBase {

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public string _Name;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _GroupId;

        /// <summary>
        /// Parent transform handed to the collection binding for the category child views;
        /// FormerlySerializedAs keeps values saved under the older lowercase field name loading.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("_Categoriesparent")]
        [UFGroup("Categories")]
        [HideInInspector]
        protected Transform _CategoriesParent;

        [SerializeField]
        [FormerlySerializedAs("_CategoriesviewFirst")]
        [UFGroup("Categories")]
        [HideInInspector]
        protected bool _CategoriesViewFirst;

        /// <summary>
        /// When false, Bind skips the collection binding entirely and no category child views are
        /// managed.
        /// </summary>
        [UFToggleGroup("Categories")]
        [HideInInspector]
        public bool _BindCategories = true;

        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }

        public override Type ViewModelType {
            get {
                return typeof(CategoryGroupViewModel);
            }
        }

        /// <summary>
        /// Typed access to the bound model; the explicit cast throws if a view model of another
        /// type is bound.
        /// </summary>
        public CategoryGroupViewModel CategoryGroup {
            get {
                return ((CategoryGroupViewModel)(this.ViewModelObject));
            }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            CategoryGroupViewModel casted = ((CategoryGroupViewModel)(model));
            casted.Name = this._Name;
            casted.GroupId = this._GroupId;
        }

        /// <summary>
        /// Binds the specified view by creating the bindings to it's event or properties.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindCategories) {
                uFrame.MVVM.Bindings.ViewBindings.BindToViewCollection<CategoryViewModel>(this, this.CategoryGroup.Categories, this.CategoriesCreateView, this.CategoriesAdded, this.CategoriesRemoved, this._CategoriesParent, this._CategoriesViewFirst);
            }
        }

        public virtual ViewBase CategoriesCreateView(ViewModel viewModel) {
            return this.InstantiateView(viewModel);
        }

        public virtual void CategoriesAdded(ViewBase view) {
        }

        public virtual void CategoriesRemoved(ViewBase view) {
        }
    }
}
