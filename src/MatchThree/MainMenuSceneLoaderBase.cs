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
	public class MainMenuSceneLoaderBase : SceneLoader<MainMenuScene>
	{
        /// <summary>
        /// Called when the scene is being loaded.
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="progressDelegate">The progress delegate.</param>
        /// <returns>IEnumerator.</returns>
        protected override IEnumerator LoadScene(MainMenuScene scene, Action<float, string> progressDelegate)
        {
			// Loading finishes immediately with no progress reported. Override this to add steps.
			yield break;
        }

        /// <summary>
        /// Called when the scene is being unloaded.
        /// </summary>
        /// <param name="scene">The scene.</param>
        /// <param name="progressDelegate">The progress delegate.</param>
        /// <returns>IEnumerator.</returns>
        protected override IEnumerator UnloadScene(MainMenuScene scene, Action<float, string> progressDelegate)
        {
			// Unloading finishes immediately with no progress reported.
			yield break;
         }

	}
}
