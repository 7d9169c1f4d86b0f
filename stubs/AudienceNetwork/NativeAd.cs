// Stand-in for the Audience Network NativeAd: no ad network; handlers queued for the main thread
// run on the engine's next frame.
using System;
using System.Collections;
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();

    public class NativeAd
    {
        public FBNativeAdBridgeCallback NativeAdWillLogImpression;

        internal void executeOnMainThread(Action action)
        {
            Engine.StartCoroutine(NextFrame(action));
        }

        static IEnumerator NextFrame(Action action)
        {
            yield return null;
            action();
        }
    }
}
