using System;

internal sealed class CentisecondsTimer : TimeComponentFormatter
{
    public CentisecondsTimer(bool leading, bool trailing) : base(leading, trailing)
    {
    }

    /// <summary>
    /// Rounds milliseconds to the nearest hundredth, capped at 99, e.g. 994 ms gives 99 and 5 ms gives 1.
    /// </summary>
    protected override int GetComponent(TimeSpan time)
    {
        return Math.Min((time.Milliseconds + 5) / 10, 99);
    }
}
