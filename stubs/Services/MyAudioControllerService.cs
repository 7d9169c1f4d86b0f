// Stand-in for the game's audio service: no sound device; it logs each sound it is asked to play while Sound is on.
using UnityEngine;
using uFrame.Kernel;

namespace MatchThree
{
    public class MyAudioControllerService : SystemServiceMonoBehavior
    {
        public static MyAudioControllerService Instance;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>Plays nothing while the Sound toggle is off.</summary>
        public void Play(SoundEnum sound)
        {
            if (!uFramePlayerPrefToggle.GetKey(PlayerPrefsKeyEnum.Sound)) return;
            Debug.Log("Sound: " + sound);
        }
    }
}
