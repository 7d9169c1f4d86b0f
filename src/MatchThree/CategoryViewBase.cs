/*
 * Holds the inspector-serialized defaults for a CategoryViewModel and gives views a way to fire
 * its CategorySelect command. InitializeViewModel copies the id, descriptor, unlock flag, progress
 * and play mode into the model. The Category property casts the bound model for subclasses and for
 * the Execute methods.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;

namespace MatchThree {
    public class CategoryViewBase : ViewBase {

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _Id ;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public CategoryBase _Descriptor;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public bool _IsUnlocked;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _Progress;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public CategoryPlayMode _PlayMode ;

        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }

        public override Type ViewModelType {
            get {
                return typeof(CategoryViewModel);
            }
        }

        /// <summary>
        /// Explicit cast of the bound model, so a model of another type throws rather than yielding
        /// null.
        /// </summary>
        public CategoryViewModel Category {
            get {
                return ((CategoryViewModel)(this.ViewModelObject));
            }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            CategoryViewModel casted = ((CategoryViewModel)(model));
            casted.Id = this._Id;
            casted.Descriptor = this._Descriptor;
            casted.IsUnlocked = this._IsUnlocked;
            casted.Progress = this._Progress;
            casted.PlayMode = this._PlayMode;
        }

        /// <summary>
        /// Binds the specified view by creating the bindings to it's event or properties.
        /// </summary>
        public override void Bind() {
            base.Bind();
        }

        /// <summary>
        /// Builds a fresh command, stamps the bound view model as its sender and pushes it into the
        /// model's CategorySelect stream.
        /// </summary>
        public virtual void ExecuteCategorySelect() {
            var command = new CategorySelectCommand();
            command.Sender = this.Category;
            this.Category.CategorySelect.OnNext(command);
        }

        /// <summary>
        /// Reuses the caller's command but overwrites its Sender with this view's model before
        /// pushing it.
        /// </summary>
        public virtual void ExecuteCategorySelect(CategorySelectCommand command) {
            command.Sender = this.Category;
            this.Category.CategorySelect.OnNext(command);
        }
    }
}
