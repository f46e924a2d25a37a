using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class StringTable
{
    private readonly Dictionary<string, string> _values;
    private string _key;

    internal StringTable(string key, string text)
    {
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException(StringTable2.Get(-582808678));
        }

        SetKey(key);
        _values = ConfigNode.Parse(text).ToDictionary();
    }

    internal StringTable(string key, Stream stream)
    {
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException(StringTable2.Get(-582808678));
        }
        if (stream == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582808725));
        }

        SetKey(key);

        StreamReader reader = new StreamReader(stream, Encoding.UTF8);
        try
        {
            _values = ConfigNode.Parse((TextReader)reader).ToDictionary();
        }
        finally
        {
            ((IDisposable)reader).Dispose();
        }
    }

    internal StringTable(IValueBag node, string prefix)
    {
        string key;
        _values = this.ParseValues(node, prefix, out key);
        this.SetKey(key);
    }

    public string Key()
    {
        return _key;
    }

    private void SetKey(string key)
    {
        _key = key;
    }

    public string GetValue(string key)
    {
        string value;
        if (_values.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    public bool TryGetValue(string key, out string value)
    {
        return _values.TryGetValue(key, out value);
    }

    public bool MatchesKey(string key)
    {
        if (ReferenceEquals(this.Key(), key))
        {
            return true;
        }
        return this.Key() != null && key != null && string.CompareOrdinal(this.Key(), key) == 0;
    }

    internal static string MakeKey(string fieldKey, string key)
    {
        if (string.IsNullOrEmpty(fieldKey))
        {
            throw new ArgumentNullException(StringTable2.Get(-582808705));
        }
        if (string.IsNullOrEmpty(key))
        {
            throw new ArgumentNullException(StringTable2.Get(-582798939));
        }
        return StringTable2.Get(-582805838) + fieldKey + StringTable2.Get(-582804693) + key;
    }

    internal static string MakeNameKey(string fieldKey)
    {
        return MakeKey(fieldKey, StringTable2.Get(-582808700));
    }

    internal static string MakeValueKey(string fieldKey)
    {
        return MakeKey(fieldKey, StringTable2.Get(-582804298));
    }

    private Dictionary<string, string> ParseValues(IValueBag node, string fieldKey, out string key)
    {
        key = node.Child(StringTable2.Get(-582808759), string.Empty).Text();
        IValueBag valueNode = node.Child(StringTable2.Get(-582796314), (IValueBag)null);
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        if (valueNode != null && valueNode.IsNull())
        {
            foreach (KeyValuePair<string, IValueBag> keyValuePair in valueNode.Entries())
            {
                dictionary.Add(MakeKey(fieldKey, keyValuePair.Key), keyValuePair.Value.Text());
            }
        }
        return dictionary;
    }

    internal bool Merge(StringTable other, bool overwrite)
    {
        if (other == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582804617));
        }
        if (!MatchesKey(other.Key()) || other._values.Count == 0)
        {
            return false;
        }
        foreach (KeyValuePair<string, string> keyValuePair in other._values)
        {
            SetEntry(keyValuePair.Key, keyValuePair.Value, overwrite);
        }
        return true;
    }

    private void SetEntry(string key, string value, bool overwrite)
    {
        if (_values.ContainsKey(key))
        {
            if (overwrite)
            {
                _values[key] = value;
            }
        }
        else
        {
            _values.Add(key, value);
        }
    }

    internal void AddEntry(string fieldKey, string value, string name, bool overwrite)
    {
        if (string.IsNullOrEmpty(fieldKey))
        {
            throw new ArgumentNullException(StringTable2.Get(-582808705));
        }
        SetEntry(MakeValueKey(fieldKey), value, overwrite);
        SetEntry(MakeNameKey(fieldKey), name, overwrite);
    }
}
