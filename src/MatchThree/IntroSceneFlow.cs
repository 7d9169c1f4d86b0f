/*
 * Runs the intro splash once the kernel is loaded. ProgressIntro asks for the main menu scene to
 * load, fills a progress bar over four seconds, fades the UI out, requests an interstitial ad and
 * unloads the intro scene. IntroFinishedEvent is published only when that coroutine completes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using uFrame.Kernel;
using MatchThree;
using UniRx;

namespace MatchThree
{
    public class IntroSceneFlow : uFrameComponent
    {
        public CanvasGroup UiGroup;
        public Image Loading;
        public Image ProgressBarFill;
        public Text ProgressPercentText;
        
        public override void KernelLoaded() {
            base.KernelLoaded();

            Observable.FromCoroutine(()=>ProgressIntro(4)).Subscribe(_=> {
                Publish(new IntroFinishedEvent());
            });
        }

       private void Awake() {
            ProgressBarFill.fillAmount = 0;
        }

        public IEnumerator ProgressIntro(float time) {
            Publish(new LoadSceneCommand() { SceneName = "MainMenuScene" });
            var timer = 0f;
            while (timer < time) {
                timer += Time.deltaTime;
                ProgressBarFill.fillAmount = timer / time;
                // Percent is floored: with time 4 and timer 1.3 it shows 32%. The last frame can
                // overshoot, so timer 4.05 reads 101%.
                ProgressPercentText.text = (Mathf.FloorToInt((timer * 100) / time)) + "%";
                yield return null;
            }
            // The fade lasts one second and the wait below matches it, so the ad request and the
            // unload come after the fade.
            UiGroup.DOFade(0, 1);
            yield return new WaitForSeconds(1);
            Publish(new ShowInterstitialAdsRequest());
            Publish(new UnloadSceneCommand() { SceneName = "IntroScene" });
        }
    }
}
