using Assets.Invert.uFrame.MVVM;
using uFrame.Attributes;
using uFrame.Kernel;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using UnityEngine;

namespace MatchThree {
    /// <summary>
    /// This class is communicated between the designer's serialization layer and the
    /// runtime layer. It has all of the properties and structures within it that have been defined. Each one 
    /// that is marked as a reference type will only get saved as its identifier, and will be recreated
    /// once the objects have been loaded. 
    /// </summary>
    public class SaveDataResultBase {
        /// <summary>
        /// Result fields for a finished level; the level manager publishes SavePlayerDataResult,
        /// not this type.
        /// </summary>
        private bool _NewRecord;
		private int _LevelId;
		/// <summary>
		/// ThisRecord and BestRecord keep the two move counts apart, the current run's and the best
		/// stored one.
		/// </summary>
		private int _ThisRecord;
		private int _BestRecord;
		private int _ThisStars;
        public bool NewRecord  {
            get {
                return _NewRecord;
            }
            set {
                _NewRecord = value;
            }
        }
        public int LevelId  {
            get {
                return _LevelId;
            }
            set {
                _LevelId = value;
            }
        }
        public int ThisRecord  {
            get {
                return _ThisRecord;
            }
            set {
                _ThisRecord = value;
            }
        }
        public int BestRecord  {
            get {
                return _BestRecord;
            }
            set {
                _BestRecord = value;
            }
        }
        public int ThisStars  {
            get {
                return _ThisStars;
            }
            set {
                _ThisStars = value;
            }
        }
    }
}
