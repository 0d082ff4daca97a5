// Small working replacement of the NGUI helper that the equipment scripts call.
using UnityEngine;

public static class NGUITools
{
    /// <summary>
    /// A random int from min to max, both included.
    /// </summary>
    public static int RandomRange(int min, int max)
    {
        return Random.Range(min, max + 1);
    }
}
