/*
 * Fills a category tile from its view model and wires its Button to the CategorySelect command.
 * The button binding happens in every case; the text, lock markers and progress bindings run only
 * while BindUI is true. Descriptor fields are read once at bind time, while progress and unlock
 * state are pushed in through property bindings.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using uFrame.MVVM;
using uFrame.MVVM.Bindings;
using MatchThree;
using UniRx;

namespace MatchThree
{
    public class CategoryView : CategoryViewBase
    {        
        public Text TxtCategoryName;
        public Text TxtCategoryDesciption;
        public Text TxtProgress;
        public Image ImgProgressFill;
        public GameObject Lock;
        public GameObject Unlock;
        UnityEngine.UI.Button _thisButton;

        public GameObject PreviousLock;
        public GameObject StarLock;
        public Text TxtStarUnlockNeeded;

        public bool BindUI = true;

        protected override void InitializeViewModel(ViewModel model) {
            base.InitializeViewModel(model);
        }
        public override void Bind() {
            base.Bind();
            // The Button is looked up on the same GameObject, so the tile needs one there before
            // Bind runs.
            _thisButton = GetComponent<UnityEngine.UI.Button>();

            this.BindButtonToCommand(this._thisButton, Category.CategorySelect);

            if (BindUI) {
                this.TxtCategoryName.text = Category.Descriptor.CategoryName;
               
                // A star-based unlock shows the star lock with the required star count; any other
                // condition shows the previous-level lock instead.
                if (Category.Descriptor.UnlockCondition == CategoryUnlockCondition.Stars) {
                    this.TxtStarUnlockNeeded.text = Category.Descriptor.nStarCondition.ToString();
                    StarLock.gameObject.SetActive(true);
                    PreviousLock.gameObject.SetActive(false);
                }
                else {
                    StarLock.gameObject.SetActive(false);
                    PreviousLock.gameObject.SetActive(true);
                }

                if (TxtCategoryDesciption != null) {
                    TxtCategoryDesciption.text = Category.Descriptor.CategoryDescription;  
                }
                // Progress is counted against three stars per level: with 5 levels and progress 7
                // the text reads 7/15 and the fill is 7/15, about 0.47. The fill image is
                // optional.
                this.BindProperty(Category.ProgressProperty, progress =>
                {     
                    TxtProgress.text = progress + "/" + Category.Descriptor.Levels.Count() * 3;
                    if (ImgProgressFill != null) {
                        ImgProgressFill.fillAmount = ((float)progress / (Category.Descriptor.Levels.Count() * 3));
                    }
                },true);                

                // Lock and Unlock markers are set opposite to each other on every change.
                this.BindProperty(Category.IsUnlockedProperty, isUnlocked =>
                {
                    Lock.SetActive(!isUnlocked);
                    Unlock.SetActive(isUnlocked);
                },true);
            }
        }
    }
}
