/*
 * Plain data holder pairing a grid point with an integer mask.
 */
using UnityEngine;

public class Tile
{
    public Point Point;
    public int Mask;
}
