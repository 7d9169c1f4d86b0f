using MatchThree;

namespace MatchThree
{
    
    
    /// <summary>
    /// Generated from: LevelSlot
    /// </summary>
    public class UpdateLevelSlotViewCommand : uFrame.MVVM.ViewModelCommand
    {
    }
}
