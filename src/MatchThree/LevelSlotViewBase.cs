/*
 * Holds the inspector-serialized defaults for a LevelSlotViewModel and lets views fire its two
 * commands, UpdateLevelSlotView and LevelSelect. InitializeViewModel copies the active flag, level
 * id, star count, unlock flag and score into the model. Each command has two Execute overloads:
 * one builds a new command, the other takes the caller's. Both set Sender to the bound model and
 * push the command into the model's matching stream.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;

namespace MatchThree {
    public class LevelSlotViewBase : ViewBase {

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public bool _Active ;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _LevelId ;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _nStar;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public bool _IsUnlocked;

        [SerializeField]
        [UFGroup("View Model Properties")]
        [HideInInspector]
        public int _Score;

        public override string DefaultIdentifier {
            get {
                return base.DefaultIdentifier;
            }
        }

        public override Type ViewModelType {
            get {
                return typeof(LevelSlotViewModel);
            }
        }

        /// <summary>
        /// Explicit cast of the bound model, which throws if a model of another type is bound.
        /// </summary>
        public LevelSlotViewModel LevelSlot {
            get {
                return ((LevelSlotViewModel)(this.ViewModelObject));
            }
        }

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
            LevelSlotViewModel casted = ((LevelSlotViewModel)(model));
            casted.Active = this._Active;
            casted.LevelId = this._LevelId;
            casted.nStar = this._nStar;
            casted.IsUnlocked = this._IsUnlocked;
            casted.Score = this._Score;
        }

        /// <summary>
        /// Binds the specified view by creating the bindings to it's event or properties.
        /// </summary>
        public override void Bind() {
            base.Bind();
        }

        /// <summary>
        /// A new command on each call, so no state carries over between invocations.
        /// </summary>
        public virtual void ExecuteUpdateLevelSlotView() {
            var command = new UpdateLevelSlotViewCommand();
            command.Sender = this.LevelSlot;
            this.LevelSlot.UpdateLevelSlotView.OnNext(command);
        }

        public virtual void ExecuteLevelSelect() {
            var command = new LevelSelectCommand();
            command.Sender = this.LevelSlot;
            this.LevelSlot.LevelSelect.OnNext(command);
        }

        /// <summary>
        /// The caller's command is sent after its Sender is overwritten, so any sender it carried
        /// is lost.
        /// </summary>
        public virtual void ExecuteUpdateLevelSlotView(UpdateLevelSlotViewCommand command) {
            command.Sender = this.LevelSlot;
            this.LevelSlot.UpdateLevelSlotView.OnNext(command);
        }

        /// <summary>
        /// Same as the overload above but for LevelSelect; anything else the caller set on the
        /// command is kept.
        /// </summary>
        public virtual void ExecuteLevelSelect(LevelSelectCommand command) {
            command.Sender = this.LevelSlot;
            this.LevelSlot.LevelSelect.OnNext(command);
        }
    }
}
