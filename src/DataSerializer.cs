using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 数据读写。一个 DataSerializer 要么读、要么写：IDataSerializable.Serialize 对每个字段调用
/// Serialize(键, ref 字段)，读时把键对应的值赋给字段（没有这个键时字段不变），写时把字段值记在键下。
/// 记录（IDataSerializable）和记录数组用工厂创建，每个记录与它的类型 id 一起保存。
/// 二进制格式（小端）：文件头 "DSR" + 版本字节，然后一个对象；
/// 对象 = 条目数(int) + 每条 [键(string) 值]；值 = 类型字节 + 内容（见 Tag）
/// </summary>
public class DataSerializer
{
    private const string MAGIC = "DSR";
    private const byte VERSION = 1;

    private enum Tag : byte
    {
        Null = 0, Int = 1, Float = 2, Bool = 3, String = 4,
        Vector2 = 5, Vector3 = 6, Quaternion = 7, Color = 8,
        Record = 9, Array = 10,
    }

    /// <summary> 一个记录：类型 id 和它的字段 </summary>
    private class Record
    {
        public int type;
        public Dictionary<string, object> fields;
    }

    private readonly Dictionary<string, object> fields;
    private readonly bool reading;

    /// <summary> 写：之后用 ToBytes() 取得数据 </summary>
    public DataSerializer() : this(new Dictionary<string, object>(), false)
    {
    }

    /// <summary> 读 ToBytes()/Save 写出的数据 </summary>
    public DataSerializer(byte[] bytes) : this(ReadRoot(bytes), true)
    {
    }

    private DataSerializer(Dictionary<string, object> fields, bool reading)
    {
        this.fields = fields;
        this.reading = reading;
    }

    public bool IsReading { get { return reading; } }

    public bool HasKey(string key) { return fields.ContainsKey(key); }

    // ========== 便捷方法 ==========

    public static byte[] Save(IDataSerializable data)
    {
        DataSerializer ds = new DataSerializer();
        data.Serialize(ds);
        return ds.ToBytes();
    }

    /// <summary> 把数据读进已有的记录 </summary>
    public static void Load(byte[] bytes, IDataSerializable target)
    {
        target.Serialize(new DataSerializer(bytes));
    }

    /// <summary> 用工厂创建记录再读入数据（根记录的类型 id 为 0） </summary>
    public static T Load<T>(byte[] bytes, IDataSerializableFactory factory) where T : IDataSerializable
    {
        IDataSerializable data = factory.GetInstance(0);
        if (data == null) return default(T);
        Load(bytes, data);
        return (T)data;
    }

    // ========== 字段 ==========

    private bool TryRead(string key, out object value)
    {
        return fields.TryGetValue(key, out value) && value != null;
    }

    public void Serialize(string key, ref int value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (TryRead(key, out o)) value = Convert.ToInt32(o, CultureInfo.InvariantCulture);
    }

    public void Serialize(string key, ref float value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (TryRead(key, out o)) value = Convert.ToSingle(o, CultureInfo.InvariantCulture);
    }

    public void Serialize(string key, ref bool value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (TryRead(key, out o)) value = Convert.ToBoolean(o, CultureInfo.InvariantCulture);
    }

    public void Serialize(string key, ref string value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (fields.TryGetValue(key, out o)) value = o == null ? null : Convert.ToString(o, CultureInfo.InvariantCulture);
    }

    public void Serialize(string key, ref Vector2 value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (TryRead(key, out o) && o is Vector2) value = (Vector2)o;
    }

    public void Serialize(string key, ref Vector3 value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (TryRead(key, out o) && o is Vector3) value = (Vector3)o;
    }

    public void Serialize(string key, ref Quaternion value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (TryRead(key, out o) && o is Quaternion) value = (Quaternion)o;
    }

    public void Serialize(string key, ref Color value)
    {
        object o;
        if (!reading) fields[key] = value;
        else if (TryRead(key, out o) && o is Color) value = (Color)o;
    }

