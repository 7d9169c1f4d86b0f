/*
 * Level slot controller whose LevelSelect adds nothing before the base handler publishes the
 * command.
 */
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;

namespace MatchThree
{
    public class LevelSlotController : LevelSlotControllerBase
    {
        
        public override void LevelSelect(LevelSlotViewModel viewModel)
        {
            base.LevelSelect(viewModel);
        }
    }
}
