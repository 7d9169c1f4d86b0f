using UnityEngine;

namespace MatchThree
{
    public partial class RollABallItemViewModel {
        
    }


}
