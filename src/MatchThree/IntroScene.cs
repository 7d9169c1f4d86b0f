/*
 * Intro scene component whose Start returns the base scene's startup coroutine with no extra
 * steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using uFrame.Kernel;
using uFrame.MVVM;
using MatchThree;
using UniRx;
namespace MatchThree {
	public class IntroScene : IntroSceneBase {
		protected override System.Collections.IEnumerator Start() {
			return base.Start();
		}
	}
}
