using Invert.Common;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;
using UniRx;
using Assets.Invert.uFrame.MVVM.Interfaces;
namespace MatchThree {
    /// <summary>
    /// This class is communicated between the designer's serialization layer and the
    /// runtime layer. It has all of the properties and structures within it that have been defined. Each one 
    /// that is marked as a reference type will only get saved as its identifier, and will be recreated
    /// once the objects have been loaded. 
    /// </summary>
    public class uFrameLevelBase {
        /// <summary>
        /// Plain carrier for a level to play: flat category id (-1 in endless mode), index and
        /// level data.
        /// </summary>
        private int _CategoryId;
        private int _LevelId;
        private LevelBase _Descriptor;
        private bool _Award;
        public int CategoryId {
            get {
                return _CategoryId;
            }
            set {
                _CategoryId = value;
            }
        }
        public int LevelId {
            get {
                return _LevelId;
            }
            set {
                _LevelId = value;
            }
        }
        public LevelBase Descriptor {
            get {
                return _Descriptor;
            }
            set {
                _Descriptor = value;
            }
        }
        public bool Award {
            get {
                return _Award;
            }
            set {
                _Award = value;
            }
        }
    }
}
