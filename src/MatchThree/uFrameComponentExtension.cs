/*
 * Two-way binding between a Toggle and a bool property. The toggle starts from the property's
 * value, and each change on either side is copied to the other. The returned disposable ends both
 * subscriptions and is tied to the component.
 */
using System;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using UnityEngine;
using UnityEngine.UI;
using UniRx;

namespace MatchThree
{
    public static class uFrameComponentExtension
    {
        public static IDisposable uBindToggleToProperty(this uFrameComponent uComponent,Toggle toggle, P<bool> property)
        {
            toggle.isOn = property.Value;

            var toggleDisposable = toggle.AsValueChangedObservable().Subscribe(value =>
            {
                property.OnNext(value);
            }).DisposeWith(uComponent);

            var propertyDisposable = property.Subscribe(value =>
            {
                toggle.isOn = value;
            });

            return Disposable.Create(() =>
            {
                toggleDisposable.Dispose();
                propertyDisposable.Dispose();

            }).DisposeWith(uComponent);
        }
    }
}
