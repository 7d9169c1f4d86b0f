using UnityEngine;

using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace MatchThree
{
    /// <summary>
    /// This component plays a sound when the object is clicked on 
    /// </summary>
    public class uClickSound : uFrame.Kernel.uFrameComponent, IPointerClickHandler
    {
        public SoundEnum sound;

        /// <summary>
        /// Virtual so subclasses can extend the click. PlaySound can also be called directly.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            PlaySound();
        }

        public void PlaySound()
        {
            MyAudioControllerService.Instance.Play(sound);
        }
    }
}
