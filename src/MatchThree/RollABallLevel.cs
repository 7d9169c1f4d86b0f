using System;
using System.Collections.Generic;

namespace MatchThree
{
    /// <summary>
    /// A board of Cols by Rows cells, Items in row order from the top left. The items are the
    /// solved board; InitItems scrambles them by the hint steps, and the paths list, for each
    /// route, the start and end cell the tiles must join.
    /// </summary>
    [Serializable]
    public class RollABallLevel : LevelBase
    {
        public int Cols;
        public int Rows;
        public RollABallItem[] Items;
        public List<Step> HintSteps = new List<Step>();
        public List<RollABallPath> Paths = new List<RollABallPath>();

        public Point GetPointFromIndex(int index)
        {
            return index.ToPoint(Cols, Rows);
        }

        public override LevelBase Clone()
        {
            return (LevelBase)MemberwiseClone();
        }
    }
}
