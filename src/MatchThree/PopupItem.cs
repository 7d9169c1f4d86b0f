/*
 * A popup panel tagged with a PopupEnum so PopupManager can find it. AnimIn activates it and plays
 * its GEAnim entrance, and AnimOut plays the exit; the optional Close button closes whichever
 * popup is current.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Windows;

namespace MatchThree
{
    public class PopupItem : MonoBehaviour
    {
        public PopupEnum popupEnum;

        private GEAnim myGEAnim;
        public Button Close;

        private void Awake()
        {
            myGEAnim = GetComponent<GEAnim>();
            
            if (Close != null)
            {
                Close.onClick.AddListener(() =>
                {
                    PopupManager.Instance.ClosePopup();
                });
            }
        }

        public IEnumerator DoAnimIn()
        {
            gameObject.SetActive(true);
            myGEAnim.MoveIn();

            // Polls every 0.05 seconds, so the AnimIn observable completes only after GEAnim stops
            // animating.
            while (myGEAnim.IsAnimating())
            {
                yield return new WaitForSeconds(0.05f);
            }

            yield return null;
        }

        public IObservable<Unit> AnimIn()
        {
            return Observable.FromCoroutine(DoAnimIn);
        }

        public void AnimOut()
        {
            myGEAnim.MoveOut();
        }
    }
}
