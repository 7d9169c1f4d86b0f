/*
 * Shows one popup at a time over a dimming overlay. Start collects the PopupItems under
 * PopupContainer, enables them and hides them again after 500 ms. Every side effect comes from
 * setting CurrentPopup. Closing animates the old popup out, plays the hide sound and fades the
 * overlay away. Opening fades the overlay to half opacity, plays the show sound and, for GameOver
 * or Win, publishes an interstitial ad request. ShowPopup returns the popup's entrance observable.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using uFrame.Kernel;
using uFrame.MVVM;
using UniRx;
using UnityEngine;

namespace MatchThree
{
    public class PopupManager : uFrameComponent
    {
        /// <summary>
        /// Assigned in both Awake and Start; PopupItem and ShowPopupButton reach the manager
        /// through it.
        /// </summary>
        public static PopupManager Instance;

        public PopupEnum _currentPopup;
        public GameObject PopupUI;
        public CanvasGroup Intersitial;
        public Transform PopupContainer;
        public List<PopupItem> Popups;

        private void Awake()
        {
            Instance = this;
        }

        private PopupEnum CurrentPopup
        {
            get
            {
                return _currentPopup;
            }
            set
            {
                // Setting the current value again does nothing, so no sound, fade or ad request
                // repeats.
                if (value != _currentPopup)
                {
                    if (value == PopupEnum.None)
                    {
                        // Reads _currentPopup before it is overwritten, so the popup being closed
                        // is the one animated out.
                        var popup = (from x in Popups where x.popupEnum == _currentPopup select x).FirstOrDefault();
                        if (popup != null)
                        {
                            popup.AnimOut();
                        }

                        MyAudioControllerService.Instance.Play(SoundEnum.PopupHide);

                        // DOKill stops a fade still running from a recent open; raycasts are
                        // released at once, and the overlay is deactivated only after the 1-second
                        // fade.
                        Intersitial.DOKill();
                        Intersitial.blocksRaycasts = false;
                        Intersitial.DOFade(0, 1).OnComplete(() =>
                        {
                            Intersitial.gameObject.SetActive(false);
                        });
                    }
                    else
                    {
                        // Switching straight from one popup to another also takes this branch: the
                        // overlay restarts from alpha 0 and the previous popup gets no AnimOut.
                        Intersitial.gameObject.SetActive(true);

                        Intersitial.DOKill();
                        Intersitial.alpha = 0;
                        Intersitial.blocksRaycasts = true;
                        Intersitial.DOFade(0.5f, 1);

                        MyAudioControllerService.Instance.Play(SoundEnum.PopupShow);
                        
                        if (value == PopupEnum.GameOver || value == PopupEnum.Win)
                        {
                            Publish(new ShowInterstitialAdsRequest());
                        }
                    }

                    _currentPopup = value;
                }
            }
        }

        public IObservable<Unit> ShowPopup(PopupEnum popupEnum)
        {
            if (popupEnum != PopupEnum.None)
            {
                CurrentPopup = popupEnum;
                // Only the first item with a matching popupEnum animates; with no match, the
                // one-frame DoNothing observable is returned.
                var popup = (from x in Popups where x.popupEnum == popupEnum select x).FirstOrDefault();
                if (popup != null)
                {
                    return popup.AnimIn();
                }
            }
            else
            {
                ClosePopup();
            }

            return Observable.FromCoroutine(DoNothing);
        }

        IEnumerator DoNothing()
        {
            yield return null;
        }

        public void ClosePopup()
        {
            CurrentPopup = PopupEnum.None;
        }

        protected override IEnumerator Start()
        {
            Instance = this;

            PopupUI.gameObject.SetActive(true);

            Popups = new List<PopupItem>();

            // Passing true also finds inactive children, and activating them lets their Awake run
            // before the timer hides them.
            var popupItems = PopupContainer.GetComponentsInChildren<PopupItem>(true);

            foreach (var popupItem in popupItems)
            {
                Popups.Add(popupItem);
                popupItem.gameObject.SetActive(true);
            }

            Observable.Timer(TimeSpan.FromMilliseconds(500)).Subscribe(_ =>
            {
                foreach (var popup in Popups)
                {
                    popup.gameObject.SetActive(false);
                }
            });

            return base.Start();
        }

        void Update ()
        {
            if (Input.GetKeyDown(KeyCode.Q))
            {
               CurrentPopup = PopupEnum.None;
            }

            if (Input.GetKeyDown(KeyCode.W))
            {
                CurrentPopup = PopupEnum.HowToPlay;
            }
        }
    }
}
