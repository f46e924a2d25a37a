/*
 * Writes a report into a caller's StringBuilder, using an IValueResolver and a MediaSegment.
 */
using System.Text;


internal interface IReportWriter
{
	void WriteReport(IValueResolver resolver, MediaSegment segment, StringBuilder builder);
}
