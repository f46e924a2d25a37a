/// <summary>
/// Writes the segment's item count, using the resolver's Format text when a resolver is present and
/// returns non-null, and the raw number otherwise.
/// </summary>
internal sealed class VariableSegment : IReportWriter
{
    public VariableSegment()
    {
    }

    public void WriteReport(IValueResolver resolver, MediaSegment segment, System.Text.StringBuilder builder)
    {
        string text = (resolver == null) ? null : resolver.Format(segment.ItemCount());
        if (text == null)
        {
            builder.Append(segment.ItemCount());
        }
        else
        {
            builder.Append(text);
        }
    }
}
