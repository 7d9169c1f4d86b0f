/*
 * A Unity view hooks one button so that each press captures a screenshot through MySocialService
 * and then publishes a debug-log event and a share request carrying that texture. It also declares
 * three empty command types for a GameRoot view model.
 */
using System;
using UniRx;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;
using uFrame.Attributes;
using uFrame.ECS;
using uFrame.IOC;
using uFrame.Injectors;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using uFrame.MVVM.Services;
using uFrame.Unity;
namespace MatchThree
{
    public class MySocialTestView : MySocialTestViewBase
    {
        /// <summary>
        /// Public fields, so Unity serializes them and they can be assigned in the Inspector.
        /// </summary>
        public UnityEngine.UI.Button LoginFacebook;
        
        public UnityEngine.UI.Button LogoutFacebook;
        
        public UnityEngine.UI.Button ShareFacebook;
        
        public UnityEngine.UI.Button ShareTwitter;
        
        public UnityEngine.UI.Button ShareUltilities;
        
        protected override void InitializeViewModel(uFrame.MVVM.ViewModel model)
        {
            base.InitializeViewModel(model);
        }
        
        /// <summary>
        /// Binds the ViewModel and any Commands that need to be bound.
        /// </summary>
        public override void Bind()
        {
            // The base bindings are set up before the button handler is added.
            base.Bind();
            // EntityViewBase -> ViewBase
            this.BindButtonToHandler(ShareUltilities, () =>
            {
                // Each click starts a new subscription. Both events are published only when
                // TakeScreenShot emits a texture, inside the subscriber.
                MySocialService.TakeScreenShot().Subscribe(screenShotTexture =>
                {
                    Publish(new ScreenDebugLog() { Message = "Capture Screenshot and share"});
                    // The share request carries the texture just captured, with fixed caption and
                    // message text.
                    Publish(new UltilitiesShareRequest(){ Caption = "This is caption", Message = "This is message", Texture = screenShotTexture});
                });
            });
        }
    }
    
    /// <summary>
    /// These subclasses add no members.
    /// </summary>
    public class GameRoot_StartCommand : uFrame.MVVM.ViewModelCommand
    {
    }
    
    public class GameRoot_ReplayCommand : uFrame.MVVM.ViewModelCommand
    {
    }
    
    public class GameRoot_ClearCommand : uFrame.MVVM.ViewModelCommand
    {
    }
}
