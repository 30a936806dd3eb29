/*
 * Chance helpers: integer Random.Range excludes its max, so get30Percent is true for 0 to 2 out of
 * 0 to 9.
 */
using System;
using UnityEngine;

public class RandomDrop
{
    public static bool get50Percent()
    {
        
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            return true;
        }

        return false;
    }

    public static bool get30Percent()
    {
        if (UnityEngine.Random.Range(0, 10) < 3)
            return true;

        return false;
    }
}
