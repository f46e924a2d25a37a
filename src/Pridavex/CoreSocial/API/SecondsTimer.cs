/*
 * Supplies the seconds component of a TimeSpan, so 2 minutes 7 seconds yields 7.
 */
using System;

internal sealed class SecondsTimer : TimeComponentFormatter
{
    public SecondsTimer(bool leading, bool trailing) : base(leading, trailing)
    {
    }

    protected override int GetComponent(TimeSpan time)
    {
        return time.Seconds;
    }
}
