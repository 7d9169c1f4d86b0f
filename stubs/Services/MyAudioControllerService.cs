// Stand-in for the game's audio service: no sound device; it logs each sound it is asked to play.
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

        public void Play(SoundEnum sound)
        {
            Debug.Log("Sound: " + sound);
        }
    }
}
