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
    public class StartLevelCommandBase {
        /// <summary>
        /// Level to start; the service sets CurrentLevel first and passes that same object here.
        /// </summary>
        private uFrameLevel _Input;
		/// <summary>
		/// Not set by the level manager, so it stays false for the starts published there.
		/// </summary>
		private bool _TimeLimit;
        public uFrameLevel Input  {
            get {
                return _Input;
            }
            set {
                _Input = value;
            }
        }
        public bool TimeLimit  {
            get {
                return _TimeLimit;
            }
            set {
                _TimeLimit = value;
            }
        }
    }
}
