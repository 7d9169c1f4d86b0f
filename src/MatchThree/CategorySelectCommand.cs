using MatchThree;

namespace MatchThree
{
    
    
    /// <summary>
    /// Generated from: Category
    /// </summary>
    public class CategorySelectCommand : uFrame.MVVM.ViewModelCommand
    {
    }
}
