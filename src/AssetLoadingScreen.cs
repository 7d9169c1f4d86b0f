/*
 * A uFrame component that exposes a progress slider and a message text, and whose kernel-loaded
 * hook only calls the base class.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Object = UnityEngine.Object;
using UnityEngine.Events;
using uFrame.Kernel;

#pragma warning disable 618
public class AssetLoadingScreen : uFrameComponent
{

    public Slider ProgressSlider;

    public Text ProgressMessage;
    public override void KernelLoaded()
    {
        base.KernelLoaded();
    }


 
}
#pragma warning restore 618
