/*
 * A view typed to MySocialTestViewModel; its InitializeViewModel and Bind only call ViewBase.
 */
using System;
using UnityEngine;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// Generated from: MySocialTest
    /// </summary>
    public class MySocialTestViewBase : ViewBase
    {
        public override Type ViewModelType
        {
            get
            {
                return typeof(MySocialTestViewModel);
            }
        }

        public MySocialTestViewModel MySocialTest
        {
            get
            {
                // Gives null when no view model is bound and throws InvalidCastException if it is
                // of another type.
                return ((MySocialTestViewModel)(this.ViewModelObject));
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
