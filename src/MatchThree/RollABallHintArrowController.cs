/*
 * Keeps every behaviour of RollABallHintArrowControllerBase, adding nothing.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    public class RollABallHintArrowController : RollABallHintArrowControllerBase
    {
    }
}
