/*
 * Holds a name, a value and an IValueBag payload inside a scoped ContextHolder; all three are set
 * once in the constructor and only read afterwards.
 */
using System;

internal sealed class LabeledValue : ContextHolder
{
	private string name;
	private object value;
	private IValueBag payload;

	public LabeledValue(string strName, Scope scope, object obj, IValueBag payload)
		: base(scope)
	{
		// Both null and empty names throw ArgumentNullException, while the value and payload may
		// be null.
		if (string.IsNullOrEmpty(strName))
		{
			throw new ArgumentNullException(StringTable2.Get(-582803437));
		}

		this.SetName(strName);
		this.SetValue(obj);
		this.SetPayload(payload);
	}

	public string Name()
	{
		return this.name;
	}

	private void SetName(string strName)
	{
		this.name = strName;
	}

	public object Value()
	{
		return this.value;
	}

	private void SetValue(object obj)
	{
		this.value = obj;
	}

	public IValueBag Payload()
	{
		return this.payload;
	}

	private void SetPayload(IValueBag payload)
	{
		this.payload = payload;
	}
}
