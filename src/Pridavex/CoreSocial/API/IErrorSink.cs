/*
 * Receives an error either as message text or as an Exception.
 */
using System;


internal interface IErrorSink
{
	void ReportError(string message);

	void ReportError(Exception exception);
}
