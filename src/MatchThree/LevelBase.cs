/*
 * Serializable level data with a time limit; each subclass supplies its own Clone.
 */
using System;

namespace MatchThree
{
    [Serializable]
    public abstract class LevelBase
    {
        public int TimeLimit;
        public abstract LevelBase Clone();
    }
}
