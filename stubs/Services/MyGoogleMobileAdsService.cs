// Stand-in for the game's ads service: no ad network; it logs each interstitial request.
using UniRx;
using UnityEngine;
using uFrame.Kernel;

namespace MatchThree
{
    public class MyGoogleMobileAdsService : SystemServiceMonoBehavior
    {
        public override void Setup()
        {
            base.Setup();
            OnEvent<ShowInterstitialAdsRequest>().Subscribe(_ => Debug.Log("Ads: interstitial requested"));
        }
    }
}
