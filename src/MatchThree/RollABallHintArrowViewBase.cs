/*
 * Holds the seed values for a hint arrow's view model, namely the point it starts from and the
 * direction it points, and copies them into a RollABallHintArrowViewModel when the view
 * initializes it. Bind adds nothing beyond the base class.
 */
using UnityEngine;
using UnityEngine.Serialization;
using uFrame.MVVM;

namespace MatchThree
{
    public class RollABallHintArrowViewBase : ViewBase
    {

        #region View Model Properties

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public Point _RootPoint;

        [UFGroup("View Model Properties")]
        [HideInInspector()]
        [SerializeField()]
        public RAB_DirectionEnum _Direction;

        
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
                return typeof(RollABallHintArrowViewModel);
            }
        }
     
        public RollABallHintArrowViewModel RollABallHintArrow
        {
            get
            {
                return (RollABallHintArrowViewModel)this.ViewModelObject;
            }
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
            // A direct cast, so binding any other model type throws before either value is copied.
            var typedModel = (RollABallHintArrowViewModel)model;

            typedModel.RootPoint = this._RootPoint;
            typedModel.Direction = this._Direction;
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
