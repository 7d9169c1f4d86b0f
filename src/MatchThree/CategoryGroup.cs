/*
 * Scene component that groups category descriptors under a name and an endless flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MatchThree
{
    public class CategoryGroup : MonoBehaviour
    {
        public bool IsEndless;
        public string Name;
        public List<CategoryBase> Categories = new List<CategoryBase>();
    }
}
