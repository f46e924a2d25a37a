/// <summary>
/// Renders a list of writers in order into one StringBuilder, passing each the same resolver and
/// segment so their outputs concatenate. FormatParser builds it when a format yields more than one
/// writer.
/// </summary>
internal sealed class SequenceFormatter : IReportWriter
{
    private readonly System.Collections.Generic.IList<IReportWriter> writers;

    public SequenceFormatter(System.Collections.Generic.IList<IReportWriter> writers)
    {
        if ((object)writers == null)
        {
            throw new System.ArgumentNullException(StringTable2.Get(-582789893));
        }
        this.writers = writers;
    }

    public void WriteReport(IValueResolver resolver, MediaSegment segment, System.Text.StringBuilder builder)
    {
        foreach (IReportWriter writer in (System.Collections.Generic.IEnumerable<IReportWriter>)this.writers)
        {
            writer.WriteReport(resolver, segment, builder);
        }
    }
}
