/*
 * Keyed access to a record tree. GetIndexedChild and AddValue each have six overloads, for int,
 * string, double, byte[], DateTime and bool, which line up with ValueKind's six scalar kinds.
 * AddChild, AddArray and AddDictionary take only a key.
 */
using System;
using System.Reflection;
[DefaultMember("Item")]
internal interface IRecordIndexer
{
	IRecordValue GetIndexedChild(string key, int value);

	IRecordValue GetIndexedChild(string key, string value);

	IRecordValue GetIndexedChild(string key, double value);

	IRecordValue GetIndexedChild(string key, byte[] value);

	IRecordValue GetIndexedChild(string key, DateTime value);

	IRecordValue GetIndexedChild(string key, bool value);

	IRecordValue AddValue(string key, int value);

	IRecordValue AddValue(string key, string value);

	IRecordValue AddValue(string key, double value);

	IRecordValue AddValue(string key, byte[] value);

	IRecordValue AddValue(string key, DateTime value);

	IRecordValue AddValue(string key, bool value);

	IRecordValue AddChild(string key);

	IRecordValue AddArray(string key);

	IRecordValue AddDictionary(string key);
}