    /// <summary> 枚举按 int 保存 </summary>
    public void Serialize<T>(string key, ref T value) where T : struct, Enum
    {
        object o;
        if (!reading) fields[key] = Convert.ToInt32(value, CultureInfo.InvariantCulture);
        else if (TryRead(key, out o)) value = (T)Enum.ToObject(typeof(T), Convert.ToInt32(o, CultureInfo.InvariantCulture));
    }

    public void Serialize(string key, ref int[] value) { SerializeArray(key, ref value); }

    public void Serialize(string key, ref float[] value) { SerializeArray(key, ref value); }

    public void Serialize(string key, ref bool[] value) { SerializeArray(key, ref value); }

    public void Serialize(string key, ref string[] value) { SerializeArray(key, ref value); }

    public void Serialize(string key, ref Vector2[] value) { SerializeArray(key, ref value); }

    public void Serialize(string key, ref Vector3[] value) { SerializeArray(key, ref value); }

    public void Serialize(string key, ref Quaternion[] value) { SerializeArray(key, ref value); }

    private void SerializeArray<T>(string key, ref T[] value)
    {
        if (!reading)
        {
            if (value == null) { fields[key] = null; return; }
            object[] list = new object[value.Length];
            for (int i = 0; i < value.Length; i++) list[i] = value[i];
            fields[key] = list;
            return;
        }
        object o;
        if (!fields.TryGetValue(key, out o)) return;
        object[] src = o as object[];
        if (src == null) { value = null; return; }
        T[] arr = new T[src.Length];
        for (int i = 0; i < src.Length; i++)
        {
            if (src[i] == null) continue;
            if (src[i] is T) arr[i] = (T)src[i];
            else arr[i] = (T)Convert.ChangeType(src[i], typeof(T), CultureInfo.InvariantCulture);
        }
        value = arr;
    }

    // ========== 记录 ==========

    public void Serialize<T>(string key, ref T value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        if (!reading)
        {
            fields[key] = WriteRecord(value, factory);
            return;
        }
        object o;
        if (!fields.TryGetValue(key, out o)) return;
        value = ReadRecord<T>(o as Record, factory);
    }

    public void Serialize<T>(string key, ref T[] value, IDataSerializableFactory factory) where T : IDataSerializable
    {
        if (!reading)
        {
            if (value == null) { fields[key] = null; return; }
            object[] list = new object[value.Length];
            for (int i = 0; i < value.Length; i++) list[i] = WriteRecord(value[i], factory);
            fields[key] = list;
            return;
        }
        object o;
        if (!fields.TryGetValue(key, out o)) return;
        object[] src = o as object[];
        if (src == null) { value = null; return; }
        T[] arr = new T[src.Length];
        for (int i = 0; i < src.Length; i++)
        {
            arr[i] = ReadRecord<T>(src[i] as Record, factory);
        }
        value = arr;
    }

    private static Record WriteRecord(IDataSerializable data, IDataSerializableFactory factory)
    {
        if (data == null) return null;
        Record r = new Record();
        r.type = factory.GetSerializableType(data);
        r.fields = new Dictionary<string, object>();
        data.Serialize(new DataSerializer(r.fields, false));
        return r;
    }

    private static T ReadRecord<T>(Record r, IDataSerializableFactory factory) where T : IDataSerializable
    {
        if (r == null) return default(T);
        IDataSerializable data = factory.GetInstance(r.type);
        if (data == null) return default(T);
        // A struct record is boxed here, so the fields read land in the box that is unboxed below.
        data.Serialize(new DataSerializer(r.fields, true));
        return (T)data;
    }

    // ========== 二进制 ==========

