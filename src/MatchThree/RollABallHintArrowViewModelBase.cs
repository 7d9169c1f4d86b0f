/*
 * Holds a hint arrow's observable root point and direction. Bind creates both properties, so it
 * must run before the value accessors are used. Only Direction goes through Read and Write, stored
 * as its int value; RootPoint is listed by FillProperties but never serialized. No commands are
 * declared, so FillCommands only defers to the base.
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
    /// Generated from: RollABallHintArrow
    /// </summary>
    public class RollABallHintArrowViewModelBase : ViewModel {
        
        private P<Point> _RootPointProperty;
        
        private P<RAB_DirectionEnum> _DirectionProperty;
        
        public RollABallHintArrowViewModelBase(IEventAggregator aggregator) : 
                base(aggregator) {
        }
        
        public virtual P<Point> RootPointProperty {
            get {
                return _RootPointProperty;
            }
            set {
                _RootPointProperty = value;
            }
        }
        
        public virtual P<RAB_DirectionEnum> DirectionProperty {
            get {
                return _DirectionProperty;
            }
            set {
                _DirectionProperty = value;
            }
        }
        
        /// <summary>
        /// Delegates to RootPointProperty.Value, which throws NullReferenceException if used before
        /// Bind.
        /// </summary>
        public virtual Point RootPoint {
            get {
                return RootPointProperty.Value;
            }
            set {
                RootPointProperty.Value = value;
            }
        }
        
        public virtual RAB_DirectionEnum Direction {
            get {
                return DirectionProperty.Value;
            }
            set {
                DirectionProperty.Value = value;
            }
        }
        
        public override void Bind() {
            base.Bind();
            this._RootPointProperty = new P<Point>(this, "RootPoint");
            this._DirectionProperty = new P<RAB_DirectionEnum>(this, "Direction");
        }
        
        /// <summary>
        /// Restores Direction by casting the stored int; RootPoint is not read, so it keeps
        /// whatever value it already had.
        /// </summary>
        public override void Read(ISerializerStream stream) {
            base.Read(stream);
            Direction = ((RAB_DirectionEnum)(stream.DeserializeInt("Direction")));
        }
        
        public override void Write(ISerializerStream stream) {
            base.Write(stream);
            stream.SerializeInt("Direction", ((int)(Direction)));
        }

        protected override void FillCommands(System.Collections.Generic.List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
        }
        
        protected override void FillProperties(System.Collections.Generic.List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(_RootPointProperty, false, false, false, false));
            // As in the game root, the third flag is true only for the enum-typed property.
            list.Add(new ViewModelPropertyInfo(_DirectionProperty, false, false, true, false));
        }
    }
}
