/*
 * Value node that extends IRecordIndexer. It reports its key, kind and count and reads itself as
 * int, string, double, byte[], DateTime or bool. Items are reached by index, and Append has
 * overloads for the same six types plus arrays and dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
[DefaultMember("Item")]
internal interface IRecordValue : IRecordIndexer
{
	string GetKey();

	bool HasValue();

	bool IsEmpty();

	int AsInt();

	string AsString();

	double AsDouble();

	byte[] AsBinary();

	DateTime AsDateTime();

	bool AsBoolean();

	ValueKind GetKind();

	int GetCount();

	IRecordValue Append(int value);

	IEnumerable<IRecordValue> GetItems();

	IRecordValue GetAt(int index);

	IRecordValue Append(string value);

	IRecordValue Append(double value);

	IRecordValue Append(byte[] value);

	IRecordValue Append(DateTime value);

	IRecordValue Append(bool value);

	IRecordValue AppendArray();

	IRecordValue AppendDictionary();

	IRecordValue RemoveAt(int index);
}
