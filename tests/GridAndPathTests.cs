/*
 * Checks the point helpers on small grids: index and point conversions, neighbour bitmasks,
 * rotations, and how GetLineStartFrom traces a road through 3x3 boards built row by row from side
 * masks.
 */
using System.Collections.Generic;
using Xunit;

// Index and point conversions, rotations and path tracing.
public class GridAndPathTests
{
    [Fact]
    public void IndexesAndPointsConvertRowByRow()
    {
        // In a 5x5 grid index 12 is 2 * 5 + 2, so column 2 and row 2; (2,1) row by row is 1 * 5 +
        // 2 = 7, while ToIndexIn2D gives 2 * 5 + 1 = 11.
        var point = 12.ToPoint(5, 5);
        Assert.Equal(2, point.Col);
        Assert.Equal(2, point.Row);
        Assert.Equal(7, new Point(2, 1).ToIndex(5, 5));
        Assert.Equal(11, new Point(2, 1).ToIndexIn2D(5, 5));
        // A neighbour one column to the right gives bit 1, one row up gives bit 0, and a point two
        // columns away gives no bit.
        Assert.Equal(1 << 1, new Point(1, 1).SubAsBitmask(new Point(2, 1)));
        Assert.Equal(1 << 0, new Point(1, 1).SubAsBitmask(new Point(1, 0)));
        Assert.Equal(0, new Point(1, 1).SubAsBitmask(new Point(3, 1)));
        Assert.True(new Point(1, 2) == new Point(1, 2));
        Assert.Single(new HashSet<Point> { new Point(1, 2), new Point(1, 2) });
        Assert.Equal(PointDirection.Left, Point.getDirection(new Point(1, 1), new Point(2, 1)));
    }

    [Fact]
    public void RotationsTurnMasksAndCells()
    {
        // One turn moves each bit down one place with bit 0 wrapping to bit 3, so 2 becomes 1 and
        // 1 becomes 8; two turns map 5 onto itself.
        Assert.Equal(1, PointExtension.RotateBitmask(2, 1));
        Assert.Equal(8, PointExtension.RotateBitmask(1, 1));
        Assert.Equal(5, PointExtension.RotateBitmask(5, 2));
        Assert.Equal(6, PointExtension.RotateIndex(0, 1, 3));
        Assert.Equal(8, PointExtension.RotateIndex(0, 2, 3));
        Assert.True(new Point(2, 0) == PointExtension.RotatePoint(new Point(0, 0), 3, 3));
    }

    static List<Tile> Board(params int[] rowMajorMasks)
    {
        var tiles = new List<Tile>();
        for (int i = 0; i < rowMajorMasks.Length; i++) tiles.Add(new Tile { Point = i.ToPoint(3, 3), Mask = rowMajorMasks[i] });
        return tiles;
    }

    [Fact]
    public void PathIsTracedFromAnEndAlongTheOpenSides()
    {
        // start (0,0) right -> (1,0) left-right -> (2,0) left-bottom -> (2,1) top-bottom -> (2,2) top
        var tiles = Board(2, 10, 12, 0, 0, 5, 0, 0, 1);
        var line = tiles.GetLineStartFrom(new Point(0, 0));
        Assert.Equal(new[] { "0/0", "1/0", "2/0", "2/1", "2/2" }, line.ConvertAll(p => p.toString()));

        // a tile that does not open back toward the road ends it before that tile
        tiles = Board(2, 10, 6, 0, 0, 5, 0, 0, 1);
        Assert.Equal("1/0", tiles.GetLineStartFrom(new Point(0, 0)).FindLast(p => true).toString());

        // an end that is not exactly one open side, or no tile, gives no road
        Assert.Null(tiles.GetLineStartFrom(new Point(1, 0)));
        Assert.Null(tiles.GetLineStartFrom(new Point(5, 5)));
    }
}
