/*
 * Names DefaultProjectKernelScene as the service-test scene's kernel scene and exposes the stored
 * settings object typed as ServiceTestSceneSettings, null if it holds another type.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree
{
    public class ServiceTestSceneBase : Scene
    {
        public override string DefaultKernelScene
        {
            get { return "DefaultProjectKernelScene"; }
        }

        public virtual ServiceTestSceneSettings Settings
        {
            get { return _SettingsObject as ServiceTestSceneSettings; }
            set { _SettingsObject = value; }
        }
    }
}
