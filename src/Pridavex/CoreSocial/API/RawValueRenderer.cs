/*
 * Report writer that appends the segment's duration in seconds, formatted with the invariant
 * culture; the resolver is not used.
 */
using System.Text;
using System.Globalization;

internal sealed class RawValueRenderer : IReportWriter
{

    public RawValueRenderer()
        : base()
    {

    }

    public void WriteReport(IValueResolver resolver, MediaSegment segment, StringBuilder store)
    {
        store.Append(segment.DurationSeconds().ToString(CultureInfo.InvariantCulture));
    }

}
