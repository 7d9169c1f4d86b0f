// Stand-in for the game's social service: no share sheet; a screenshot is a blank texture the
// size of the screen, and debug logs and share requests are logged.
using System;
using System.Collections;
using UniRx;
using UnityEngine;
using uFrame.Kernel;

namespace MatchThree
{
    public class MySocialService : SystemServiceMonoBehavior
    {
        public static IObservable<Texture2D> TakeScreenShot()
        {
            return Observable.FromCoroutine(EndOfFrame).Select(_ => new Texture2D(Screen.width, Screen.height));
        }

        static IEnumerator EndOfFrame()
        {
            yield return null;
        }

        public override void Setup()
        {
            base.Setup();
            OnEvent<ScreenDebugLog>().Subscribe(log => Debug.Log("Screen log: " + log.Message));
            OnEvent<UltilitiesShareRequest>().Subscribe(share => Debug.Log(string.Format("Share: caption \"{0}\", message \"{1}\", picture {2}x{3}",
                share.Caption, share.Message, share.Texture.width, share.Texture.height)));
        }
    }
}
