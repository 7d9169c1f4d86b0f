using Assets.Invert.uFrame.MVVM;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;

namespace MatchThree
{
    /// <summary>
    /// This class is communicated between the designer's serialization layer and the
    /// runtime layer. It has all of the properties and structures within it that have been defined. Each one 
    /// that is marked as a reference type will only get saved as its identifier, and will be recreated
    /// once the objects have been loaded. 
    /// </summary>
    public class PlayExternalCategoryCommnadBase
    {
        /// <summary>
        /// Category group whose levels are shuffled together for endless play.
        /// </summary>
        private CategoryGroup _CategoryGroup;


        public CategoryGroup CategoryGroup
        {
            get
            {
                return _CategoryGroup;
            }
            set
            {
                _CategoryGroup = value;
            }
        }

    }
}
