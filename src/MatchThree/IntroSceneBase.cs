/*
 * Names DefaultProjectKernelScene as this scene's kernel scene and exposes the stored settings
 * object typed as IntroSceneSettings, null if it holds another type.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree
{
    public class IntroSceneBase : Scene
    {
        public override string DefaultKernelScene
        {
            get { return "DefaultProjectKernelScene"; }
        }

        public virtual IntroSceneSettings Settings
        {
            get { return _SettingsObject as IntroSceneSettings; }
            set { _SettingsObject = value; }
        }
    }
}
