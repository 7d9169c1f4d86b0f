/*
 * Unity view for the roll-a-ball root that seeds its RollABallRootViewModel from serialized
 * inspector fields and forwards hint and undo requests to it. InitializeViewModel runs the base
 * initialization first, then copies the board, hint count, move count and level descriptor into
 * the view model. Each Execute method pushes a command into the view model's RAB_Hint or RAB_Undo
 * signal, always stamping that view model as Sender.
 */
using System;
using MatchThree;
using UniRx;
using Invert.Common;
using Invert.Common.UI;
using Invert.Json;
using Invert.uFrame.Editor;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using uFrame.ECS;
using uFrame.Serialization;
using UnityEngine;
namespace MatchThree
{
    /// <summary>
    /// Generated from: RollABallRoot
    /// </summary>
    public class RollABallRootViewBase : GameRootViewBase {
        
        /// <summary>
        /// Board view whose view model is looked up during initialization; leaving it unassigned
        /// leaves the view model's Board null.
        /// </summary>
        [UnityEngine.HideInInspector()]
        [UFGroup("View Model Properties")]
        [UnityEngine.SerializeField()]
        public ViewBase _Board;
        
        [UnityEngine.SerializeField()]
        [UFGroup("View Model Properties")]
        [UnityEngine.HideInInspector()]
        public int _nHints;
        
        [UnityEngine.HideInInspector()]
        [UnityEngine.SerializeField()]
        [UFGroup("View Model Properties")]
        public int _nMoves;
        
        [UnityEngine.HideInInspector()]
        [UnityEngine.SerializeField()]
        [UFGroup("View Model Properties")]
        public RollABallLevel _LevelDescriptor;

        public override string DefaultIdentifier {
            get {
                return "RollABallRoot";
            }
        }
        
        public override System.Type ViewModelType {
            get {
                return typeof(RollABallRootViewModel);
            }
        }
        
        /// <summary>
        /// Explicit cast of ViewModelObject; throws InvalidCastException if a view model of another
        /// type is bound.
        /// </summary>
        public RollABallRootViewModel RollABallRoot {
            get {
                return ((RollABallRootViewModel)(this.ViewModelObject));
            }
        }
        
        protected override void InitializeViewModel(uFrame.MVVM.ViewModel model) {
            base.InitializeViewModel(model);
            RollABallRootViewModel viewModel = ((RollABallRootViewModel)(model));
            // ViewService is asked only when a board view is assigned; the as-cast yields null if
            // the fetched view model is not a RollABallBoardViewModel.
            viewModel.Board = ((_Board != null) ? ViewService.FetchViewModel(_Board) as RollABallBoardViewModel : null);
            viewModel.nHints = _nHints;
            viewModel.nMoves = _nMoves;
            viewModel.LevelDescriptor = _LevelDescriptor;
        }
        
        public override void Bind() {
            base.Bind();
        }
        
        /// <summary>
        /// Builds a new hint command with this view's view model as Sender and sends it through
        /// RAB_Hint.
        /// </summary>
        public virtual void ExecuteRAB_Hint() {
            this.RollABallRoot.RAB_Hint.OnNext(new RAB_HintCommand() {
                    Sender = this.RollABallRoot});
        }
        
        public virtual void ExecuteRAB_Undo() {
            this.RollABallRoot.RAB_Undo.OnNext(new RAB_UndoCommand() {
                    Sender = this.RollABallRoot});
        }
        
        /// <summary>
        /// Overwrites any Sender already set on the passed command before sending it.
        /// </summary>
        public virtual void ExecuteRAB_Hint(RAB_HintCommand command) {
            command.Sender = this.RollABallRoot;
            this.RollABallRoot.RAB_Hint.OnNext(command);
        }
        
        /// <summary>
        /// Same as the hint overload: Sender is replaced with this view's view model, then the
        /// command goes to RAB_Undo.
        /// </summary>
        public virtual void ExecuteRAB_Undo(RAB_UndoCommand command) {
            command.Sender = this.RollABallRoot;
            this.RollABallRoot.RAB_Undo.OnNext(command);
        }
    }
}
