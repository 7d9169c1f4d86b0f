using Invert.Common;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;
using UniRx;
using Assets.Invert.uFrame.MVVM.Interfaces;
namespace MatchThree {
    /// <summary>
    /// This overrides any of the methods in uFrameLevelBase which is located in Base/uFrameLevelBase.cs
    /// Use this file to add or override functionality of the uFrameLevel structure.
    /// </summary>
    public class uFrameLevel : uFrameLevelBase {
		
    }
}
