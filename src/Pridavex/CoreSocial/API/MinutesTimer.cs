/*
 * Supplies the minutes component of a TimeSpan, so 1 hour 5 minutes yields 5.
 */
using System;

internal sealed class MinutesTimer : TimeComponentFormatter
{
    public MinutesTimer(bool leading, bool trailing) : base(leading, trailing)
    {
    }

    protected override int GetComponent(TimeSpan time)
    {
        return time.Minutes;
    }
}
