/*
 * Inspector-editable category descriptor holding a name, a description and unlock settings; Levels
 * returns null unless a derived class overrides it.
 */
using MatchThree;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using uFrame.Kernel;

namespace MatchThree
{
    [Serializable]
    public class CategoryBase : MonoBehaviour
    {
        public string CategoryName;
        public string CategoryDescription;
        public virtual List<LevelBase> Levels
        {
            get { return null; }
        }

        public CategoryUnlockCondition UnlockCondition;
        public LevelInCategoryUnlockCondition LevelUnlockCondition;
        public int nStarCondition;
    }
}
