using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree
{
	/// <summary>
	/// Scene loader.
	/// </summary>
	public class ServiceTestSceneLoaderBase : SceneLoader<ServiceTestScene>
	{
        /// <summary>
        /// Called when the scene is being loaded.
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="progressDelegate">The progress delegate.</param>
        /// <returns>IEnumerator.</returns>
        protected override IEnumerator LoadScene(ServiceTestScene scene, Action<float, string> progressDelegate)
        {
			// Nothing is loaded here, so loading finishes at once without reporting progress.
			// Subclasses override this to add real work.
			yield break;
        }

        /// <summary>
        /// Called when the scene is being unloaded.
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="progressDelegate">The progress delegate.</param>
        /// <returns>IEnumerator.</returns>
        protected override IEnumerator UnloadScene(ServiceTestScene scene, Action<float, string> progressDelegate)
        {
			// Unloading also finishes at once, and progressDelegate is never called.
			yield break;
         }

	}
}
