/*
 * Random and comparison helpers: a weighted index pick, a random angle kept away from a previous
 * one, circular angle distance, and two comparisons of 2D int grids. Random.value is filtered to
 * exclude 1, so the ranges built on it never reach their max.
 */
using UnityEngine;

public class MathUtils
{
    public static int getFixedRandomValue(int[] values)
    {
        int sum = 0;
        for(int c=0; c<values.Length; c++)
        {
            sum += values[c];
        }

        // Weighted pick: for {1,3} the sum is 4, so rand 0 returns index 0 and rand 1 to 3 return
        // index 1.
        int rand = randomRange(0, sum);

        for (int c = 0; c < values.Length; c++)
        {
            rand -= values[c];
            if (rand < 0)
                return c;
        }
        return values.Length - 1;
    }

    public static int getRandomAngle(int prevValue, int minAngle)
    {
        int rand = 0;
        do
        {
            rand = randomRange(0, 360);
        } while (MathUtils.angleDistance(rand, prevValue) < minAngle);
        return rand;
    }

    public static float angleDistance(float a, float b)
    {
        float d = Mathf.Abs(a - b);
        
        // Takes the shortest way round the circle: 350 and 10 give 340, which is reduced to 20.
        if (d > 180)
            d = 360 - d;
        return d;
    }


    public static bool isIntArraysEquals(int[,] array1, int[,] array2)
    {
        // Null on either side counts as unequal, even when both are null.
        if (array1 == null || array2 == null)
            return false;

        if (array1.GetUpperBound(0) != array2.GetUpperBound(0))
            return false;
        if (array1.GetUpperBound(1) != array2.GetUpperBound(1))
            return false;

        for (int i = 0; i <= array1.GetUpperBound(0); i++)
        {
            for (int j = 0; j <= array1.GetUpperBound(1); j++)
            {
                if (array1[i, j] != array2[i, j])
                    return false;
            }
        }
        return true;
    }

    public static bool figureFormEquals(int[,] array1, int[,] array2)//без учета цвета
    {
        if (array1 == null || array2 == null)
            return false;

        if (array1.GetUpperBound(0) != array2.GetUpperBound(0))
            return false;
        if (array1.GetUpperBound(1) != array2.GetUpperBound(1))
            return false;

        for (int i = 0; i <= array1.GetUpperBound(0); i++)
        {
            for (int j = 0; j <= array1.GetUpperBound(1); j++)
            {
                // Only the placement of -2 cells must match; all other values count as the same.
                if (array1[i, j] == -2 && array2[i, j] != -2)
                    return false;
                if (array1[i, j] != -2 && array2[i, j] == -2)
                    return false;
            }
        }
        return true;
    }

    public static float randomValue()
    {
        float o;
        do
        {
            o = Random.value;
        } while (o == 1);
        return o;
    }

    public static float randomRangeFloat(float min, float max)
    {
        return min + (max - min) *randomValue();
    }

    public static int randomRange(int min, int max)
    {
        // Casting truncates, so randomRange(0, 360) yields 0 to 359.
        return (int)(min + (max - min) * randomValue());
    }
}
