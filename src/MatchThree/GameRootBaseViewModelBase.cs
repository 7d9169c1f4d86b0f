/*
 * Holds the game root's observable state (category, level, game state, play mode and a float time
 * count) and three parameterless commands: start, replay and clear. Bind creates every property
 * and signal, so it must run before any accessor, Execute method, Read or Write touches them. Each
 * Execute method pushes a fresh command object into its matching signal. Read and Write move the
 * five values through a serializer stream under fixed string keys, storing the two enums as ints.
 * FillCommands and FillProperties publish the signals and properties to the base ViewModel's
 * command and property lists.
 */
using System.Collections.Generic;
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
using MatchThree;
namespace MatchThree
{
    /// <summary>
    /// Generated from: GameRootBase
    /// </summary>
    public class GameRootBaseViewModelBase : ViewModel {
        
        /// <summary>
        /// Backing observable for CategoryId; like every field here it stays null until Bind
        /// assigns it.
        /// </summary>
        private P<int> _CategoryIdProperty;
        
        private P<int> _LevelIdProperty;
        
        private P<GameState> _StateProperty;
        
        private P<GamePlayMode> _PlayModeProperty;
        
        private P<float> _TimeCountProperty;
        
        /// <summary>
        /// Signal fired by ExecuteGameRoot_Start; it and the other two signals are created in Bind.
        /// </summary>
        private Signal<GameRoot_StartCommand> _GameRoot_Start;
        
        private Signal<GameRoot_ReplayCommand> _GameRoot_Replay;
        
        private Signal<GameRoot_ClearCommand> _GameRoot_Clear;
        
        public GameRootBaseViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        /// <summary>
        /// Exposes the observable object itself so bindings can subscribe; the setter replaces the
        /// whole property object, not just its value.
        /// </summary>
        public virtual P<int> CategoryIdProperty {
            get {
                return _CategoryIdProperty;
            }
            set {
                _CategoryIdProperty = value;
            }
        }
        
        public virtual P<int> LevelIdProperty {
            get {
                return _LevelIdProperty;
            }
            set {
                _LevelIdProperty = value;
            }
        }
        
        public virtual P<GameState> StateProperty {
            get {
                return _StateProperty;
            }
            set {
                _StateProperty = value;
            }
        }
        
        public virtual P<GamePlayMode> PlayModeProperty {
            get {
                return _PlayModeProperty;
            }
            set {
                _PlayModeProperty = value;
            }
        }
        
        public virtual P<float> TimeCountProperty {
            get {
                return _TimeCountProperty;
            }
            set {
                _TimeCountProperty = value;
            }
        }
        
        /// <summary>
        /// Reads and writes through CategoryIdProperty.Value; before Bind the backing property is
        /// null, so using this accessor then throws NullReferenceException.
        /// </summary>
        public virtual int CategoryId {
            get {
                return CategoryIdProperty.Value;
            }
            set {
                CategoryIdProperty.Value = value;
            }
        }
        
        public virtual int LevelId {
            get {
                return LevelIdProperty.Value;
            }
            set {
                LevelIdProperty.Value = value;
            }
        }
        
        /// <summary>
        /// GameState is held as an enum here but goes to the stream as its int value in Write.
        /// </summary>
        public virtual GameState State {
            get {
                return StateProperty.Value;
            }
            set {
                StateProperty.Value = value;
            }
        }
        
        public virtual GamePlayMode PlayMode {
            get {
                return PlayModeProperty.Value;
            }
            set {
                PlayModeProperty.Value = value;
            }
        }
        
        public virtual float TimeCount {
            get {
                return TimeCountProperty.Value;
            }
            set {
                TimeCountProperty.Value = value;
            }
        }
        
        public virtual Signal<GameRoot_StartCommand> GameRoot_Start {
            get {
                return _GameRoot_Start;
            }
            set {
                _GameRoot_Start = value;
            }
        }
        
        public virtual Signal<GameRoot_ReplayCommand> GameRoot_Replay {
            get {
                return _GameRoot_Replay;
            }
            set {
                _GameRoot_Replay = value;
            }
        }
        
        public virtual Signal<GameRoot_ClearCommand> GameRoot_Clear {
            get {
                return _GameRoot_Clear;
            }
            set {
                _GameRoot_Clear = value;
            }
        }
        
        /// <summary>
        /// Calls the base first, then creates the three signals and the five properties; each
        /// property is named with the same string later used as its stream key in Read and Write.
        /// </summary>
        public override void Bind() {
            base.Bind();
            this.GameRoot_Start = new Signal<GameRoot_StartCommand>(this);
            this.GameRoot_Replay = new Signal<GameRoot_ReplayCommand>(this);
            this.GameRoot_Clear = new Signal<GameRoot_ClearCommand>(this);
            this._CategoryIdProperty = new P<int>(this, "CategoryId");
            this._LevelIdProperty = new P<int>(this, "LevelId");
            this._StateProperty = new P<GameState>(this, "State");
            this._PlayModeProperty = new P<GamePlayMode>(this, "PlayMode");
            this._TimeCountProperty = new P<float>(this, "TimeCount");
        }
        
        /// <summary>
        /// Each call sends a new, empty GameRoot_StartCommand, so the signal must already exist
        /// from Bind.
        /// </summary>
        public virtual void ExecuteGameRoot_Start() {
            this.GameRoot_Start.OnNext(new GameRoot_StartCommand());
        }
        
        public virtual void ExecuteGameRoot_Replay() {
            this.GameRoot_Replay.OnNext(new GameRoot_ReplayCommand());
        }
        
        public virtual void ExecuteGameRoot_Clear() {
            this.GameRoot_Clear.OnNext(new GameRoot_ClearCommand());
        }
        
        /// <summary>
        /// Base state is read first, then the five fields under the same keys Write uses; the enums
        /// come back by casting the stored int, so a stored 2 becomes (GameState)2 whether or not
        /// that value is defined in the enum.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            CategoryId = stream.DeserializeInt("CategoryId");
            LevelId = stream.DeserializeInt("LevelId");
            State = ((GameState)(stream.DeserializeInt("State")));
            PlayMode = ((GamePlayMode)(stream.DeserializeInt("PlayMode")));
            TimeCount = stream.DeserializeFloat("TimeCount");
        }
        
        /// <summary>
        /// Writes through the value accessors, so Bind must have run; both enums are cast to int
        /// before storing.
        /// </summary>
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeInt("CategoryId", CategoryId);
            stream.SerializeInt("LevelId", LevelId);
            stream.SerializeInt("State", ((int)(State)));
            stream.SerializeInt("PlayMode", ((int)(PlayMode)));
            stream.SerializeFloat("TimeCount", TimeCount);
        }

        /// <summary>
        /// Registers the three signals under their names with ParameterType typeof(void), matching
        /// the parameterless Execute methods.
        /// </summary>
        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
            list.Add(new ViewModelCommandInfo("GameRoot_Start", GameRoot_Start) {ParameterType=typeof(void)});
            list.Add(new ViewModelCommandInfo("GameRoot_Replay", GameRoot_Replay) {ParameterType=typeof(void)});
            list.Add(new ViewModelCommandInfo("GameRoot_Clear", GameRoot_Clear) {ParameterType=typeof(void)});
        }
        
        /// <summary>
        /// Adds the five backing properties in declaration order; the third flag is true only for
        /// the enum-typed State and PlayMode.
        /// </summary>
        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_CategoryIdProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_LevelIdProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(_StateProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_PlayModeProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(_TimeCountProperty, false, false, false, false));
        }
    }
}