    public byte[] ToBytes()
    {
        using (MemoryStream ms = new MemoryStream())
        {
            using (BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8))
            {
                w.Write(Encoding.ASCII.GetBytes(MAGIC));
                w.Write(VERSION);
                WriteFields(w, fields);
            }
            return ms.ToArray();
        }
    }

    private static Dictionary<string, object> ReadRoot(byte[] bytes)
    {
        using (BinaryReader r = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8))
        {
            string magic = Encoding.ASCII.GetString(r.ReadBytes(MAGIC.Length));
            if (magic != MAGIC)
                throw new InvalidDataException("not a DataSerializer file");
            byte version = r.ReadByte();
            if (version != VERSION)
                throw new InvalidDataException("DataSerializer version " + version + " is not supported");
            return ReadFields(r);
        }
    }

    private static void WriteFields(BinaryWriter w, Dictionary<string, object> dic)
    {
        w.Write(dic.Count);
        foreach (KeyValuePair<string, object> kv in dic)
        {
            w.Write(kv.Key);
            WriteValue(w, kv.Value);
        }
    }

    private static Dictionary<string, object> ReadFields(BinaryReader r)
    {
        int count = r.ReadInt32();
        Dictionary<string, object> dic = new Dictionary<string, object>(count);
        for (int i = 0; i < count; i++)
        {
            string key = r.ReadString();
            dic[key] = ReadValue(r);
        }
        return dic;
    }

    private static void WriteValue(BinaryWriter w, object v)
    {
        if (v == null) { w.Write((byte)Tag.Null); }
        else if (v is int) { w.Write((byte)Tag.Int); w.Write((int)v); }
        else if (v is float) { w.Write((byte)Tag.Float); w.Write((float)v); }
        else if (v is bool) { w.Write((byte)Tag.Bool); w.Write((bool)v); }
        else if (v is string) { w.Write((byte)Tag.String); w.Write((string)v); }
        else if (v is Vector2) { Vector2 a = (Vector2)v; w.Write((byte)Tag.Vector2); w.Write(a.x); w.Write(a.y); }
        else if (v is Vector3) { Vector3 a = (Vector3)v; w.Write((byte)Tag.Vector3); w.Write(a.x); w.Write(a.y); w.Write(a.z); }
        else if (v is Quaternion) { Quaternion a = (Quaternion)v; w.Write((byte)Tag.Quaternion); w.Write(a.x); w.Write(a.y); w.Write(a.z); w.Write(a.w); }
        else if (v is Color) { Color a = (Color)v; w.Write((byte)Tag.Color); w.Write(a.r); w.Write(a.g); w.Write(a.b); w.Write(a.a); }
        else if (v is Record)
        {
            Record rec = (Record)v;
            w.Write((byte)Tag.Record);
            w.Write(rec.type);
            WriteFields(w, rec.fields);
        }
        else if (v is object[])
        {
            object[] list = (object[])v;
            w.Write((byte)Tag.Array);
            w.Write(list.Length);
            for (int i = 0; i < list.Length; i++) WriteValue(w, list[i]);
        }
        else throw new InvalidDataException("DataSerializer cannot write " + v.GetType().Name);
    }

    private static object ReadValue(BinaryReader r)
    {
        Tag tag = (Tag)r.ReadByte();
        switch (tag)
        {
        case Tag.Null: return null;
        case Tag.Int: return r.ReadInt32();
        case Tag.Float: return r.ReadSingle();
        case Tag.Bool: return r.ReadBoolean();
        case Tag.String: return r.ReadString();
        case Tag.Vector2: return new Vector2(r.ReadSingle(), r.ReadSingle());
        case Tag.Vector3: return new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        case Tag.Quaternion: return new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        case Tag.Color: return new Color(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        case Tag.Record:
            Record rec = new Record();
            rec.type = r.ReadInt32();
            rec.fields = ReadFields(r);
            return rec;
        case Tag.Array:
            int count = r.ReadInt32();
            object[] list = new object[count];
            for (int i = 0; i < count; i++) list[i] = ReadValue(r);
            return list;
        }
        throw new InvalidDataException("DataSerializer: unknown value tag " + (int)tag);
    }
}
