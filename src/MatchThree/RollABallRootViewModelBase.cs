/*
 * Holds the roll-a-ball root's reactive state on top of the shared game root view model: a board
 * view model, hint and move counts, a level descriptor, and hint and undo command signals. Bind
 * creates every property and signal, and the typed accessors read and write through them, so none
 * of them may be used before Bind. Read and Write always persist the counts, and persist the board
 * only under deep serialization, using the same keys for both. FillCommands and FillProperties add
 * these members to the lists built by the base class.
 */
namespace MatchThree {
    using UniRx;
    using uFrame.Attributes;
    using uFrame.IOC;
    using uFrame.Kernel;
    using uFrame.MVVM;
    using uFrame.MVVM.Services;
    using uFrame.Serialization;
    using System.Collections.Generic;
    
    
    public class RollABallRootViewModelBase : GameRootBaseViewModel {
        
        /// <summary>
        /// These backing fields stay null until Bind runs. The property setters replace the whole
        /// observable, so subscribers to the old one stop receiving its changes.
        /// </summary>
        private P<RollABallBoardViewModel> _BoardProperty;
        
        private P<int> _nHintsProperty;
        
        private P<int> _nMovesProperty;
		
		private P<RollABallLevel> _LevelDescriptorProperty;
        
        private Signal<RAB_HintCommand> _RAB_Hint;
        
        private Signal<RAB_UndoCommand> _RAB_Undo;
        
        public RollABallRootViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<RollABallBoardViewModel> BoardProperty {
            get {
                return this._BoardProperty;
            }
            set {
                this._BoardProperty = value;
            }
        }
        
        public virtual P<int> nHintsProperty {
            get {
                return this._nHintsProperty;
            }
            set {
                this._nHintsProperty = value;
            }
        }
        
        public virtual P<int> nMovesProperty {
            get {
                return this._nMovesProperty;
            }
            set {
                this._nMovesProperty = value;
            }
        }
		
		public virtual P<RollABallLevel> LevelDescriptorProperty {
            get {
                return this._LevelDescriptorProperty;
            }
            set {
                this._LevelDescriptorProperty = value;
            }
        }
        
        /// <summary>
        /// Reads and writes go through BoardProperty.Value, so they throw NullReferenceException
        /// before Bind has created the property.
        /// </summary>
        public virtual RollABallBoardViewModel Board {
            get {
                return this.BoardProperty.Value;
            }
            set {
                this.BoardProperty.Value = value;
            }
        }
        
        public virtual int nHints {
            get {
                return this.nHintsProperty.Value;
            }
            set {
                this.nHintsProperty.Value = value;
            }
        }
        
        public virtual int nMoves {
            get {
                return this.nMovesProperty.Value;
            }
            set {
                this.nMovesProperty.Value = value;
            }
        }
		
		public virtual RollABallLevel LevelDescriptor {
            get {
                return this.LevelDescriptorProperty.Value;
            }
            set {
                this.LevelDescriptorProperty.Value = value;
            }
        }
        
        public virtual Signal<RAB_HintCommand> RAB_Hint {
            get {
                return this._RAB_Hint;
            }
            set {
                this._RAB_Hint = value;
            }
        }
        
        public virtual Signal<RAB_UndoCommand> RAB_Undo {
            get {
                return this._RAB_Undo;
            }
            set {
                this._RAB_Undo = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            this.RAB_Hint = new Signal<RAB_HintCommand>(this);
            this.RAB_Undo = new Signal<RAB_UndoCommand>(this);
            this._BoardProperty = new P<RollABallBoardViewModel>(this, "Board");
            this._nHintsProperty = new P<int>(this, "nHints");
            this._nMovesProperty = new P<int>(this, "nMoves");
			this._LevelDescriptorProperty = new P<RollABallLevel>(this, "LevelDescriptor");
        }
        
        public virtual void ExecuteRAB_Hint() {
            // Unlike the UI component's Execute methods, this pushes a command with no Sender
            // assigned.
            this.RAB_Hint.OnNext(new RAB_HintCommand());
        }
        
        public virtual void ExecuteRAB_Undo() {
            this.RAB_Undo.OnNext(new RAB_UndoCommand());
        }
        
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            // The board is read only under deep serialization, matching Write; a shallow read
            // leaves the current Board untouched.
            if (stream.DeepSerialize) {
                this.Board = stream.DeserializeObject<RollABallBoardViewModel>("Board");
            }
            // Hint and move counts are read by the same keys Write uses. LevelDescriptor is
            // neither read nor written, so it keeps whatever value it had.
            this.nHints = stream.DeserializeInt("nHints");
            this.nMoves = stream.DeserializeInt("nMoves");
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            if (stream.DeepSerialize) {
                stream.SerializeObject("Board", this.Board);
            }
            stream.SerializeInt("nHints", this.nHints);
            stream.SerializeInt("nMoves", this.nMoves);
        }
        
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            // Both commands are listed with a void parameter type, matching their Execute methods,
            // which take no arguments.
            list.Add(new ViewModelCommandInfo("RAB_Hint", this.RAB_Hint) {
                        ParameterType=typeof(void),});
            list.Add(new ViewModelCommandInfo("RAB_Undo", this.RAB_Undo) {
                        ParameterType=typeof(void),});
        }
        
        protected override void FillProperties(List<uFrame.MVVM.ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            // Board's entry is the only one here with the first flag set. The level descriptor is
            // listed even though it is not serialized.
            list.Add(new ViewModelPropertyInfo(this._BoardProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._nHintsProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._nMovesProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._LevelDescriptorProperty, false, false, false, false));
        }
    }
}
