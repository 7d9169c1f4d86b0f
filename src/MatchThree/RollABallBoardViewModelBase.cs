/*
 * Declares the observable state, commands and serialization that the roll-a-ball board view model
 * builds on. Bind creates every signal, P<T> property and ModelCollection, then wires the three
 * hint values as computed properties: HintFromPoint and HintToPoint depend on IsHinting and
 * CurrentHintStep, and HintBitmaskOut depends on those two points, so a change of hint step flows
 * through the points into the bitmask. The Execute methods push new command objects onto the
 * signals, and Read and Write persist the plain state, adding CurrentItem, HintArrow and Items
 * only on deep serialization. Every value accessor goes through a P<T> field, so Bind has to run
 * before any of them is read or set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MatchThree;
using UnityEngine;
using UnityEngine.UI;
using uFrame.IOC;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.Serialization;
using uFrame.MVVM.Collections;
using uFrame.MVVM.Services;



namespace MatchThree
{
    public class RollABallBoardViewModelBase : ViewModel {
        /// <summary>
        /// Handle returned by the last ResetHintFromPoint, kept so that a later reset can dispose
        /// the old computed binding before creating a new one.
        /// </summary>
        private IDisposable _HintFromPointDisposable;
        
        /// <summary>
        /// Same role as the field above, for the HintToPoint binding made in ResetHintToPoint.
        /// </summary>
        private IDisposable _HintToPointDisposable;
        
        /// <summary>
        /// Same role for the HintBitmaskOut binding made in ResetHintBitmaskOut.
        /// </summary>
        private IDisposable _HintBitmaskOutDisposable;
        
        public RollABallBoardViewModelBase(uFrame.Kernel.IEventAggregator aggregator) : 
                base(aggregator) {
        }

        /// <summary>
        /// Backing observables for each bindable value; they stay null until Bind creates them
        /// under their property names.
        /// </summary>
        private P<Point> _HintFromPointProperty;
        
        private P<Point> _HintToPointProperty;
        
        private P<int> _HintBitmaskOutProperty;
        
        /// <summary>
        /// Level data whose Paths and HintSteps the derived class reads; Read and Write never touch
        /// it.
        /// </summary>
        private P<RollABallLevel> _LevelDescriptorProperty;
        
        private P<bool> _IsPlayingProperty;
        
        private P<RollABallItemViewModel> _CurrentItemProperty;
        
        private P<RollABallHintArrowViewModel> _HintArrowProperty;
        
        private P<int> _CurrentHintStepProperty;
        
        private P<bool> _IsHintingProperty;
        
        private P<bool> _BusyProperty;
        
        private P<UnityEngine.Vector2> _BoardSizeProperty;
        
        /// <summary>
        /// Board cells that IsWin, MovableMask and MovableAtDirection search by Point.
        /// </summary>
        private ModelCollection<RollABallItemViewModel> _Items;
        
        /// <summary>
        /// Registered in FillProperties as a collection but neither read nor written by Read and
        /// Write.
        /// </summary>
        private ModelCollection<Step> _Steps;
        
        /// <summary>
        /// Command channels, one per board action, also created in Bind; each Execute method sends
        /// a fresh command object through its signal.
        /// </summary>
        private uFrame.MVVM.Signal<RAB_InitItemsCommand> _RAB_InitItems;
        
        private uFrame.MVVM.Signal<RAB_MoveItemCommand> _RAB_MoveItem;
        
        private uFrame.MVVM.Signal<RAB_WinCommand> _RAB_Win;
        
        private uFrame.MVVM.Signal<RAB_MouseOnItemCommand> _RAB_MouseOnItem;
        
        private uFrame.MVVM.Signal<RAB_DoHintCommand> _RAB_DoHint;
        
        private uFrame.MVVM.Signal<RAB_DoUndoCommand> _RAB_DoUndo;
        
        private uFrame.MVVM.Signal<RAB_DoRollCommand> _RAB_DoRoll;
        
        /// <summary>
        /// Exposes the observable object itself; assigning a new one after Bind leaves it without
        /// the computed binding, since ToComputed was applied to the old instance, until
        /// ResetHintFromPoint runs again and binds the field's current value.
        /// </summary>
        public virtual P<Point> HintFromPointProperty {
            get {
                return _HintFromPointProperty;
            }
            set {
                _HintFromPointProperty = value;
            }
        }
        
        /// <summary>
        /// Same as HintFromPointProperty: a replacement only becomes computed after
        /// ResetHintToPoint runs.
        /// </summary>
        public virtual P<Point> HintToPointProperty {
            get {
                return _HintToPointProperty;
            }
            set {
                _HintToPointProperty = value;
            }
        }
        
        /// <summary>
        /// A replacement only becomes computed after ResetHintBitmaskOut runs.
        /// </summary>
        public virtual P<int> HintBitmaskOutProperty {
            get {
                return _HintBitmaskOutProperty;
            }
            set {
                _HintBitmaskOutProperty = value;
            }
        }
        
        public virtual P<RollABallLevel> LevelDescriptorProperty {
            get {
                return _LevelDescriptorProperty;
            }
            set {
                _LevelDescriptorProperty = value;
            }
        }
        
        public virtual P<bool> IsPlayingProperty {
            get {
                return _IsPlayingProperty;
            }
            set {
                _IsPlayingProperty = value;
            }
        }
        
        public virtual P<RollABallItemViewModel> CurrentItemProperty {
            get {
                return _CurrentItemProperty;
            }
            set {
                _CurrentItemProperty = value;
            }
        }
        
        public virtual P<RollABallHintArrowViewModel> HintArrowProperty {
            get {
                return _HintArrowProperty;
            }
            set {
                _HintArrowProperty = value;
            }
        }
        
        public virtual P<int> CurrentHintStepProperty {
            get {
                return _CurrentHintStepProperty;
            }
            set {
                _CurrentHintStepProperty = value;
            }
        }
        
        public virtual P<bool> IsHintingProperty {
            get {
                return _IsHintingProperty;
            }
            set {
                _IsHintingProperty = value;
            }
        }
        
        public virtual P<bool> BusyProperty {
            get {
                return _BusyProperty;
            }
            set {
                _BusyProperty = value;
            }
        }
        
        public virtual P<UnityEngine.Vector2> BoardSizeProperty {
            get {
                return _BoardSizeProperty;
            }
            set {
                _BoardSizeProperty = value;
            }
        }
        
        /// <summary>
        /// Reads and writes the observable's Value, so it throws a NullReferenceException if used
        /// before Bind has created HintFromPointProperty; the same holds for every value accessor
        /// below.
        /// </summary>
        public virtual Point HintFromPoint {
            get {
                return HintFromPointProperty.Value;
            }
            set {
                HintFromPointProperty.Value = value;
            }
        }
        
        public virtual Point HintToPoint {
            get {
                return HintToPointProperty.Value;
            }
            set {
                HintToPointProperty.Value = value;
            }
        }
        
        /// <summary>
        /// The derived compute method yields -1 here when there is no hint to show.
        /// </summary>
        public virtual int HintBitmaskOut {
            get {
                return HintBitmaskOutProperty.Value;
            }
            set {
                HintBitmaskOutProperty.Value = value;
            }
        }
        
        public virtual RollABallLevel LevelDescriptor {
            get {
                return LevelDescriptorProperty.Value;
            }
            set {
                LevelDescriptorProperty.Value = value;
            }
        }
        
        public virtual bool IsPlaying {
            get {
                return IsPlayingProperty.Value;
            }
            set {
                IsPlayingProperty.Value = value;
            }
        }
        
        /// <summary>
        /// The cell whose neighbours MovableMask inspects; null makes MovableMask return 0.
        /// </summary>
        public virtual RollABallItemViewModel CurrentItem {
            get {
                return CurrentItemProperty.Value;
            }
            set {
                CurrentItemProperty.Value = value;
            }
        }
        
        public virtual RollABallHintArrowViewModel HintArrow {
            get {
                return HintArrowProperty.Value;
            }
            set {
                HintArrowProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Counted from the end of LevelDescriptor.HintSteps by the derived compute methods, so
        /// step 0 selects the last entry.
        /// </summary>
        public virtual int CurrentHintStep {
            get {
                return CurrentHintStepProperty.Value;
            }
            set {
                CurrentHintStepProperty.Value = value;
            }
        }
        
        public virtual bool IsHinting {
            get {
                return IsHintingProperty.Value;
            }
            set {
                IsHintingProperty.Value = value;
            }
        }
        
        public virtual bool Busy {
            get {
                return BusyProperty.Value;
            }
            set {
                BusyProperty.Value = value;
            }
        }
        
        public virtual UnityEngine.Vector2 BoardSize {
            get {
                return BoardSizeProperty.Value;
            }
            set {
                BoardSizeProperty.Value = value;
            }
        }
        
        /// <summary>
        /// Unlike the P&lt;T&gt; accessors, these two return the collection itself, which is
        /// likewise null until Bind.
        /// </summary>
        public virtual ModelCollection<RollABallItemViewModel> Items {
            get {
                return _Items;
            }
            set {
                _Items = value;
            }
        }
        
        public virtual ModelCollection<Step> Steps {
            get {
                return _Steps;
            }
            set {
                _Steps = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RAB_InitItemsCommand> RAB_InitItems {
            get {
                return _RAB_InitItems;
            }
            set {
                _RAB_InitItems = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RAB_MoveItemCommand> RAB_MoveItem {
            get {
                return _RAB_MoveItem;
            }
            set {
                _RAB_MoveItem = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RAB_WinCommand> RAB_Win {
            get {
                return _RAB_Win;
            }
            set {
                _RAB_Win = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RAB_MouseOnItemCommand> RAB_MouseOnItem {
            get {
                return _RAB_MouseOnItem;
            }
            set {
                _RAB_MouseOnItem = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RAB_DoHintCommand> RAB_DoHint {
            get {
                return _RAB_DoHint;
            }
            set {
                _RAB_DoHint = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RAB_DoUndoCommand> RAB_DoUndo {
            get {
                return _RAB_DoUndo;
            }
            set {
                _RAB_DoUndo = value;
            }
        }
        
        public virtual uFrame.MVVM.Signal<RAB_DoRollCommand> RAB_DoRoll {
            get {
                return _RAB_DoRoll;
            }
            set {
                _RAB_DoRoll = value;
            }
        }
        
        /// <summary>
        /// Creates the signals, observable properties and collections first and only then wires the
        /// computed hint properties, because the reset calls pass the P&lt;T&gt; fields to
        /// ToComputed and read them as dependents; reversing the order would hand null fields to
        /// those calls.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.RAB_InitItems = new uFrame.MVVM.Signal<RAB_InitItemsCommand>(this);
            this.RAB_MoveItem = new uFrame.MVVM.Signal<RAB_MoveItemCommand>(this);
            this.RAB_Win = new uFrame.MVVM.Signal<RAB_WinCommand>(this);
            this.RAB_MouseOnItem = new uFrame.MVVM.Signal<RAB_MouseOnItemCommand>(this);
            this.RAB_DoHint = new uFrame.MVVM.Signal<RAB_DoHintCommand>(this);
            this.RAB_DoUndo = new uFrame.MVVM.Signal<RAB_DoUndoCommand>(this);
            this.RAB_DoRoll = new uFrame.MVVM.Signal<RAB_DoRollCommand>(this);
            // The name given to each P<T> is the property's bindable name, and for the serialized
            // properties it matches the key used in Read and Write.
            this._HintFromPointProperty = new P<Point>(this, "HintFromPoint");
            this._HintToPointProperty = new P<Point>(this, "HintToPoint");
            this._HintBitmaskOutProperty = new P<int>(this, "HintBitmaskOut");
            this._LevelDescriptorProperty = new P<RollABallLevel>(this, "LevelDescriptor");
            this._IsPlayingProperty = new P<bool>(this, "IsPlaying");
            this._CurrentItemProperty = new P<RollABallItemViewModel>(this, "CurrentItem");
            this._HintArrowProperty = new P<RollABallHintArrowViewModel>(this, "HintArrow");
            this._CurrentHintStepProperty = new P<int>(this, "CurrentHintStep");
            this._IsHintingProperty = new P<bool>(this, "IsHinting");
            this._BusyProperty = new P<bool>(this, "Busy");
            this._BoardSizeProperty = new P<UnityEngine.Vector2>(this, "BoardSize");
            this._Items = new ModelCollection<RollABallItemViewModel>(this, "Items");
            this._Steps = new ModelCollection<Step>(this, "Steps");
            // Call this function to set Hint From Point to the return of "ComputeHintFromPoint".
            this.ResetHintFromPoint();
            // Call this function to set Hint To Point to the return of "ComputeHintToPoint".
            this.ResetHintToPoint();
            // Call this function to set Hint Bitmask Out to the return of "ComputeHintBitmaskOut".
            this.ResetHintBitmaskOut();
        }
        
        /// <summary>
        /// Sends a new command with no argument through RAB_InitItems.
        /// </summary>
        public virtual void ExecuteRAB_InitItems() {
            RAB_InitItems.OnNext(new RAB_InitItemsCommand());
        }
        
        /// <summary>
        /// Wraps the direction in the command's Argument before sending it.
        /// </summary>
        public virtual void ExecuteRAB_MoveItem(RAB_DirectionEnum argument) {
            this.RAB_MoveItem.OnNext(new RAB_MoveItemCommand() {
                Argument = argument
            });
        }
        
        public virtual void ExecuteRAB_Win() {
            RAB_Win.OnNext(new RAB_WinCommand());
        }
        
        /// <summary>
        /// Wraps the item in the command's Argument before sending it.
        /// </summary>
        public virtual void ExecuteRAB_MouseOnItem(RollABallItemViewModel argument) {
            this.RAB_MouseOnItem.OnNext(new RAB_MouseOnItemCommand() {
                Argument = argument
            });
        }
        
        public virtual void ExecuteRAB_DoHint() {
            RAB_DoHint.OnNext(new RAB_DoHintCommand());
        }
        
        public virtual void ExecuteRAB_DoUndo() {
            RAB_DoUndo.OnNext(new RAB_DoUndoCommand());
        }
        
        /// <summary>
        /// Sends a new roll command; like the other parameterless commands it carries no data.
        /// </summary>
        public virtual void ExecuteRAB_DoRoll() {
            RAB_DoRoll.OnNext(new RAB_DoRollCommand());
        }
        
        /// <summary>
        /// Restores the same keys that Write saves: IsPlaying, CurrentHintStep, IsHinting, Busy and
        /// BoardSize always, CurrentItem, HintArrow and Items only when the stream is deep.
        /// LevelDescriptor, Steps and the three computed hint values are never read, so they keep
        /// whatever they held before.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            this.IsPlaying = stream.DeserializeBool("IsPlaying");
            if (stream.DeepSerialize) {
                this.CurrentItem = stream.DeserializeObject<RollABallItemViewModel>("CurrentItem");
            }
            if (stream.DeepSerialize) {
                this.HintArrow = stream.DeserializeObject<RollABallHintArrowViewModel>("HintArrow");
            }
            this.CurrentHintStep = stream.DeserializeInt("CurrentHintStep");
            this.IsHinting = stream.DeserializeBool("IsHinting");
            this.Busy = stream.DeserializeBool("Busy");
            this.BoardSize = stream.DeserializeVector2("BoardSize");
            if (stream.DeepSerialize) {
                // Clearing first makes the read replace the board items instead of appending to
                // the ones already present.
                this.Items.Clear();
                this.Items.AddRange(stream.DeserializeObjectArray<RollABallItemViewModel>("Items"));
            }
        }
        
        /// <summary>
        /// Mirrors Read key for key, with the same DeepSerialize conditions; a key written here but
        /// read under another name or condition would not survive a round trip.
        /// </summary>
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeBool("IsPlaying", IsPlaying);
            if (stream.DeepSerialize) {
                stream.SerializeObject("CurrentItem", CurrentItem);
            }
            if (stream.DeepSerialize) {
                stream.SerializeObject("HintArrow", HintArrow);
            }
            stream.SerializeInt("CurrentHintStep", CurrentHintStep);
            stream.SerializeBool("IsHinting", IsHinting);
            stream.SerializeBool("Busy", Busy);
            stream.SerializeVector2("BoardSize", BoardSize);
            if (stream.DeepSerialize) {
                stream.SerializeArray("Items", Items);
            }
        }
        
        /// <summary>
        /// Registers each signal by name with its parameter type; typeof(void) marks the commands
        /// without an argument, and RAB_DirectionEnum and RollABallItemViewModel match the Argument
        /// types set by ExecuteRAB_MoveItem and ExecuteRAB_MouseOnItem.
        /// </summary>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("RAB_InitItems", this.RAB_InitItems) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("RAB_MoveItem", this.RAB_MoveItem) {ParameterType = typeof(RAB_DirectionEnum)});
            list.Add(new ViewModelCommandInfo("RAB_Win", this.RAB_Win) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("RAB_MouseOnItem", this.RAB_MouseOnItem) {ParameterType = typeof(RollABallItemViewModel)});
            list.Add(new ViewModelCommandInfo("RAB_DoHint", this.RAB_DoHint) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("RAB_DoUndo", this.RAB_DoUndo) {ParameterType = typeof(void)});
            list.Add(new ViewModelCommandInfo("RAB_DoRoll", this.RAB_DoRoll) {ParameterType = typeof(void)});
        }
        
        /// <summary>
        /// Lists each observable with four flags: the three computed hint properties are the only
        /// ones with the last flag set, the two collections the only ones with the second, and
        /// CurrentItem, HintArrow and Items share the first, the same members Read and Write handle
        /// only under DeepSerialize.
        /// </summary>
        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(this._HintFromPointProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(this._HintToPointProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(this._HintBitmaskOutProperty, false, false, false, true));
            list.Add(new ViewModelPropertyInfo(this._LevelDescriptorProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._IsPlayingProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._CurrentItemProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._HintArrowProperty, true, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._CurrentHintStepProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._IsHintingProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._BusyProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._BoardSizeProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._Items, true, true, false, false));
            list.Add(new ViewModelPropertyInfo(this._Steps, false, true, false, false));
        }
        
        /// <summary>
        /// Returns a list of properties that compose this 'Hint From Point' observable property.
        /// </summary>
        /// <returns> The list of properties </returns>
        public virtual System.Collections.Generic.IEnumerable<IObservableProperty> GetHintFromPointDependents() {
            // Both are tested by the derived ComputeHintFromPoint before it picks a hint step.
            yield return this.IsHintingProperty;
            yield return this.CurrentHintStepProperty;
        }
        
        /// <summary>
        /// Returns a list of properties that compose this 'Hint To Point' observable property.
        /// </summary>
        /// <returns> The list of properties </returns>
        public virtual System.Collections.Generic.IEnumerable<IObservableProperty> GetHintToPointDependents() {
            // The same two inputs that the derived ComputeHintToPoint tests.
            yield return this.IsHintingProperty;
            yield return this.CurrentHintStepProperty;
        }
        
        /// <summary>
        /// Returns a list of properties that compose this 'Hint Bitmask Out' observable property.
        /// </summary>
        /// <returns> The list of properties </returns>
        public virtual System.Collections.Generic.IEnumerable<IObservableProperty> GetHintBitmaskOutDependents() {
            // Uses the other two computed properties as inputs, which chains the bitmask after
            // them: a change of hint step updates both points, and the point changes update the
            // bitmask.
            yield return this._HintFromPointProperty;
            yield return this._HintToPointProperty;
        }
        
        /// <summary>
        /// Calling this function the first will dispose any existing dependencies, Then set "Hint From Point" to return of "ComputeHintFromPoint".
        /// </summary>
        public virtual void ResetHintFromPoint() {
            // Disposing the previous binding keeps repeated resets from leaving several
            // computations attached to the same property.
            if ((this._HintFromPointDisposable != null)) {
                this._HintFromPointDisposable.Dispose();
            }
            // The dependents are turned into an array at this moment, so an override of
            // GetHintFromPointDependents only takes effect on the next reset; DisposeWith also
            // ties the binding to this view model's disposal.
            this._HintFromPointDisposable = this._HintFromPointProperty.ToComputed(this.ComputeHintFromPoint, this.GetHintFromPointDependents().ToArray()).DisposeWith(this);;
        }
        
        /// <summary>
        /// Calling this function the first will dispose any existing dependencies, Then set "Hint To Point" to return of "ComputeHintToPoint".
        /// </summary>
        public virtual void ResetHintToPoint() {
            // Drops any earlier HintToPoint binding before binding again.
            if ((this._HintToPointDisposable != null)) {
                this._HintToPointDisposable.Dispose();
            }
            // Binds HintToPoint to ComputeHintToPoint with the dependents fixed at this call.
            this._HintToPointDisposable = this._HintToPointProperty.ToComputed(this.ComputeHintToPoint, this.GetHintToPointDependents().ToArray()).DisposeWith(this);;
        }
        
        /// <summary>
        /// Calling this function the first will dispose any existing dependencies, Then set "Hint Bitmask Out" to return of "ComputeHintBitmaskOut".
        /// </summary>
        public virtual void ResetHintBitmaskOut() {
            // Drops any earlier HintBitmaskOut binding before binding again.
            if ((this._HintBitmaskOutDisposable != null)) {
                this._HintBitmaskOutDisposable.Dispose();
            }
            // Since the dependents here are the two point fields, the point properties must
            // already exist, which the order in Bind guarantees.
            this._HintBitmaskOutDisposable = this._HintBitmaskOutProperty.ToComputed(this.ComputeHintBitmaskOut, this.GetHintBitmaskOutDependents().ToArray()).DisposeWith(this);;
        }
        
        /// <summary>
        /// Base value is default(Point); the derived board view model overrides this and the other
        /// two compute methods.
        /// </summary>
        public virtual Point ComputeHintFromPoint() {
            return default(Point);
        }
        
        public virtual Point ComputeHintToPoint() {
            return default(Point);
        }
        
        /// <summary>
        /// Returns 0 here, while the derived override returns -1 when there is no hint.
        /// </summary>
        public virtual int ComputeHintBitmaskOut() {
            return default(int);
        }
    }
}
