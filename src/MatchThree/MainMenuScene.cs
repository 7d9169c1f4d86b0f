/*
 * Scene holding three screen GameObjects that are toggled from one event subscription made in
 * KernelLoaded, which then publishes the opening request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree {
    /// <summary>
    /// Main-menu scene. It shows the requested screen and hides the others, with any open popup,
    /// and opens on the category screen.
    /// </summary>
    public class MainMenuScene : MainMenuSceneBase {
        public GameObject CategorySelectScreen;
        public GameObject LevelSelectScreen;
        public GameObject PlayScreen;

        public override void KernelLoaded() {
            base.KernelLoaded();
            // Every request first closes any popup; each screen is active only when the type
            // matches its view model, so an unrecognized type hides all three.
            this.OnEvent<RequestMainMenuScreenCommand>().Subscribe(request => {
                PopupManager.Instance.ClosePopup();
                CategorySelectScreen.SetActive(request.ScreenType == typeof(CategorySelectScreenViewModel));
                LevelSelectScreen.SetActive(request.ScreenType == typeof(LevelSelectScreenViewModel));
                PlayScreen.SetActive(request.ScreenType == typeof(PlayScreenViewModel));
            });
            // Published after subscribing so that this scene's own handler receives the opening
            // request.
            Publish(new RequestMainMenuScreenCommand() { ScreenType = typeof(CategorySelectScreenViewModel) });
        }
        protected override System.Collections.IEnumerator Start() {
            return base.Start();
        }

    }
}
