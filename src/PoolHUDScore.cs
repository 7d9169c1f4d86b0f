using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A floating score label: shown by Spawn, hidden again after LifeTime seconds, which frees it
/// for the pool.
/// </summary>
public class PoolHUDScore : MonoBehaviour
{
    public Text TxtScore;
    public float LifeTime = 1f;

    public void Init()
    {
        if (TxtScore == null) TxtScore = GetComponent<Text>();
    }

    public void Spawn()
    {
        gameObject.SetActive(true);
        StartCoroutine(HideLater());
    }

    private IEnumerator HideLater()
    {
        yield return new WaitForSeconds(LifeTime);
        gameObject.SetActive(false);
    }

    public void SetScore(int score, Vector2 size, Vector3 localPos, Color color)
    {
        TxtScore.text = score.ToString();
        TxtScore.color = color;
        ((RectTransform)transform).sizeDelta = size;
        transform.localPosition = localPos;
    }
}
