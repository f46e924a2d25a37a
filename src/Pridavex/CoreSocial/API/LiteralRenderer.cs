/*
 * Report writer that appends a fixed text and ignores the resolver and the segment.
 */
using System.Text;

internal sealed class LiteralRenderer : IReportWriter
{

    private readonly string text;

    public LiteralRenderer(string content)
        : base()
    {

        // A null content is stored as empty, so the field is never null.
        if (content == null)
        {
            content = string.Empty;
        }

        this.text = content;
    }

    public void WriteReport(IValueResolver resolver, MediaSegment segment, StringBuilder store)
    {
        store.Append(this.text);
    }
}
