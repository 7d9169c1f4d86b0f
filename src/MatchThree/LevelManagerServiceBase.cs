using System;
using MatchThree;
using uFrame.Attributes;
using uFrame.Serialization;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;
using UniRx;
using uScript;

namespace MatchThree
{
    /// <summary>
    /// This class has all of the methods that uFrame will call when handling the various commands. You should
    /// never modify it, you should be only modifying the LevelManagerService
    /// </summary>
    public class LevelManagerServiceBase : SystemServiceMonoBehavior 
    {
        /// <summary>
        /// Subscribes the handler once during setup; overriding Setup without calling base drops
        /// the endless-mode command.
        /// </summary>
        public override void Setup()
        {
            base.Setup();
            // Forwarding Commands -> The service just forwards commands to other services, commands, events, etc.
            this.OnEvent<PlayExternalCategoryCommnad>().Subscribe( PlayExternalCategoryCommnadHandler );
        }

        // Forwarding Commands
        public virtual void PlayExternalCategoryCommnadHandler(PlayExternalCategoryCommnad data)
        {
        }
    }
}
