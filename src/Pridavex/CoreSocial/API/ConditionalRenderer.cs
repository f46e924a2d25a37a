/*
 * Report writer that accepts only the two floating-point format codes. It delegates writing to
 * whichever writer the resolver returns for its code. A null resolver, or a code that resolves to
 * null, writes nothing.
 */
using System;
using System.Text;

internal sealed class ConditionalRenderer : IReportWriter
{

    private readonly DateFormatCode formatCode;

    internal ConditionalRenderer(DateFormatCode realFormat)
        : base()
    {

        switch (realFormat)
        {
            case DateFormatCode.EnglishFloatingPointFormat:
            case DateFormatCode.DefaultFloatingPointFormat:
            {
                this.formatCode = realFormat;
                break;
            }
            // Any other code is rejected at construction, so the stored code is always one of the
            // two accepted ones.
            default:
            {
                throw new ArgumentOutOfRangeException(StringTable2.art(-582789948));
            }
        }
    }

    public void WriteReport(IValueResolver resolver, MediaSegment segment, StringBuilder store)
    {
        IReportWriter format = (resolver != null) ? resolver.Resolve(this.formatCode) : null;

        if (format != null)
        {
            format.WriteReport(resolver, segment, store);
        }
    }

}
