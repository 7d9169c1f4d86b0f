/*
 * Runs level progression for the match-three game. It loads saved per-level results from
 * PlayerPrefs as JSON, tracks the current category and level, and publishes StartLevelCommand to
 * start play. Categories are addressed by one flat id, counted across all CategoryGroups in order,
 * and the same order finds the matching CategoryViewModel in LevelSelectRoot. Setup subscribes
 * OnCurrentLevelChanged to CurrentLevelProperty, and that handler is the only place NextLevel and
 * PreviousLevel are assigned for PlayNextLevel and PlayPreviousLevel. A non-null
 * InjectCategoryGroup switches to a shuffled endless list, which is set by
 * PlayExternalCategoryCommnadHandler and cleared by OnLevelSelect.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using MatchThree;
using uFrame.Attributes;
using uFrame.Serialization;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;
using UniRx;
using uScript;
using uFrame.IOC;
using Invert.Common.UI;
using System.Text;
using Newtonsoft.Json;

namespace MatchThree
{
    public class LevelManagerService : LevelManagerServiceBase
    {
        /// <summary>
        /// Assigned in Awake so scene objects such as uFramePlayCategory can reach this service
        /// without injection; if several instances wake, the last one overwrites it.
        /// </summary>
        public static LevelManagerService Instance;

        #region Injections

        [Inject("LevelSelectRoot")]
        public LevelSelectRootViewModel LevelSelectRoot;

        public bool CategoryViewFirst;

        #endregion

        #region Variables
        internal P<int> TotalStarProperty = new P<int>();
        internal P<CategoryViewModel> CurrentCategoryProperty = new P<CategoryViewModel>();
        internal P<uFrameLevel> CurrentLevelProperty = new P<uFrameLevel>();
        internal P<uFrameLevel> PreviousLevelProperty = new P<uFrameLevel>();
        internal P<uFrameLevel> NextLevelProperty = new P<uFrameLevel>();
        /// <summary>
        /// Level configuration. A category's flat id is its position across all groups in order, so
        /// reordering or inserting groups shifts every later id, and the shape must match
        /// LevelSelectRoot.CategoryGroups.
        /// </summary>
        public List<CategoryGroup> CategoryGroups; //external data configs
 
        /// <summary>
        /// Endless play queue: every level of every category in InjectCategoryGroup, with each
        /// category's levels shuffled on their own and appended in category order; endless LevelId
        /// values index into it.
        /// </summary>
        private List<LevelBase> _randomEndlessLevels;
        private P<CategoryGroup> InjectCategoryGroupProperty = new P<CategoryGroup>();

        /// <summary>
        /// Raised by SaveLevelData once four or more new levels have been saved since the last
        /// award; nothing here clears it.
        /// </summary>
        internal bool Award;

        public PlayerLevelDatabase playerLevelDatabase = new PlayerLevelDatabase();
        #endregion

        #region Properties
        /// <summary>
        /// Endless play never assigns CurrentCategory, so a fixed name is returned there instead of
        /// reading its descriptor.
        /// </summary>
        internal string CurrentCategoryName
        {
            get { return (IsEndlessPlay) ? "Time Trial" : (CurrentCategory.Descriptor.CategoryName); }
        }
        internal int TotalStar
        {
            get { return TotalStarProperty.Value; }
            set { TotalStarProperty.Value = value; }
        }
        internal CategoryViewModel CurrentCategory
        {
            get { return CurrentCategoryProperty.Value; }
            set { CurrentCategoryProperty.Value = value; }
        }
        internal uFrameLevel CurrentLevel
        {
            get { return CurrentLevelProperty.Value; }
            set { CurrentLevelProperty.Value = value; }
        }
        internal uFrameLevel PreviousLevel
        {
            get { return PreviousLevelProperty.Value; }
            set { PreviousLevelProperty.Value = value; }
        }
        internal uFrameLevel NextLevel
        {
            get { return NextLevelProperty.Value; }
            set { NextLevelProperty.Value = value; }
        }
        private CategoryGroup InjectCategoryGroup
        {
            get { return InjectCategoryGroupProperty.Value; }
            set { InjectCategoryGroupProperty.Value = value; }
        }

        public bool IsEndlessPlay
        {
            get { return InjectCategoryGroup != null; }
        }
        #endregion

        void Awake()
        {
            Instance = this;
        }

        public override void Setup()
        {
            base.Setup();

            // LoadData must run before the subscriptions, because PlayerData stays null until
            // LoadData assigns it and the handlers query it.
            LoadData();

            CurrentLevelProperty.Subscribe(OnCurrentLevelChanged);
            // UniRx DistinctUntilChanged drops a value equal to the one before it, so selecting
            // the category that is already current does not rebuild the level slots.
            CurrentCategoryProperty.DistinctUntilChanged().Subscribe(OnCurrentCategoryViewModelChanged);

            this.OnEvent<CategorySelectCommand>().Subscribe(data =>
            {
                OnCategorySelect(data.Sender as CategoryViewModel);
            });
            this.OnEvent<LevelSelectCommand>().Subscribe(data =>
            {
                OnLevelSelect(data.Sender as LevelSlotViewModel);
            });

            this.OnEvent<RequestMainMenuScreenCommand>().Subscribe(data =>
            {
                // Only a switch to the category-select screen recomputes total stars, progress and
                // lock state, so that screen reflects levels saved since it was last shown.
                if (data.ScreenType == typeof(CategorySelectScreenViewModel))
                {
                    UpdateCategoryProgress();
                }

            });

        }

        /// <summary>
        /// Derives the neighbours of the level just made current. Endless levels get no previous
        /// level. Normal levels look up their category by flat id: in a category of 5 levels,
        /// LevelId 4 gives NextLevel null and PreviousLevel 3, and LevelId 0 gives PreviousLevel
        /// null.
        /// </summary>
        void OnCurrentLevelChanged(uFrameLevel currentLevel)
        {
            if (IsEndlessPlay) //play random endless cotegories
            {
                PreviousLevel = null;
                // With 10 queued levels, LevelId 8 gives a next level of 9, while LevelId 9 falls
                // to the reshuffle branch.
                if (currentLevel.LevelId < _randomEndlessLevels.Count - 1)
                {
                    var newLevel = new uFrameLevel();
                    // -1 marks an endless level, and GetCategory returns null for it, since flat
                    // ids start at 0.
                    newLevel.CategoryId = -1;
                    newLevel.LevelId = currentLevel.LevelId + 1;
                    newLevel.Descriptor = _randomEndlessLevels[currentLevel.LevelId + 1];

                    NextLevel = newLevel;
                }
                else //random new level
                {
                    // At the end of the list it reshuffles and starts again from entry 0, so the
                    // first branch walks the new list as it did the old one.
                    _randomEndlessLevels = new List<LevelBase>();
                    foreach (var category in InjectCategoryGroup.Categories)
                    {
                        var list = category.Levels.ToList();
                        list.Shuffle();
                        _randomEndlessLevels.AddRange(list);
                    }

                    var newLevel = new uFrameLevel();
                    newLevel.CategoryId = -1;
                    newLevel.LevelId = 0;
                    newLevel.Descriptor = _randomEndlessLevels[0];

                    NextLevel = newLevel;
                }
            }
            else //play normal category
            {
                var category = GetCategory(currentLevel.CategoryId);

                if (currentLevel.LevelId + 1 < category.Levels.Count)
                {
                    var newLevel = new uFrameLevel();
                    newLevel.CategoryId = currentLevel.CategoryId;
                    newLevel.LevelId = currentLevel.LevelId + 1;
                    newLevel.Descriptor = category.Levels[currentLevel.LevelId + 1];

                    NextLevel = newLevel;
                }
                else
                {
                    NextLevel = null;
                }

                if (currentLevel.LevelId > 0)
                {
                    var newLevel = new uFrameLevel();
                    newLevel.CategoryId = currentLevel.CategoryId;
                    newLevel.LevelId = currentLevel.LevelId - 1;
                    newLevel.Descriptor = category.Levels[currentLevel.LevelId - 1];

                    PreviousLevel = newLevel;
                }
                else
                {
                    PreviousLevel = null;
                }
            }
        }

        /// <summary>
        /// Points LevelSelectRoot at the new category and rebuilds the level slots for its id.
        /// </summary>
        void OnCurrentCategoryViewModelChanged(CategoryViewModel currentCategoryVM)
        {
            LevelSelectRoot.CurrentCategory = currentCategoryVM;
            InitLevelSlot(currentCategoryVM.Id);
        }

        public override void PlayExternalCategoryCommnadHandler(PlayExternalCategoryCommnad data)
        {
            base.PlayExternalCategoryCommnadHandler(data);

            // From here until OnLevelSelect clears it, IsEndlessPlay is true and every level
            // neighbour comes from the shuffled queue.
            InjectCategoryGroup = data.CategoryGroup;
            _randomEndlessLevels = new List<LevelBase>();
            foreach (var category in InjectCategoryGroup.Categories)
            {
                var list = category.Levels.ToList();
                list.Shuffle();
                _randomEndlessLevels.AddRange(list);
            }

            // LevelId 0 is the head of the fresh queue; OnCurrentLevelChanged advances from this
            // index.
            CurrentLevel = new uFrameLevel()
            {
                CategoryId =-1,
                LevelId = 0,
                Descriptor = _randomEndlessLevels[0]
            };

            Publish(new StartLevelCommand() { Input = CurrentLevel });
        }

        /// <summary>
        /// The descriptor is filled in lazily from the flat id. An unlocked category becomes
        /// current and the level-select screen is requested; a locked one shows a popup for its
        /// unlock rule. For PreviousFinished, IndexOf is -1 in groups that lack the category and 0
        /// when it is first in its group, and neither case opens a popup.
        /// </summary>
        private void OnCategorySelect(CategoryViewModel category)
        {
            if (category.Descriptor == null)
            {
                category.Descriptor = GetCategory(category.Id);
            }

            if (category.IsUnlocked)
            {
                CurrentCategoryProperty.Value = category;

                Publish(new RequestMainMenuScreenCommand() { ScreenType = typeof(LevelSelectScreenViewModel) });
            }
            else if (category.Descriptor.UnlockCondition == CategoryUnlockCondition.Stars) //unlock by stars
            {
                UnlockPopupController.Instance.ShowPopup(category.Descriptor.nStarCondition, TotalStar);
            }
            else if (category.Descriptor.UnlockCondition == CategoryUnlockCondition.PreviousFinished) //unlock previous category
            {
                foreach (var categoryGroup in CategoryGroups)
                {
                    if (categoryGroup.Categories.IndexOf(category.Descriptor) > 0)
                    {
                        var previousCateName = categoryGroup.Categories[categoryGroup.Categories.IndexOf(category.Descriptor) - 1].CategoryName;
                        UnlockPopupController.Instance.ShowPopup(previousCateName);
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Clearing InjectCategoryGroup ends endless mode, so OnCurrentLevelChanged takes the
        /// normal-category branch. The level's descriptor comes from CurrentCategory's flat id and
        /// the slot's LevelId.
        /// </summary>
        void OnLevelSelect(LevelSlotViewModel levelSlot)
        {
            InjectCategoryGroup = null;
            CurrentLevel = new uFrameLevel()
            {
                CategoryId = CurrentCategory.Id,
                LevelId = levelSlot.LevelId,
                Descriptor = GetCategory(CurrentCategory.Id).Levels[levelSlot.LevelId]
            };

            Publish(new StartLevelCommand() { Input = CurrentLevel});
        }

        /// <summary>
        /// Follows the same flow as OnCategorySelect, but starts from a flat id and first picks
        /// which level-select page to show. An unknown id is logged and returns without changing
        /// the current category.
        /// </summary>
        public void PlayCategoryButton(int id)
        {
            // The page shown comes from the highest saved level id of this category; an empty list
            // counts as 0.
            int maxLevel = playerLevelDatabase.PlayerData.Where(x => x.CategoryId == id).Select(x => x.LevelId).DefaultIfEmpty(0).Max();
            // With 10 slots per page, a highest saved LevelId of 4 gives floor(5 / 10) = 0, and 9
            // gives floor(10 / 10) = 1.
            Snap2DScrollRect.LevelPageShow = Mathf.FloorToInt((maxLevel + 1f) / LevelSelectRoot.Pages[0].LevelSlots.Count);

            var category = GetCategoryVM(id);

            if (category == null)
            {
                Debug.Log(string.Format("CategoryId = {0} not found", id));
                return;
            }


            if (category.Descriptor == null)
            {
                category.Descriptor = GetCategory(category.Id);
            }

            if (category.IsUnlocked)
            {
                CurrentCategoryProperty.Value = category;

                Publish(new RequestMainMenuScreenCommand() { ScreenType = typeof(LevelSelectScreenViewModel) });
            }
            else if (category.Descriptor.UnlockCondition == CategoryUnlockCondition.Stars) //unlock by stars
            {
                UnlockPopupController.Instance.ShowPopup(category.Descriptor.nStarCondition, TotalStar);
            }
            else if (category.Descriptor.UnlockCondition == CategoryUnlockCondition.PreviousFinished) //unlock previous category
            {
                foreach (var categoryGroup in CategoryGroups)
                {
                    if (categoryGroup.Categories.IndexOf(category.Descriptor) > 0)
                    {
                        var previousCateName = categoryGroup.Categories[categoryGroup.Categories.IndexOf(category.Descriptor) - 1].CategoryName;
                        UnlockPopupController.Instance.ShowPopup(previousCateName);
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Restarts CurrentLevel as it is; because CurrentLevel is not reassigned, its neighbours
        /// are not derived again.
        /// </summary>
        public void Replay()
        {
            Publish(new StartLevelCommand() { Input = CurrentLevel });
        }

        /// <summary>
        /// Returns false and starts nothing when NextLevel is null, for example after the last
        /// level of a normal category.
        /// </summary>
        public bool PlayNextLevel()
        {
            if (NextLevel != null)
            {
                CurrentLevel = NextLevel;

                Publish(new StartLevelCommand() { Input = CurrentLevel });

                return true;
            }
            else
            {
                Debug.Log("Don't have next level");
            }

            return false;
        }

        public bool PlayPreviousLevel()
        {
            if (PreviousLevel != null)
            {
                CurrentLevel = PreviousLevel;

                Publish(new StartLevelCommand() { Input = CurrentLevel });

                return true;
            }
            else
            {
                Debug.Log("Don't have previous level");
            }

            return false;
        }

        /// <summary>
        /// Rebuilds TotalStar, then each category's Progress and IsUnlocked in flat-id order.
        /// TotalStar is summed once before the loop, so every Stars condition compares against all
        /// saved stars.
        /// </summary>
        void UpdateCategoryProgress()
        {
            int cateId = 0;

            TotalStar = playerLevelDatabase.PlayerData.Sum(x => x.nStar);

            for (int i = 0; i < CategoryGroups.Count; i++)
            {
                for (int j = 0; j < CategoryGroups[i].Categories.Count; j++)
                {
                    var categoryViewModel = GetCategoryVM(cateId);
                    var category = GetCategory(cateId);
                    // cateId is incremented before the queries below run, so they read this copy
                    // of the id from before the increment.
                    int categoryId = cateId;

                    cateId++;

                    //set progress
                    categoryViewModel.Progress = playerLevelDatabase.PlayerData.Where(level => level.CategoryId == categoryId && level.nStar > 0).Sum(level => level.nStar);

                    //set isunlock
                    if (category.UnlockCondition==CategoryUnlockCondition.None)
                    {
                        categoryViewModel.IsUnlocked = true;
                    }
                    else if (category.UnlockCondition == CategoryUnlockCondition.PreviousFinished)
                    {
                        // Unlocked by default. If the view model follows another one in a
                        // LevelSelectRoot group, it takes on whether that preceding category is
                        // finished.
                        categoryViewModel.IsUnlocked = true;

                        foreach (var categoryGroup in LevelSelectRoot.CategoryGroups)
                        {
                            var index = categoryGroup.Categories.IndexOf(categoryViewModel);

                            if (index > 0)
                            {
                                var preCate = categoryGroup.Categories[index - 1];
                                categoryViewModel.IsUnlocked = IsCategoryFinish(preCate,playerLevelDatabase.PlayerData);

                                Debug.Log(categoryViewModel.GetHashCode());

                                Debug.Log(categoryViewModel.Id.ToString() + " " + IsCategoryFinish(preCate,playerLevelDatabase.PlayerData));

                                break;
                            }
                        }
                    }
                    else if (category.UnlockCondition == CategoryUnlockCondition.Stars)
                    {
                        // For example, 30 total stars unlock a category that needs 30 but not one
                        // that needs 31.
                        categoryViewModel.IsUnlocked = (TotalStar >= category.nStarCondition);
                        Debug.Log(categoryViewModel.Id.ToString() + " " + (TotalStar >= category.nStarCondition));
                    }
                    else
                    {
                        // Any other unlock condition leaves the category locked.
                        categoryViewModel.IsUnlocked = false;
                    }

                }
            }
        }

        /// <summary>
        /// Hides every page and slot, then shows and fills one slot per level of the category, and
        /// then shows only the pages that hold an active slot. The unlock rules are read from
        /// CurrentCategory rather than from categoryId.
        /// </summary>
        private void InitLevelSlot(int categoryId)
        {
            foreach (var page in LevelSelectRoot.Pages)
            {
                page.Active = false;

                foreach (var slot in page.LevelSlots)
                {
                    slot.Active = false;
                }
            }

            var levelOfCategory = playerLevelDatabase.PlayerData.Where(item => item.CategoryId == categoryId).ToList();

            var categoryViewModel = GetCategoryVM(categoryId);
            categoryViewModel.Progress = levelOfCategory.Where(level => level.nStar > 0).Sum(level => level.nStar);


            for (int i = 0; i < GetCategory(categoryId).Levels.Count; i++)
            {
                var savedLevel = levelOfCategory.Find(x => x.LevelId == i && x.CategoryId == categoryId);
                var levelSlot = LevelSelectRoot.GetLevelSlot(i);

                levelSlot.LevelId = i;
                levelSlot.nStar = (savedLevel == null)? 0 : savedLevel.nStar;

                levelSlot.Active = true;

                if (CurrentCategory.Descriptor.LevelUnlockCondition == LevelInCategoryUnlockCondition.None)
                {
                    levelSlot.IsUnlocked = true;
                }
                else if (CurrentCategory.Descriptor.LevelUnlockCondition == LevelInCategoryUnlockCondition.PreviousFinished)
                {
                    // Level 0 is always open, and level i opens once level i-1 has a saved result
                    // with at least one star; stars on levels 0 and 1 only open slots 0, 1 and 2.
                    levelSlot.IsUnlocked = (i == 0 || levelOfCategory.Count(x=>x.LevelId==i-1 && x.nStar>0)>0);
                }
                else
                {
                    levelSlot.IsUnlocked = true;
                }
            }

            foreach (var page in LevelSelectRoot.Pages)
            {
                page.Active = page.LevelSlots.Count(slot => slot.Active) > 0;
            }
        }

        private void UpdateLevelSlots()
        {
        }

        /// <summary>
        /// save data from gameplay
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="levelId"></param>
        /// <param name="nStar"></param>
        public void SaveLevelData(int categoryId, int levelId, int nStar, int nMoves)
        {
            // Keeps the level-select page on the level just played, using the same page formula as
            // PlayCategoryButton.
            Snap2DScrollRect.LevelPageShow = Mathf.FloorToInt((levelId + 1f) / LevelSelectRoot.Pages[0].LevelSlots.Count);

            var saveData = new PlayerLevelData()
            {
                CategoryId = categoryId,
                LevelId = levelId,
                nStar = nStar,
                nMoves = nMoves
            };

            // The database keeps only the best result per level, so PlayerPrefs is rewritten only
            // when that best improves or the level is new.
            var savePlayerDataResult = playerLevelDatabase.SaveData(saveData);
            if (savePlayerDataResult.IsNewRecord)
            {
                SaveData();
            }

            int nLevelPassed = playerLevelDatabase.PlayerData.Count;
            // PlayerData.Count is the number of distinct levels with a saved result. Unity's
            // GetInt returns 0 for a missing key, so the first award comes at 4 levels; after
            // that, with 8 stored and 12 now, Award is raised and 12 is stored.
            if ((nLevelPassed - PlayerPrefs.GetInt("nLevelPassed")) >= 4)
            {
                Award = true;
                PlayerPrefs.SetInt("nLevelPassed", nLevelPassed);
            }


            // The result carries IsNewRecord, FirstTime and the kept move count in Record.
            Publish(savePlayerDataResult);

            var categoryViewModel = GetCategoryVM(categoryId);
            categoryViewModel.Progress = playerLevelDatabase.PlayerData.Where(level => level.CategoryId == categoryId && level.nStar > 0).Sum(level => level.nStar);

            var levelSlot = LevelSelectRoot.GetLevelSlot(levelId);
            // The slot shows the stored best stars, which can exceed this run's nStar.
            var levelInDb = playerLevelDatabase.GetLevelData(categoryId, levelId);
            levelSlot.nStar = levelInDb.nStar;

            if (CurrentCategory.Descriptor.LevelUnlockCondition == LevelInCategoryUnlockCondition.PreviousFinished)
            {
                // Opens the next slot at once; the bound on the level count means the last level
                // opens nothing.
                if (levelId < CurrentCategory.Descriptor.Levels.Count - 1)
                {
                    LevelSelectRoot.GetLevelSlot(levelId + 1).IsUnlocked = true;
                }
            }
        }


        #region Data - Load, Save

        /// <summary>
        /// A null result is replaced by an empty list, because SaveData, Find and the LINQ queries
        /// here all need a list.
        /// </summary>
        private void LoadData()
        {
            playerLevelDatabase.PlayerData = JsonConvert.DeserializeObject<List<PlayerLevelData>>(PlayerPrefs.GetString("PlayerData"));

            if (playerLevelDatabase.PlayerData == null)
            {
                playerLevelDatabase.PlayerData = new List<PlayerLevelData>();
            }
        }

        /// <summary>
        /// Writes the whole list as JSON under the key that LoadData reads.
        /// </summary>
        private void SaveData()
        {
            PlayerPrefs.SetString("PlayerData", JsonConvert.SerializeObject(playerLevelDatabase.PlayerData));
        }

        /// <summary>
        /// Maps a flat id to its descriptor by counting categories across groups in order. With
        /// groups of 3 and 2 categories, id 4 is the second category of the second group. Ids below
        /// 0 or past the end return null.
        /// </summary>
        public CategoryBase GetCategory(int CategoryId)
        {
            int count = 0;
            foreach (var categoryGroup in CategoryGroups)
            {
                foreach (var category in categoryGroup.Categories)
                {
                    if (CategoryId == count)
                        return category;
                    count++;
                }
            }
            return null;
        }
        /// <summary>
        /// Finds the group and position for the flat id in CategoryGroups, then returns the view
        /// model at the same position in LevelSelectRoot.CategoryGroups, so both must have the same
        /// groups and counts. Unknown ids return null.
        /// </summary>
        public CategoryViewModel GetCategoryVM(int CategoryId)
        {
            int count = 0;
            for (int i = 0; i < CategoryGroups.Count; i++)
            {
                for (int j = 0; j < CategoryGroups[i].Categories.Count; j++)
                {
                    if (CategoryId == count)
                    {
                        Debug.Log(CategoryId.ToString() +" "+ LevelSelectRoot.CategoryGroups[i].Categories[j].GetHashCode());
                        return LevelSelectRoot.CategoryGroups[i].Categories[j];
                    }
                    count++;
                }
            }
            return null;
        }
        /// <summary>
        /// A category is finished when its saved levels with at least one star number at least its
        /// level count: 10 levels with 9 starred is not finished. A null list counts as not
        /// finished.
        /// </summary>
        public bool IsCategoryFinish(CategoryViewModel category, List<PlayerLevelData> playerData)
        {
            var descriptor = GetCategory(category.Id);
            if (playerData == null || descriptor.Levels.Count > playerData.Count(x => x.CategoryId == category.Id && x.nStar > 0))
                return false;

            return true;
        }
        public void ContinuePopupConfirm(bool result)
        {
        }

        #endregion Data - Load, Save

    }
}
