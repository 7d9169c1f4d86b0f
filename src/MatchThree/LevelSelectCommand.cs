using MatchThree;

namespace MatchThree
{
    
    
    /// <summary>
    /// Generated from: LevelSelect
    /// </summary>
    public class LevelSelectCommand : uFrame.MVVM.ViewModelCommand
    {
    }
}
