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
		/// Builds a fresh list on each read, so adding to the result does not change
		/// RollABallLevels.
		/// </summary>
		public override List<LevelBase> Levels{
			get {
				List<LevelBase> Res = new List<LevelBase>();
				foreach (RollABallLevel item in this.RollABallLevels) {
					Res.Add(item);
				}
				return Res;
			}
		}
	}

    
    [System.Serializable]
    public class Step
    {
        /// <summary>
        /// Two item indexes whose contents get swapped.
        /// </summary>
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
        public static RollABallItem[] InitItems(this RollABallLevel RollABallLevel)
        {
            // Copies references only, so the swaps reorder the new array and leave the level's own
            // array untouched.
            RollABallItem[] Items = new RollABallItem[RollABallLevel.Items.Length];

            for (int i = 0; i < RollABallLevel.Items.Length; i++)
            {
                Items[i] = RollABallLevel.Items[i];
            }

            // Swaps are applied in list order; an index outside Items throws
            // IndexOutOfRangeException.
            for (int i=0;i< RollABallLevel.HintSteps.Count;i++)
            {
                Step step = RollABallLevel.HintSteps[i];
                var t = Items[step.point1];
                Items[step.point1] = Items[step.point2];
                Items[step.point2] = t;
            }

            return Items;
        }
    }
}
