/*
 * Pools HUD score popups. SpawnHUDScore reuses the first pooled item whose GameObject is inactive.
 * If none is inactive, it instantiates one under HUDScore_Container and adds it to the pool. The
 * item is then initialized, spawned and given its score, size, position and color.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour {

    public static PoolManager Instance;

    public PoolHUDScore HUDScore_Prefab;
    public Transform HUDScore_Container;

    //---------------
    // POOL
    private List<PoolHUDScore> HUDScore_Pool = new List<PoolHUDScore>();

    private void Awake()
    {
        Instance = this;
    }

    public PoolHUDScore SpawnHUDScore(int score, Vector2 size, Vector3 localPos, Color color)
    {
        PoolHUDScore hudScore = null;

        for (int i = 0; i < HUDScore_Pool.Count; i++)
        {
            if (!HUDScore_Pool[i].gameObject.activeSelf)
            {
                hudScore = HUDScore_Pool[i];
                break;
            }
        }

        if (hudScore == null)
        {
            hudScore = Instantiate(HUDScore_Prefab);
            // Passing false keeps the prefab's local layout instead of its world position.
            hudScore.transform.SetParent(HUDScore_Container, false);
            HUDScore_Pool.Add(hudScore);
        }
        hudScore.Init();
        hudScore.Spawn();
        hudScore.SetScore(score, size, localPos, color);
        return hudScore;
    }

    public List<Color> colors;
}
