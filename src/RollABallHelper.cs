using UnityEngine;
using System;
using System.Collections.Generic;

public static class RollABallHelper
{
    /// <summary>
    /// Number of set bits in a 4-bit side mask, e.g. sumOfBit[11] = 3. A value of 1 means exactly
    /// one open side.
    /// </summary>
    public static int[] sumOfBit = new int[] { 0, 1, 1, 2, 
                                               1, 2, 2, 3, 
                                               1, 2, 2, 3,
                                               2, 3, 3, 4};

    /// <summary>
    /// For a single exit bit, gives the opposite side, which is the side the neighbour is entered
    /// from: 1 and 4, 2 and 8.
    /// </summary>
    public static int[] nextInSide = new int[] { 0, 4, 8, 0,
                                                 1, 0, 0, 0, 
                                                 2 };

    /// <summary>
    /// Column/row offset for each single side bit. Opposite bits have opposite offsets, matching
    /// nextInSide.
    /// </summary>
    public static Point [] directionPoints = new Point [] { null,
                                                     new Point(0, -1),
                                                     new Point(1, 0),
                                                     null,
                                                     new Point(0, 1),
                                                     null,
                                                     null,
                                                     null,
                                                     new Point(-1, 0) };


    /// <summary>
    /// Follows the path from an end tile. Returns null if no tile is at startPoint or that tile
    /// does not have exactly one open side.
    /// </summary>
    public static List<Point> GetLineStartFrom(this List<Tile> Tiles, Point startPoint)
    {
        var line = new List<Point>();

        Tile startTile = Tiles.Find(x => x.Point == startPoint);
        if (startTile == null) return null;

        var sum = sumOfBit[startTile.Mask];

        if (sum != 1) return null;

        bool Completed = false;
        byte InSide = 0x00;
        Tile nextTile = startTile;
        line.Add(startTile.Point);

        do
        {

            if (nextTile == null || nextTile.Mask == 0)
            {
                Completed = true;
            }
            else
            {
                // Removes the entry side. For the first tile InSide is 0, so exitSides is its mask.
                // Example: mask 2 exits to col+1 and the next tile is entered from side 8. A next
                // mask of 12 then gives exitSides = 4, so the path exits to row+1.
                int exitSides = InSide ^ nextTile.Mask;

                if (sumOfBit[exitSides] == 1)
                {
                    InSide = Convert.ToByte(nextInSide[exitSides]);

                    Point nextPoint = new Point(nextTile.Point.Col + directionPoints[exitSides].Col,
                                                nextTile.Point.Row + directionPoints[exitSides].Row);
                    nextTile = Tiles.Find(x => x.Point.Col == nextPoint.Col && x.Point.Row == nextPoint.Row);
                    // The point is added before the tile lookup. If no tile exists there, the next
                    // pass ends with that point still in the list.
                    line.Add(nextPoint);
                }
                else
                {
                    // exitSides is 0 when the tile's only open side is the entry side, and that
                    // point stays. For any other result except one bit, the last point is removed.
                    if (exitSides != 0) line.Remove(line[line.Count - 1]);
                    Completed = true;
                }
            }

        }
        while (!Completed);
        return line;
    }

    /// <summary>
    /// Returns the tile's own point when it is a dead end for this entry side. Returns null for no
    /// tile, a zero mask, or not exactly one exit.
    /// </summary>
    public static Point NextPoint(byte InSide, Tile tile)
    {
        if (tile == null || tile.Mask == 0) return null;

        int exitSides = InSide ^ tile.Mask;

        if (exitSides == 0) return tile.Point;

        if (sumOfBit[exitSides] == 1)
        {
            InSide = Convert.ToByte(nextInSide[exitSides]);
            return new Point(tile.Point.Col + directionPoints[exitSides].Col,
                                        tile.Point.Row + directionPoints[exitSides].Row);
        }

        return null;
    }
}
