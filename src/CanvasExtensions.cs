/*
 * Publishes this object's Canvas and its RectTransform as statics in Awake; both stay null until
 * that runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasExtensions : MonoBehaviour
{
    public static Canvas MainCanvas;
    public static RectTransform CanvasRectTransform;

    private void Awake()
    {
        MainCanvas = GetComponent<Canvas>();
        CanvasRectTransform = MainCanvas.transform as RectTransform;
    }
}
