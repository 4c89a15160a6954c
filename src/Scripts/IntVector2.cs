/*
 * Mutable integer point with value equality on x and y, usable as a dictionary key while its
 * fields stay unchanged.
 */
using System;
using UnityEngine;

public class IntVector2
{
    public int x;
    public int y;

    public IntVector2(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public override string ToString()
    {
        return "(" + x + ":" + y + ")";
    }

    public override bool Equals(System.Object obj)
    {
        IntVector2 i2 = obj as IntVector2;
        if (i2 == null)
            return false;
        return i2.x == this.x && i2.y == this.y;
    }

    public override int GetHashCode()
    {
        // Multiplication binds before XOR: (1,2) hashes to 397 ^ 2 = 399.
        return x * 397 ^ y;
    }
}
