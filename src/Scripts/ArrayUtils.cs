/*
 * Static helpers that turn separator-delimited text into jagged string or int arrays, read a
 * jagged int array with a fallback value instead of an exception, and format int and float arrays
 * as brace-wrapped strings for logging. The int parser builds on the string parser, so both share
 * the same splitting and trimming rules.
 */
using UnityEngine;

public class ArrayUtils {

    /// <summary>
    /// Returns defaultValue for a negative index or one past the end of either dimension; for
    /// {{1,2},{3}}, (1,1) gives the default while (0,1) gives 2.
    /// </summary>
    public static int getValueWithoutException2dInT(int[][] arr, int index1, int index2, int defaultValue)
    {
        if (index1 < 0 || index2 < 0)
            return defaultValue;
        if (index1 < arr.Length)
        {
            if (index2 < arr[index1].Length)
            {
                return arr[index1][index2];
            }
        }
        return defaultValue;
    }

    public static string[][] stringTo2dString(string s, string lineSeparator, string elemSeparator)
    {
        // StringSplitOptions.None keeps empty pieces, so a trailing separator yields an extra
        // empty line or cell; with ";" and ",", "1, 2;3" becomes {{"1","2"},{"3"}} after trimming.
        string[] lines = s.Split(new string[] { lineSeparator }, System.StringSplitOptions.None );
        string[][] o = new string[lines.Length][];
        for (int c = 0; c < lines.Length; c++)
        {
            o[c] = lines[c].Split(new string[] { elemSeparator }, System.StringSplitOptions.None );
            for (int b = 0; b < o[c].Length; b++)
            {
                o[c][b] = o[c][b].Trim();
            }
        }

        return o;
    }

    public static int[][] stringTo2dInt(string s, string lineSeparator, string elemSeparator)
    {
        string[][] cells = stringTo2dString(s, lineSeparator, elemSeparator);
        int[][] o = new int[cells.Length][];
        for (int c = 0; c < o.Length; c++)
        {
            o[c] = new int[cells[c].Length];
            for (int b = 0; b < o[c].Length; b++)
            {
                // int.Parse throws on an empty or non-numeric cell, so the text must hold no blank
                // cells or trailing separators.
                o[c][b] = int.Parse(cells[c][b]);
            }
        }
        return o;
    }

    public static int[] stringToIntArray(string str)
    {
        // The separator is always a comma; an empty string gives one empty piece, which int.Parse
        // rejects.
        string[] ssarr = str.Split(new string[] { "," }, System.StringSplitOptions.None);
        int[] iarr = new int[ssarr.Length];
        for (int c = 0; c < ssarr.Length; c++)
        {
            iarr[c] = int.Parse(ssarr[c]);
        }
        return iarr;
    }


    public static string print1DIntArray(int[] array)
    {
        if (array == null)
            return "null";

        string o = "{";

        for (int i = 0; i < array.Length; ++i)
        {
            o += array[i];
            // A comma goes only between elements, so {1,2,3} prints as "{1,2,3}" followed by a
            // newline.
            if (i < array.Length - 1)
                o += ",";
        }

        o += "}\n";
        return o;
    }

    public static string print2DIntArray(int[,] array)
    {
        if (array == null)
            return "null";

        string o = "{";

        for (int i = 0; i <= array.GetUpperBound(0); i++)
        {
            string s = string.Empty;
            for (int j = 0; j <= array.GetUpperBound(1); j++)
            {
                // Every cell, including the last in a row, is followed by a comma, and each row
                // ends with a newline: {{1,2},{3,4}} prints "{1,2,\n3,4,\n}\n".
                s += array[i, j] + ",";
            }
            o += s;
            o += "\n";
        }

        o += "}\n";
        return o;
    }

    public static string print2DIntArray(int[][] array)
    {
        if (array == null)
            return "null";

        string o = "{";

        for (int i = 0; i < array.Length; i++)
        {
            string s = string.Empty;
            for (int j = 0; j < array[i].Length; j++)
            {
                s += array[i][j] + ",";
            }
            o += s;
            o += "\n";
        }

        o += "}\n";
        return o;
    }

    public static string print1DFloatArray(float[] array)
    {
        if (array == null)
            return "null";

        string o = "{";

        for (int i = 0; i < array.Length; ++i)
        {
            o += array[i];
            if (i < array.Length - 1)
                o += ",";
        }

        o += "}\n";
        return o;
    }
}
