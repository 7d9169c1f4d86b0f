using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree {
	/// <summary>
	/// Scene loader for IntroScene.
	/// </summary>
	public class IntroSceneLoader : IntroSceneLoaderBase
	{
		/// <summary>
		/// Called when the scene is being loaded.
		/// </summary>
		/// <param name="scene">The scene.</param>
		/// <param name="progressDelegate">The progress delegate.</param>
		/// <returns>IEnumerator.</returns>
		protected override IEnumerator LoadScene(IntroScene scene, Action<float, string> progressDelegate)
		{
			// The intro has no loading work, so the scene counts as loaded immediately.
			yield break;
		}

		/// <summary>
		/// Called when the scene is being unloaded.
		/// </summary>
		/// <param name="scene">The scene.</param>
		/// <param name="progressDelegate">The progress delegate.</param>
		/// <returns>IEnumerator.</returns>
		protected override IEnumerator UnloadScene(IntroScene scene, Action<float, string> progressDelegate)
		{
			// The intro has no teardown work, so the scene counts as unloaded immediately.
			yield break;
		}
	}

}
