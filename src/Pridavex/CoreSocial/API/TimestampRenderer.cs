/*
 * Report writer that appends the segment's start seconds, formatted with a table-supplied format
 * string and the invariant culture; the resolver is ignored.
 */
using System.Text;
using System.Globalization;

internal sealed class TimestampRenderer : IReportWriter
{

    public TimestampRenderer()
        : base()
    {

    }

    public void WriteReport(IValueResolver resolver, MediaSegment segment, StringBuilder store)
    {
        store.Append(segment.StartSeconds().ToString(StringTable2.art(-582789930), CultureInfo.InvariantCulture));
    }
}
