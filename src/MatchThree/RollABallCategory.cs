/*
 * Exposes a category's RollABallLevel list as LevelBase items and defines serializable level data
 * for swaps, tiles and paths. InitItems copies a level's items into a new array and replays its
 * HintSteps swaps on that copy, leaving the level.Items order unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using uFrame.MVVM;
using uFrame.Kernel;

namespace MatchThree
{
	public class RollABallCategory : CategoryBase
	{
        public List<RollABallLevel> RollABallLevels = new System.Collections.Generic.List<RollABallLevel>();

		/// <summary>
		/// Builds a new list on each read, so changes to the returned list do not reach
		/// RollABallLevels.
		/// </summary>
		public override List<LevelBase> Levels{
			get {
				List<LevelBase> levels = new List<LevelBase>();
				foreach (RollABallLevel item in this.RollABallLevels) {
					levels.Add(item);
				}
				return levels;
			}
		}
	}

    
    [System.Serializable]
    public class Step
    {
        public int point1;
        public int point2;
    }

    [System.Serializable]
    public class RollABallItem
    {
        public int Bitmask;
        public ItemType TileType;
    }

    [System.Serializable]
    public class RollABallPath
    {
        public List<int> Points;
    }

    public static class RollABallLevelExtension
    {
        public static RollABallItem[] InitItems(this RollABallLevel level)
        {
            RollABallItem[] items = new RollABallItem[level.Items.Length];

            for (int i = 0; i < level.Items.Length; i++)
            {
                items[i] = level.Items[i];
            }

            // Swaps are applied in list order; an index outside items throws
            // IndexOutOfRangeException.
            for (int i=0;i< level.HintSteps.Count;i++)
            {
                // Example: items A,B,C with steps (0,2) then (0,1) become C,B,A, then B,C,A.
                Step step = level.HintSteps[i];
                var t = items[step.point1];
                items[step.point1] = items[step.point2];
                items[step.point2] = t;
            }

            return items;
        }
    }
}
