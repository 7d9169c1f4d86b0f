using System;
using UnityEngine;

/// <summary>
/// The rate-us prompt; its own object is the prompt, hidden until a win makes it due.
/// </summary>
public class RateUsManager : MonoBehaviour
{
    public static RateUsManager Instance;

    public static bool DontShowAgain;

    /// <summary>
    /// When the prompt was last reset, in Unix seconds.
    /// </summary>
    public static long LastTimeRate;

    /// <summary>
    /// Set after a win; the prompt shows when the next game starts.
    /// </summary>
    public bool ShouldShowRateUs;

    public bool IsShowing
    {
        get { return gameObject.activeSelf; }
        set { gameObject.SetActive(value); }
    }

    private void Awake()
    {
        Instance = this;
        IsShowing = false;
    }

    public long UnixTimeNow()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public void CheckShowRateUs()
    {
        if (ShouldShowRateUs && !DontShowAgain)
        {
            ShouldShowRateUs = false;
            IsShowing = true;
        }
    }
}
