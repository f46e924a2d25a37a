/*
 * ServiceException that can also carry a Type and a detail string, which only the three-argument
 * constructor sets. After deserialization both are null, because only base data is restored.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class TypedException : ServiceException
{
	private Type targetType;
	private string detail;
	public TypedException()
	{
	}

	public TypedException(string message) : base(message)
	{
	}

	public TypedException(string message, Type type, string detailText) : base(message)
	{
		SetTargetType(type);
		SetDetail(detailText);
	}

	public TypedException(string message, Exception innerException) : base(message, innerException)
	{
	}

	private TypedException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}

	public Type TargetType()
	{
		return targetType;
	}

	private void SetTargetType(Type value)
	{
		targetType = value;
	}

	public string Detail()
	{
		return detail;
	}

	private void SetDetail(string value)
	{
		detail = value;
	}
}
