/*
 * Relays Android impression callbacks for a bridged native ad to Unity, raising
 * NativeAdWillLogImpression on the main thread if a handler is subscribed.
 */
using UnityEngine;

namespace AudienceNetwork
{
    internal class NativeAdBridgeImpressionListenerProxy : AndroidJavaProxy
    {
        private NativeAd nativeAd;
        private AndroidJavaObject bridgedNativeAd;
        public NativeAdBridgeImpressionListenerProxy(NativeAd nativeAd, AndroidJavaObject bridgedNativeAd)
            : base("com.facebook.ads.ImpressionListener")
        {
            this.nativeAd = nativeAd;
            this.bridgedNativeAd = bridgedNativeAd;
        }

        /// <summary>
        /// AndroidJavaProxy dispatches calls by method name, so this name must match the Java
        /// interface method; the ad argument is unused.
        /// </summary>
        void onLoggingImpression(AndroidJavaObject ad)
        {
            nativeAd.executeOnMainThread(() =>
            {
                if (nativeAd.NativeAdWillLogImpression != null)
                {
                    nativeAd.NativeAdWillLogImpression();
                }
            });
        }
    }
}
