using UnityEngine;

namespace MatchThree
{
    public partial class RollABallBoardView : RollABallBoardViewBase  {


    }
}
