using System;
using UnityEngine;

namespace MatchThree
{
    /// <summary>
    /// The back button (Escape) went down.
    /// </summary>
    public class CustomEscapeEvent
    {
    }

    public class IntroFinishedEvent
    {
    }

    public class ShowInterstitialAdsRequest
    {
    }

    public class ScreenDebugLog
    {
        public string Message { get; set; }
    }

    public class UltilitiesShareRequest
    {
        public string Caption { get; set; }
        public string Message { get; set; }
        public Texture2D Texture { get; set; }
    }

    /// <summary>
    /// Asks the main menu to show the screen of this view model type and hide the others.
    /// </summary>
    public class RequestMainMenuScreenCommand
    {
        public Type ScreenType { get; set; }
    }
}
