/*
 * A string-keyed dictionary guarded by a lock on the dictionary itself. It offers typed getters
 * that fall back to defaults, and a loader that copies a value bag in, turning qualifying nested
 * bags into child PropertyBags.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class PropertyBag : IMessageHandler, IEnumerable<KeyValuePair<string, object>>, IMessageSink, IValueSource, IEnumerable, IValueStore
{
	private Dictionary<string, object> values = new Dictionary<string, object>();

	public PropertyBag()
	{
	}

	public PropertyBag(IValueBag data)
	{
		if (data != null)
		{
			Load(data);
		}
	}

	public void Set(string name, string value)
	{
		SetValue(name, value);
	}

	public void Set(string name, int value)
	{
		SetValue(name, value);
	}

	/// <summary>
	/// The child is stored before it is returned, so values the caller adds later appear inside
	/// this bag.
	/// </summary>
	public IValueStore AddChild(string name)
	{
		PropertyBag result = new PropertyBag();
		SetValue(name, result);
		return result;
	}

	public void SetValue(string name, object value)
	{
		lock (values)
		{
			// Removing first turns Add into an overwrite, since Add alone throws on a duplicate
			// key; the lock is re-entrant, so Remove can take it again.
			Remove(name);
			values.Add(name, value);
		}
	}

	/// <summary>
	/// Reads take the same lock as writes, so they do not overlap a write from another thread.
	/// </summary>
	public bool Contains(string name)
	{
		lock (values)
		{
			return values.ContainsKey(name);
		}
	}

	public object GetValue(string name)
	{
		lock (values)
		{
			// A missing name throws KeyNotFoundException; the indexers return a default instead.
			return values[name];
		}
	}

	public void Remove(string name)
	{
		lock (values)
		{
			values.Remove(name);
		}
	}

	public void Clear()
	{
		lock (values)
		{
			values.Clear();
		}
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
			object value;
			bool found;
			lock (values)
			{
				found = values.TryGetValue(name, out value);
			}
			// Conversion runs outside the lock; Convert.ToString gives an empty string for a
			// stored null.
			if (found)
			{
				return Convert.ToString(value);
			}
			return defaultValue;
		}
	}

	public int this[string name, int defaultValue]
	{
		get
		{
			object value;
			bool found;
			lock (values)
			{
				found = values.TryGetValue(name, out value);
			}
			if (found)
			{
				// A stored string such as "42" converts to 42; non-numeric text throws
				// FormatException.
				return Convert.ToInt32(value);
			}
			return defaultValue;
		}
	}

	public void WriteTo(ICommandSession session)
	{
		lock (values)
		{
			((IParameterBinder)session).Bind((IDictionary)values);
		}
	}

	public void Load(IValueBag data)
	{
		// Loading happens only when the bag reports IsNull and is not read-only; each entry
		// passing the same test becomes a nested PropertyBag, and all others are stored as plain
		// objects.
		if (data != null && data.IsNull() && !data.IsReadOnly())
		{
			foreach (KeyValuePair<string, IValueBag> current in data.AsDictionary())
			{
				if (current.Value.IsNull())
				{
					if (!current.Value.IsReadOnly())
					{
						SetValue(current.Key, new PropertyBag(current.Value));
					}
					else
					{
						SetValue(current.Key, current.Value.AsObject());
					}
				}
				else
				{
					SetValue(current.Key, current.Value.AsObject());
				}
			}
		}
	}

	public override string ToString()
	{
		return string.Empty;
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
