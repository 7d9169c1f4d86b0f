/*
 * Holds the seed values for one board item's view model and copies all nine of them into a
 * RollABallItemViewModel when the view initializes it. RollABallItem gives typed access to the
 * bound model. Bind adds nothing beyond the base class. These fields match, one for one, the
 * properties that RollABallItemViewModelBase defines.
 */
using UnityEngine;
using UnityEngine.Serialization;
using uFrame.MVVM;

namespace MatchThree
{
    public class RollABallItemViewBase : ViewBase
    {

        #region View Model Properties

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Boolean _Active;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Boolean _Display;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Int32 _Bitmask;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public Point _Point;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Boolean _IsHinting;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Boolean _IsSelecting;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public ItemType _Type;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Int32 _Id;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public System.Int32 _IntendDirection;

        
        #endregion

     
        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }

        public override System.Type ViewModelType
        {
            get
            {
                return typeof(RollABallItemViewModel);
            }
        }
     
        public RollABallItemViewModel RollABallItem
        {
            get
            {
                // Returns null while no model is bound, and throws if the bound model is of
                // another type.
                return (RollABallItemViewModel)this.ViewModelObject;
            }
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // The base initialization runs first, then this direct cast, which throws for any
            // other model type.
            var typedModel = (RollABallItemViewModel)model;

            typedModel.Active = this._Active;
            typedModel.Display = this._Display;
            typedModel.Bitmask = this._Bitmask;
            // Point is set from the inspector here, although the model's Read and Write methods do
            // not store it.
            typedModel.Point = this._Point;
            typedModel.IsHinting = this._IsHinting;
            typedModel.IsSelecting = this._IsSelecting;
            typedModel.Type = this._Type;
            typedModel.Id = this._Id;
            typedModel.IntendDirection = this._IntendDirection;
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
