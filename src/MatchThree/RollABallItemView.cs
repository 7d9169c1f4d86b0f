using UnityEngine;

namespace MatchThree
{
    public partial class RollABallItemView : RollABallItemViewBase
    {
        
    }
}
