/*
 * Binds one level slot: a click on its button fires the LevelSelect command. Model properties
 * drive the slot's visibility, the level label, the lock markers and the three star images.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;
using UnityEngine.UI;

namespace MatchThree
{
    public class LevelSlotView : LevelSlotViewBase
    {
        public Text TxtLevel;
        public Text TxtLevelLocked;
        public Image Star1, Star2, Star3;
        public GameObject IsLocked;
        public GameObject IsUnlocked;
        public Button BtnHit;

        public override void Bind()
        {
            base.Bind();

            // This button binding is disposed with the GameObject rather than with the view.
            this.BindButtonToCommand(this.BtnHit, LevelSlot.LevelSelect).DisposeWith(this.gameObject);

            this.BindProperty(LevelSlot.ActiveProperty, active =>
            {
                this.gameObject.SetActive(active);
            },true);

            this.BindProperty(LevelSlot.LevelIdProperty, levelId =>
            {
                // Level ids count from zero, so id 0 shows 01, id 9 shows 10 and id 99 shows 100,
                // since PadLeft never trims.
                TxtLevel.text = (levelId + 1).ToString().PadLeft(2, '0');
                if (TxtLevelLocked != null) {
                    TxtLevelLocked.text = (levelId + 1).ToString().PadLeft(2, '0');
                }
            },true);

            this.BindProperty(LevelSlot.IsUnlockedProperty, isUnlocked =>
            {
                IsLocked.SetActive(!LevelSlot.IsUnlocked);
                IsUnlocked.SetActive(LevelSlot.IsUnlocked);
                // The hit button is shown only while the slot is unlocked, so a locked slot offers
                // no button to click.
                BtnHit.gameObject.SetActive(isUnlocked);
            },true);

            this.BindProperty(LevelSlot.nStarProperty, nStar => {
                // Stars fill cumulatively: nStar 2 shows the first two images, and 0 hides all
                // three.
                Star1.gameObject.SetActive(LevelSlot.nStar >= 1);
                Star2.gameObject.SetActive(LevelSlot.nStar >= 2);
                Star3.gameObject.SetActive(LevelSlot.nStar >= 3);
            }, true);
        }
    }
}
