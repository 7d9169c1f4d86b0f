/*
 * Defines the observable state of one board item as nine P<T> properties, each with a plain getter
 * and setter that read and write the property's Value. Bind creates the P<T> instances, so it has
 * to run before any property is read or written. Read and Write save the state to a serializer
 * stream and load it back under fixed string keys. FillProperties reports each property to the
 * framework along with four flags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;

namespace MatchThree
{
    public class RollABallItemViewModelBase : ViewModel
    {

        public RollABallItemViewModelBase(IEventAggregator aggregator)
            : base(aggregator) { }

        #region Properties

        /// <summary>
        /// These backing fields stay null until Bind runs. Reading Active or any other wrapper
        /// before then throws NullReferenceException when the wrapper accesses Value.
        /// </summary>
        P<System.Boolean> _ActiveProperty;
        P<System.Boolean> _DisplayProperty;
        P<System.Int32> _BitmaskProperty;
        P<Point> _PointProperty;
        P<System.Boolean> _IsHintingProperty;
        P<System.Boolean> _IsSelectingProperty;
        P<ItemType> _TypeProperty;
        P<System.Int32> _IdProperty;
        P<System.Int32> _IntendDirectionProperty;
        /// <summary>
        /// The P&lt;T&gt; objects themselves are virtual and settable, so a subclass or caller can
        /// swap in another instance. The wrappers below always go through the current one.
        /// </summary>
        public virtual P<System.Boolean> ActiveProperty { get { return _ActiveProperty; } set { _ActiveProperty = value; } }
        public virtual P<System.Boolean> DisplayProperty { get { return _DisplayProperty; } set { _DisplayProperty = value; } }
        public virtual P<System.Int32> BitmaskProperty { get { return _BitmaskProperty; } set { _BitmaskProperty = value; } }
        public virtual P<Point> PointProperty { get { return _PointProperty; } set { _PointProperty = value; } }
        public virtual P<System.Boolean> IsHintingProperty { get { return _IsHintingProperty; } set { _IsHintingProperty = value; } }
        public virtual P<System.Boolean> IsSelectingProperty { get { return _IsSelectingProperty; } set { _IsSelectingProperty = value; } }
        public virtual P<ItemType> TypeProperty { get { return _TypeProperty; } set { _TypeProperty = value; } }
        public virtual P<System.Int32> IdProperty { get { return _IdProperty; } set { _IdProperty = value; } }
        public virtual P<System.Int32> IntendDirectionProperty { get { return _IntendDirectionProperty; } set { _IntendDirectionProperty = value; } }
        public virtual System.Boolean Active {
            get {
                return ActiveProperty.Value;
            }
            set {
                ActiveProperty.Value = value;
            }
        }
    
        public virtual System.Boolean Display {
            get {
                return DisplayProperty.Value;
            }
            set {
                DisplayProperty.Value = value;
            }
        }
    
        public virtual System.Int32 Bitmask {
            get {
                return BitmaskProperty.Value;
            }
            set {
                BitmaskProperty.Value = value;
            }
        }
    
        public virtual Point Point {
            get {
                return PointProperty.Value;
            }
            set {
                PointProperty.Value = value;
            }
        }
    
        public virtual System.Boolean IsHinting {
            get {
                return IsHintingProperty.Value;
            }
            set {
                IsHintingProperty.Value = value;
            }
        }
    
        public virtual System.Boolean IsSelecting {
            get {
                return IsSelectingProperty.Value;
            }
            set {
                IsSelectingProperty.Value = value;
            }
        }
    
        public virtual ItemType Type {
            get {
                return TypeProperty.Value;
            }
            set {
                TypeProperty.Value = value;
            }
        }
    
        public virtual System.Int32 Id {
            get {
                return IdProperty.Value;
            }
            set {
                IdProperty.Value = value;
            }
        }
    
        public virtual System.Int32 IntendDirection {
            get {
                return IntendDirectionProperty.Value;
            }
            set {
                IntendDirectionProperty.Value = value;
            }
        }
    
        #endregion


        public override void Bind() {
            base.Bind();
            // Each name string given here matches the key used for the same property in Read and
            // Write.
            this._ActiveProperty = new P<System.Boolean>(this, "Active");
            this._DisplayProperty = new P<System.Boolean>(this, "Display");
            this._BitmaskProperty = new P<System.Int32>(this, "Bitmask");
            this._PointProperty = new P<Point>(this, "Point");
            this._IsHintingProperty = new P<System.Boolean>(this, "IsHinting");
            this._IsSelectingProperty = new P<System.Boolean>(this, "IsSelecting");
            this._TypeProperty = new P<ItemType>(this, "Type");
            this._IdProperty = new P<System.Int32>(this, "Id");
            this._IntendDirectionProperty = new P<System.Int32>(this, "IntendDirection");
        }

        /// <summary>
        /// Every assignment goes through a setter, so Bind has to have run first. Point is not read
        /// from the stream, so it keeps its current value.
        /// </summary>
        public override void Read(ISerializerStream stream)
        {
            base.Read(stream);
            this.Active = stream.DeserializeBool("Active");
            this.Display = stream.DeserializeBool("Display");
            this.Bitmask = stream.DeserializeInt("Bitmask");
            this.IsHinting = stream.DeserializeBool("IsHinting");
            this.IsSelecting = stream.DeserializeBool("IsSelecting");
            // Type is stored as its integer value. The cast back accepts any int, even one that
            // matches no named ItemType member.
            this.Type = (MatchThree.ItemType)stream.DeserializeInt("Type");
            this.Id = stream.DeserializeInt("Id");
            this.IntendDirection = stream.DeserializeInt("IntendDirection");
        }

        /// <summary>
        /// Writes the same keys as Read, also leaving out Point. Any key added to one method needs
        /// the same key in the other.
        /// </summary>
        public override void Write(ISerializerStream stream)
        {
            base.Write(stream);
            stream.SerializeBool("Active", this.Active);
            stream.SerializeBool("Display", this.Display);
            stream.SerializeInt("Bitmask", this.Bitmask);
            stream.SerializeBool("IsHinting", this.IsHinting);
            stream.SerializeBool("IsSelecting", this.IsSelecting);
            stream.SerializeInt("Type", ((int)(this.Type)));
            stream.SerializeInt("Id", this.Id);
            stream.SerializeInt("IntendDirection", this.IntendDirection);
        }

        /// <summary>
        /// Adds no commands beyond those of the base class.
        /// </summary>
        protected override void FillCommands(List<ViewModelCommandInfo> list) {
            base.FillCommands(list);
        }
        protected override void FillProperties(List<ViewModelPropertyInfo> list) {
            base.FillProperties(list);
            list.Add(new ViewModelPropertyInfo(this._ActiveProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._DisplayProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._BitmaskProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._PointProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._IsHintingProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._IsSelectingProperty, false, false, false, false));
            // Type is the only property that passes true as the third flag. All the others pass
            // four false values.
            list.Add(new ViewModelPropertyInfo(this._TypeProperty, false, false, true, false));
            list.Add(new ViewModelPropertyInfo(this._IdProperty, false, false, false, false));
            list.Add(new ViewModelPropertyInfo(this._IntendDirectionProperty, false, false, false, false));
        }

    }

}
