using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree {
    /// <summary>
    /// Main-menu scene. Both overrides only defer to the base class.
    /// </summary>
    public class MainMenuScene : MainMenuSceneBase {
        public override void KernelLoaded() {
            base.KernelLoaded();
        }
        protected override System.Collections.IEnumerator Start() {
            return base.Start();
        }

    }
}
