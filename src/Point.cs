/*
 * Board coordinates: Point is a column/row pair compared by value and placed in local space using
 * the static cell and board sizes. The extensions map points to and from flat indices, read single
 * bits, and rotate points, indices and four-bit side masks by quarter turns in an nUnit square.
 * SubAsBitmask produces the same side bits that RotateBitmask permutes.
 */
using System;
using UnityEngine;

public static class PointExtension
{
    /// <summary>
    /// Example: for 5 (binary 101), indices 0 and 2 are true and 1 is false; indices 8 to 31 give a
    /// zero mask after the byte cast and read false.
    /// </summary>
    public static bool GetBit(this byte byt, int index)
    {
        byte mask = (byte)(1 << index);
        var res = (byte)(byt & mask);
        return res != 0;
    }

    /// <summary>
    /// Integer division already truncates, so CeilToInt leaves the row as is; with 4 columns, index
    /// 9 gives Col 1, Row 2. If either size is -1, Point.TotalCols is used, and a column count of 0
    /// throws DivideByZeroException.
    /// </summary>
    public static Point ToPoint(this int index, int nCols = -1, int nRows = -1)
    {
        if (nCols == -1 || nRows == -1)
            return new Point(index % Point.TotalCols, Mathf.CeilToInt(index / Point.TotalCols));
        else
            return new Point(index % nCols, Mathf.CeilToInt(index / nCols));


    }

    /// <summary>
    /// Row-major inverse of ToPoint: Col 1, Row 2 with 4 columns gives 9; nRows only selects the
    /// branch.
    /// </summary>
    public static int ToIndex(this Point point, int nCols = -1, int nRows = -1)
    {

        if (nCols == -1 || nRows == -1)
            return point.Row * Point.TotalCols + point.Col;
        else
            return point.Row * nCols + point.Col;

    }

    /// <summary>
    /// With explicit sizes this computes Col * nCols + Row, so Col 1, Row 2 with 4 columns gives 6;
    /// with defaults it equals ToIndex.
    /// </summary>
    public static int ToIndexIn2D(this Point point,int nCols = -1,int nRows =-1)
    {

        if (nCols == -1 || nRows == -1)
            return point.Row * Point.TotalCols + point.Col;
        else
            return point.Col * nCols + point.Row;

    }
    //1 << 0 - top; 1 << 1 - right; 1 << 2 - bottom;1 << 3-left

    public static int RotateBitmask(int originBitmask, int RotateAngle)
    {
        // Angle 1 moves each bit down one place, so 0b0010 (right) becomes 0b0001 (top); angle 2
        // swaps opposite sides; angle 3 moves each bit up one place. Other angles return the input
        // as is. Convert.ToByte throws OverflowException outside 0 to 255, and bits above 3 are
        // dropped.
        if (RotateAngle == 1)
        {
            return Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(1)) | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(2)) << 1 | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(3)) << 2 | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(0)) << 3 ;
        }
        else if (RotateAngle == 2)
        {
            return Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(2)) | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(3)) << 1 | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(0)) << 2 | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(1)) << 3;
        }else if (RotateAngle == 3)
        {
            return Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(3)) | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(0)) << 1 | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(1)) << 2 | Convert.ToInt32(Convert.ToByte(originBitmask).GetBit(2)) << 3;
        }else
            return originBitmask;

       
    }

    public static int RotateIndex(int originIndex, int RotateAngle , int nUnit)
    {
        // Example: nUnit 3, index 1 (Col 1, Row 0) at angle 1 becomes Col 0, Row 1, which is index
        // 3.
        var point = originIndex.ToPoint(nUnit, nUnit);
        if (RotateAngle == 1)
        {
            return new Point(point.Row, nUnit - 1 - point.Col).ToIndex(nUnit, nUnit);
        }
        else if (RotateAngle == 2)
        {
            return new Point(nUnit - 1 - point.Col, nUnit - 1 - point.Row).ToIndex(nUnit, nUnit);
        }
        else if (RotateAngle == 3)
        {
            return new Point(nUnit - 1 - point.Row,point.Col).ToIndex(nUnit, nUnit);
        }
        else
            return point.ToIndex(nUnit, nUnit);

    }

    public static Point RotatePoint(Point originPoint, int RotateAngle, int nUnit)
    {
        // Example with nUnit 3 and Point(0,0): angle 1 gives (0,2), angle 2 gives (2,2), angle 3
        // gives (2,0). Other angles return originPoint itself, not a copy.
        if (RotateAngle == 1)
        {
            return new Point(originPoint.Row, nUnit - 1 - originPoint.Col);
        }
        else if (RotateAngle == 2)
        {
            return new Point(nUnit - 1 - originPoint.Col, nUnit - 1 - originPoint.Row);
        }
        else if (RotateAngle == 3)
        {
            return new Point(nUnit - 1 - originPoint.Row, originPoint.Col);
        }
        else
            return originPoint;
       
    }

}

