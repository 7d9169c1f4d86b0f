using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries no logic; Start and Update are empty.
/// </summary>
public class VerticalGridLayoutGroupHelper : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    
}
