/*
 * Seeds a PageViewModel's Active flag from the inspector and mirrors its LevelSlots collection as
 * child views. When the toggle allows, Bind passes the collection to BindToViewCollection with the
 * create, added and removed hooks, a parent transform and an ordering flag. Subclasses control
 * slot views by overriding those hooks.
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
    public class PageViewBase : ViewBase {

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public bool _Active;

        /// <summary>
        /// Parent transform for slot views; FormerlySerializedAs keeps values saved under the older
        /// lowercase name loading.
        /// </summary>
        [SerializeField]
        [FormerlySerializedAs("_LevelSlotsparent")]
        [UFGroup("LevelSlots")]
        [HideInInspector]
        protected Transform _LevelSlotsParent;

        [SerializeField]
        [FormerlySerializedAs("_LevelSlotsviewFirst")]
        [UFGroup("LevelSlots")]
        [HideInInspector]
        protected bool _LevelSlotsViewFirst ;

        /// <summary>
        /// When false, Bind manages no slot child views.
        /// </summary>
        [UFToggleGroup("LevelSlots")]
        [HideInInspector]
        public bool _BindLevelSlots = true;

        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }

        public override Type ViewModelType {
            get {
                return typeof(PageViewModel);
            }
        }

        /// <summary>
        /// Explicit cast of the bound model, so a model of another type throws.
        /// </summary>
        public PageViewModel Page {
            get {
                return ((PageViewModel)(this.ViewModelObject));
            }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            PageViewModel casted = ((PageViewModel)(model));
            casted.Active = this._Active;
        }

        /// <summary>
        /// Binds the specified view by creating the bindings to it's event or properties.
        /// </summary>
        public override void Bind() {
            base.Bind();
            if (this._BindLevelSlots) {
                uFrame.MVVM.Bindings.ViewBindings.BindToViewCollection<LevelSlotViewModel>(this, this.Page.LevelSlots, this.LevelSlotsCreateView, this.LevelSlotsAdded, this.LevelSlotsRemoved, this._LevelSlotsParent, this._LevelSlotsViewFirst);
            }
        }

        /// <summary>
        /// Default creation instantiates a view for each slot model; PageView overrides it to cast
        /// the result.
        /// </summary>
        public virtual ViewBase LevelSlotsCreateView(ViewModel viewModel) {
            return this.InstantiateView(viewModel);
        }

        public virtual void LevelSlotsAdded(ViewBase view) {
        }

        public virtual void LevelSlotsRemoved(ViewBase view) {
        }
    }
}
