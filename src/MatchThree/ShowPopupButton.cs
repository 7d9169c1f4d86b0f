/*
 * On pointer click, asks the shared PopupManager to show the popup in popUpEnum; the empty
 * Subscribe starts the returned observable.
 */
using System;
using uFrame.Kernel;
using uFrame.MVVM;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Windows;

namespace MatchThree
{
    public class ShowPopupButton : uFrameComponent, IPointerClickHandler
    {
        public PopupEnum popUpEnum;

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            PopupManager.Instance.ShowPopup(popUpEnum).Subscribe();
        }
    }
}
