/*
 * Exception that can carry a product element, a response message and a value bag along with its
 * message. Only the four-argument constructor sets them; the other constructors leave all three
 * null. The serialization constructor restores only what Exception itself stored, so the three
 * fields are null on a deserialized instance.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class OperationException : Exception
{
	private Element product;
	private ResponseMessage scope;
	private IValueBag source;
	public OperationException()
	{
	}

	public OperationException(string message) : base(message)
	{
	}

	public OperationException(string message, Element productElement, ResponseMessage response, IValueBag values) : base(message)
	{
		SetProduct(productElement);
		SetScope(response);
		SetSource(values);
	}

	public OperationException(string message, Exception innerException) : base(message, innerException)
	{
	}

	private OperationException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}

	public Element Product()
	{
		return product;
	}

	private void SetProduct(Element value)
	{
		product = value;
	}

	public ResponseMessage Scope()
	{
		return scope;
	}

	private void SetScope(ResponseMessage value)
	{
		scope = value;
	}

	public IValueBag Source()
	{
		return source;
	}

	private void SetSource(IValueBag value)
	{
		source = value;
	}
}
