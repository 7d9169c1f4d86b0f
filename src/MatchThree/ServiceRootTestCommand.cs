/*
 * Declares a view model command class that adds no members of its own.
 */
using UnityEngine;
using uFrame.MVVM;
using uFrame.Kernel;

namespace MatchThree
{
    public class ServiceRootTestCommand : ViewModelCommand
    {
    }
}
