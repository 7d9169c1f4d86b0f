using Assets.Invert.uFrame.MVVM;
using System.Linq;
using Invert.Common;
using uFrame.IOC;
using uFrame.Kernel;
using uFrame.Kernel.Serialization;
using UniRx;
using UnityEngine;
using uFrame.MVVM;
using uFrame.MVVM.Services;
using MatchThree;
namespace MatchThree {
    /// <summary>
    /// This class is a command - a command represents input. This input could be coming from another part of 
    /// the system or from the outside world (e.g a mouse click).  To execute this Command, 
    /// call the "Execute" method and pass in the parameters outlined below. 
    ///
    /// This class has all of the sockets defined that were added to the designer, if you need to make
    /// any changes it's better to make them in the PlayExternalCategoryCommnadBase class because if it is
    /// modified in this class you will risk the chance of losing your changes.
    /// </summary>
    public class PlayExternalCategoryCommnad : PlayExternalCategoryCommnadBase {
       
    }
 
}