/// <summary>
/// A mutable column/row pair; the static fields describe the board and are shared by every Point.
/// </summary>
[System.Serializable]
public class Point
{
    /// <summary>
    /// getPos and the default-size index conversions read these, so they must be set first; a
    /// TotalCols of 0 makes ToPoint divide by zero.
    /// </summary>
    public static Vector2 PointSize;
    public static int TotalCols;
    public static int TotalRows;

    public int Col;
    public int Row;

    public Point() { }

    public Point(int Col, int Row)
    {
        this.Col = Col;
        this.Row = Row;
    }

    /// <summary>
    /// The offset is Root minus Destination, so a Destination one column right of Root (offset Col
    /// -1) is Left. Equal points give Self, and anything not one orthogonal step away gives
    /// Undefined.
    /// </summary>
    public static PointDirection getDirection(Point Root, Point Destination)
    {
        Point offset = Root - Destination;
        if (offset.Col == -1 && offset.Row == 0)
            return PointDirection.Left;
        if (offset.Col == 1 && offset.Row == 0)
            return PointDirection.Right;
        if (offset.Col == 0 && offset.Row == 1)
            return PointDirection.Top;
        if (offset.Col == 0 & offset.Row == -1)
            return PointDirection.Bottom;
        if (offset.Col == 0 & offset.Row == 0)
            return PointDirection.Self;
        return PointDirection.Undefined;
    }

    public Vector3 getPos()
    {

        Vector3 pos = Vector3.zero;
        // Centers the board on the origin and returns the cell's center: with TotalCols 4 and
        // PointSize.x 1, Col 0 gives x -1.5 and Col 3 gives 1.5.
        pos.x = (-TotalCols / 2f + this.Col) * PointSize.x + PointSize.x / 2;
        pos.y = (-TotalRows / 2f + this.Row) * PointSize.y + PointSize.y / 2;
        return pos;
    }

    /// <summary>
    /// Uses only the argument, not this instance; without the half-cell term, Col 0 with 4 columns
    /// and size 1 gives x -2, the cell's lower edge.
    /// </summary>
    public Vector3 getPos(Point other)
    {
        Vector3 pos = Vector3.zero;
        pos.x = (-TotalCols / 2f + other.Col) * PointSize.x;
        pos.y = (-TotalRows / 2f + other.Row) * PointSize.y;
        return pos;
    }

    public void Print()
    {
        Debug.Log("Point: " + this.Col + '/' + this.Row);
    }

    public override bool Equals(object other)
    {

        // A null or non-Point argument turns the cast into null and throws NullReferenceException;
        // the == operator checks for null before calling this.
        return Col == (other as Point).Col && Row == (other as Point).Row;
	}

	public override int GetHashCode()
	{
		// By value, as Equals compares.
		return Col * 31 + Row;
	}

	/// <summary>
	/// Lowercase name, so it does not override object.ToString; prints e.g. 3/5.
	/// </summary>
	public string toString()
    {
        return Col.ToString() + '/' + Row.ToString();
    }


    public static bool operator ==(Point first, Point second)
    {
        //two null objects are considered equal
        if (object.ReferenceEquals(first, second))
            return true;
        //first is null, second is not null
        if (object.ReferenceEquals(first, null))
            return false;
        //second is null, first is not null
        if (object.ReferenceEquals(second, null))
            return false;
        //delegate to Equals
        return first.Equals(second);
    }

    public static bool operator !=(Point first, Point second)
    {
        //two null objects are considered equal
        if (object.ReferenceEquals(first, second))
            return false;
        //first is null, second is not null
        if (object.ReferenceEquals(first, null))
            return true;
        //second is null, first is not null
        if (object.ReferenceEquals(second, null))
            return true;
        //delegate to Equals
        return !first.Equals(second);
    }

    public static Point operator -(Point first, Point second)
    {
        // Example: (3,5) - (1,2) gives (2,3).
        return new Point(first.Col - second.Col, first.Row - second.Row);
    }

    public int StepDistance(Point other)
    {
        // Manhattan distance: (0,0) to (2,3) is 5, so 1 means an orthogonal neighbor.
        return Math.Abs(this.Col - other.Col) + Math.Abs(this.Row - other.Row);
    }


    public int SubAsBitmask(Point other)
    {
        // When other is one column right the result is 2 (bit 1), and when other is one row higher
        // it is 4 (bit 2). Any other offset, including the same point, gives 0.
        int C = other.Col - this.Col;
        int R = other.Row - this.Row;
        if (C == 0 && R == 1)
            return (1 << 2);

        if (C == 0 && R == -1)
            return (1 << 0);

        if (C == 1 && R == 0)
            return (1 << 1);

        if (C == -1 && R == 0)
            return (1 << 3);

        return 0;
    }

    public Point Clone()
    {
        // Since Point is a reference type with public mutable fields, a copy is needed before
        // changing a shared point.
        return new Point(this.Col, this.Row);
    }


}

/// <summary>
/// Result of getDirection.
/// </summary>
public enum PointDirection
{
    Left,
    Right,
    Top,
    Bottom,
    Self,
    Undefined
}
