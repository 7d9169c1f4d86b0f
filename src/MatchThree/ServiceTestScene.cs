using System.Collections;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    /// <summary>
    /// Service test scene. All of its behaviour comes from the base class.
    /// </summary>
    public class ServiceTestScene : ServiceTestSceneBase
    {
    }
}
