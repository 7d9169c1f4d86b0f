// Stand-in for the GUI animation asset's GEAnim: moving in shows the object, moving out hides it
// at the end; each move lasts Duration seconds of simulated time.
using System.Collections;
using UnityEngine;

public class GEAnim : MonoBehaviour
{
    public float Duration = 0.3f;
    float until;

    public void MoveIn()
    {
        gameObject.SetActive(true);
        until = Engine.Now + Duration;
    }

    public void MoveOut()
    {
        until = Engine.Now + Duration;
        Engine.StartCoroutine(HideAtEnd());
    }

    IEnumerator HideAtEnd()
    {
        yield return new WaitForSeconds(Duration);
        gameObject.SetActive(false);
    }

    public bool IsAnimating() { return Engine.Now < until; }
}
