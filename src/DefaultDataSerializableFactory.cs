using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// 只有一种记录类型（id 0）的工厂：GetInstance 创建 new T()，结构体的字段再设为 DataSerializable 的默认值
/// </summary>
public class DefaultDataSerializableFactory<T> : IDataSerializableFactory where T : IDataSerializable, new()
{
    private static DefaultDataSerializableFactory<T> factory = new DefaultDataSerializableFactory<T>();

    public static DefaultDataSerializableFactory<T> Instance { get { return factory; } }

    public virtual IDataSerializable GetInstance(int type)
    {
        return SetDefaultValues(new T());
    }

    public virtual int GetSerializableType(IDataSerializable data)
    {
        return 0;
    }

    public virtual IDataSerializable SetDefaultValues(IDataSerializable data)
    {
        if (data == null)
            return null;

        Type type = data.GetType();
        // As in ObstaclesBaseDataFactory, only structs take the attribute defaults; a class keeps
        // its field initializers.
        if (type.IsValueType)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                DataSerializable[] attributes = (DataSerializable[]) f.GetCustomAttributes(typeof(DataSerializable), true);
                if (attributes.Length == 0)
                    continue;
                DataSerializable a = attributes[0];
                if (f.FieldType == typeof(int))
                    f.SetValue(data, a.defaultValueInt);
                else if (f.FieldType == typeof(float))
                    f.SetValue(data, a.defaultValueFloat);
                else if (f.FieldType == typeof(string))
                    f.SetValue(data, a.defaultValueString);
                else if (f.FieldType == typeof(Vector2))
                    f.SetValue(data, new Vector2(a.defaultValueV1, a.defaultValueV2));
                else if (f.FieldType == typeof(Vector3))
                    f.SetValue(data, new Vector3(a.defaultValueV1, a.defaultValueV2, a.defaultValueV3));
            }
        }
        return data;
    }

    public virtual Dictionary<int, string> GetTypes()
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        dic[0] = typeof(T).Name;
        return dic;
    }
}
