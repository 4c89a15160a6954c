/*
 * Picks a random integer in a range and tries up to three times to differ from the previous
 * result; after three misses the repeat is kept.
 */
using UnityEngine;

public class UnRepeatableRandom  {
    public int value = 0;

    public int newValueRange(int valFrom, int valTo)
    {
        int tryVal= 0;
        for (int i = 0; i < 3; i++)
        {
             tryVal = MathUtils.randomRange(valFrom, valTo);
            if(tryVal != value)
            {
                 value = tryVal;
                 return value;
            }
        }
         value = tryVal;
         return value;
    }
}
