/*
 * A view tied to GameRootBaseViewModel, with a LevelManagerService filled in by injection. Its
 * identifier, view model setup and binding all defer to ViewBase without adding anything.
 */
using System;
using UnityEngine;
using uFrame.IOC;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// Generated from: GameRootBase
    /// </summary>
    public class GameRootViewBase : ViewBase
    {
        [Inject]
        public LevelManagerService LevelManagerService { get; set; }

        public override string DefaultIdentifier
        {
            get
            {
                return base.DefaultIdentifier;
            }
        }

        public override Type ViewModelType
        {
            get
            {
                return typeof(GameRootBaseViewModel);
            }
        }

        public GameRootBaseViewModel GameRootBase
        {
            get
            {
                // A null view model gives null; one of another type throws InvalidCastException.
                return ((GameRootBaseViewModel)(this.ViewModelObject));
            }
        }

        protected override void InitializeViewModel(ViewModel model)
        {
            base.InitializeViewModel(model);
        }

        public override void Bind()
        {
            base.Bind();
        }
    }
}
