/*
 * Base exception for service errors from which TypedException derives; its constructors only pass
 * their arguments on to Exception.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal class ServiceException : Exception
{
	public ServiceException()
	{
	}

	public ServiceException(string message) : base(message)
	{
	}

	public ServiceException(string message, Exception innerException) : base(message, innerException)
	{
	}

	protected ServiceException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}
