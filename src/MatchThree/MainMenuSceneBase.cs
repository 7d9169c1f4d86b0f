/*
 * Names DefaultProjectKernelScene as the main-menu scene's kernel scene and exposes the stored
 * settings object typed as MainMenuSceneSettings, null if it holds another type.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree
{
    public class MainMenuSceneBase : Scene
    {
        public override string DefaultKernelScene
        {
            get { return "DefaultProjectKernelScene"; }
        }

        public virtual MainMenuSceneSettings Settings
        {
            get { return _SettingsObject as MainMenuSceneSettings; }
            set { _SettingsObject = value; }
        }
    }
}
