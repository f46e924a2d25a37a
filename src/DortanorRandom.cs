using UnityEngine;

public class DortanorRandom
{
    // constants from Numerical Recipes, 2nd Ed. 284
    const ulong A = 16807;
    const ulong M = 2147483647;

    /// <summary>
    /// Seeds from the clock, so the sequence is not repeatable; the int constructor gives a
    /// repeatable sequence.
    /// </summary>
    public DortanorRandom()
    {
        Init((int)System.DateTime.Now.ToFileTime());
    }

    public DortanorRandom(int seed)
    {
        Init(seed);
    }

    ulong originalSeed;
    ulong seed;

    public void Init(int seed)
    {
        // A negative seed sign-extends to a large ulong; it is still stored so Reset can replay
        // the same sequence.
        originalSeed = (ulong)seed;
        if (originalSeed % M == 0)
            originalSeed = 1;
        Reset();
    }

    ulong NextRandom()
    {
        // Lehmer step x = 16807 * x mod (2^31 - 1); a seed of 0 or of M would yield 0
        // forever, so Init replaces such a seed with 1.
        seed = (A * seed) % M;
        return seed;
    }

    public void Reset()
    {
        seed = originalSeed;
    }

    /// <summary>
    /// Next the int.
    /// </summary>
    /// <value>The random seed.</value>
    public int randomSeed
    {
        get { return (int)NextRandom(); }
    }

    /// <summary>
    /// Next random value with seed.
    /// </summary>
    /// <value>The value.</value>
    public float value
    {
        // Divides by M, so the result lies in [0, 1] and can reach 1 only at the ends.
        get { return (float)(NextRandom() / 2147483647.0); }
    }

    public float Range(float min, float max)
    {
        return min + value * (max - min);
    }

    public int Range(int min, int max)
    {
        // Truncates toward zero, so max is normally excluded, e.g. Range(0, 10) gives 0 to 9.
        return min + (int)(value * (max - min));
    }
}
