/*
 * Explains why a locked pack can't be opened. Each ShowPopup overload shows one of two texts,
 * hides the other, fills it in, then asks PopupManager to open the CategoryUnlock popup,
 * subscribing with no handlers. Awake publishes the component as the static Instance, so callers
 * reach it without holding a reference.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
namespace MatchThree
{
    public class UnlockPopupController : MonoBehaviour
    {
        public static UnlockPopupController Instance;
        public Text TextStarUnlock;
        public Text TextPreviousFinishUnlock;
        void Awake()
        {
                Instance = this;
        }
            
        public void ShowPopup(int nStarsNeeded, int currentStars)
        {
            
            TextStarUnlock.gameObject.SetActive(true);
            TextPreviousFinishUnlock.gameObject.SetActive(false);
            // The missing count is nStarsNeeded minus currentStars: for example, 30 needed with 18
            // held shows 12.
            TextStarUnlock.text = string.Format("This unlock this pack requires<color='yellow'> {0}</color> stars. You are missing <color='green'>{1}</color> stars", nStarsNeeded.ToString(), (nStarsNeeded - currentStars).ToString());
           PopupManager.Instance.ShowPopup(PopupEnum.CategoryUnlock).Subscribe();
        }
        public void ShowPopup(string previousCategoryName)
        {
            
            TextStarUnlock.gameObject.SetActive(false);
            TextPreviousFinishUnlock.gameObject.SetActive(true);
            TextPreviousFinishUnlock.text = string.Format("Finish <color='green'> {0} </color> to unlock this pack.", previousCategoryName.ToString());
            PopupManager.Instance.ShowPopup(PopupEnum.CategoryUnlock).Subscribe();
        }
    }
}
