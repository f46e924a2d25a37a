/*
 * Report writer that appends the resolver's text for the segment's start index. It appends the
 * index itself when there is no resolver or the resolver returns null.
 */
using System.Text;

internal sealed class ReferenceRenderer : IReportWriter
{

    public ReferenceRenderer()
        : base()
    {

    }

    public void WriteReport(IValueResolver resolver, MediaSegment segment, StringBuilder store)
    {
        string xmlTag = (resolver != null) ? resolver.Resolve(segment.StartIndex()) : null;

        if (xmlTag == null)
        {
            store.Append(segment.StartIndex());

            return;
        }

        store.Append(xmlTag);
    }
}
