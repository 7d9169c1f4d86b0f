using UnityEngine;

/// <summary>
/// One pagination dot; its On object shows when it stands for the current page.
/// </summary>
public class PaginationScript : MonoBehaviour
{
    public GameObject On;

    public bool IsIndicator
    {
        get { return On.activeSelf; }
        set { On.SetActive(value); }
    }
}
