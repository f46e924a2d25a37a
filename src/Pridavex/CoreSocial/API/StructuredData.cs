/*
 * Exposes a PropertyBag through a NamedObject's IValueStore members and can serialize it to text.
 * Every member forwards to the bag, which ReadData creates on its first call. Capacity is only
 * stored and returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class StructuredData : NamedObject, IEnumerable<KeyValuePair<string, object>>, IEnumerable, IValueStore
{
	private PropertyBag values;

	private int capacity;

	public StructuredData()
		: base((string)null, (IValueBag)null)
	{
	}

	public StructuredData(int capacity)
		: base((string)null, (IValueBag)null)
	{
		SetCapacity(capacity);
	}

	internal StructuredData(IValueBag data, int capacity)
		: base((string)null, data)
	{
		SetCapacity(capacity);
	}

	public int Capacity()
	{
		return capacity;
	}

	private void SetCapacity(int value)
	{
		capacity = value;
	}

	internal string Serialize()
	{
		// The writer is disposed in the finally block even if WriteData throws, and the text is
		// taken before that happens.
		DateTimeTicks writer = new DateTimeTicks(true);
		try
		{
			WriteData((ICommandSession)writer);
			return writer.ToString();
		}
		finally
		{
			((IDisposable)writer).Dispose();
		}
	}

	internal override void ReadData(IValueBag data)
	{
		// Later ReadData calls load into the same bag, so keys from earlier data stay unless they
		// are overwritten.
		if (values == null)
		{
			values = new PropertyBag();
		}
		values.Load(data);
	}

	internal override void WriteData(ICommandSession value)
	{
		// The whole bag is bound as one dictionary under its lock.
		values.WriteTo(value);
	}

	public void Set(string name, string value)
	{
		values.Set(name, value);
	}

	public void Set(string name, int value)
	{
		values.Set(name, value);
	}

	public void SetValue(string name, object value)
	{
		values.SetValue(name, value);
	}

	public IValueStore AddChild(string name)
	{
		return values.AddChild(name);
	}

	public bool Contains(string name)
	{
		return values.Contains(name);
	}

	public object GetValue(string name)
	{
		return values.GetValue(name);
	}

	public void Remove(string name)
	{
		values.Remove(name);
	}

	public void Clear()
	{
		values.Clear();
	}

	public int Count
	{
		get
		{
			return values.Count;
		}
	}

	public string this[string name, string defaultValue]
	{
		get
		{
			// Missing names return defaultValue.
			return values[name, defaultValue];
		}
	}

	public int this[string name, int defaultValue]
	{
		get
		{
			return values[name, defaultValue];
		}
	}

	public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
	{
		return values.GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return values.GetEnumerator();
	}
}
