using System;

internal sealed class CentisecondsTimer : TimeComponentFormatter
{
    public CentisecondsTimer(bool leading, bool trailing) : base(leading, trailing)
    {
    }

    /// <summary>
    /// Rounds milliseconds to the nearest hundredth, e.g. 994 ms gives 99 and 5 ms gives 1.
    /// </summary>
    protected override int GetComponent(TimeSpan time)
    {
        return (time.Milliseconds + 5) / 10;
    }
}
