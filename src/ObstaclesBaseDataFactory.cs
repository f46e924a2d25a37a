/*
 * Builds obstacle base data records from an integer type code, and reads the code back from a
 * record's classType field. GetInstance maps the code to a concrete class and passes the result
 * through SetDefaultValues. That method uses reflection over DataSerializable attributes to fill
 * public fields of value types with the defaults the attributes carry. GetTypes supplies
 * code-to-label pairs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Data;


public class ObstaclesBaseDataFactory : IDataSerializableFactory
{
    //工厂实例
    private static ObstaclesBaseDataFactory factory = new ObstaclesBaseDataFactory();

    public static ObstaclesBaseDataFactory Instance { get { return factory; } }

    public IDataSerializable GetInstance(int type)
    {
        IDataSerializable data = null;
        // The cast accepts any int, even one with no enum member. Such codes, and 默认, fall through
        // the switch and leave data null, so GetInstance then returns null.
        ObstaclesBaseDataType curtype = (ObstaclesBaseDataType) type;
        switch (curtype)
        {
            case ObstaclesBaseDataType.章鱼Boss:
                data = new FishBossData();
                break;
        }
        data = SetDefaultValues(data);

        return data;
    }

    public int GetSerializableType(IDataSerializable data)
    {
        // The argument must be an ObstaclesBaseData or derive from it; otherwise the cast throws
        // InvalidCastException.
        return ((ObstaclesBaseData) data).classType;
    }

    public IDataSerializable SetDefaultValues(IDataSerializable data)
    {
        if (data == null)
            return null;

        Type type = data.GetType();

        // A class instance skips this block and comes back unchanged. For a boxed struct, SetValue
        // writes into the box that data refers to, so the returned data carries the defaults.
        if (type.IsValueType) //判断是结构体
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                DataSerializable[] attributes = (DataSerializable[]) f.GetCustomAttributes(typeof(DataSerializable), true);
                if (attributes.Length > 0)
                {
                    // Only int, float, string, Vector2, Vector3 and Color32 fields are set; fields
                    // of any other type keep their values.
                    if (f.FieldType == typeof(int))
                    {
                        f.SetValue(data, attributes[0].defaultValueInt);
                    }
                    else if (f.FieldType == typeof(float))
                    {
                        f.SetValue(data, attributes[0].defaultValueFloat);
                    }
                    else if (f.FieldType == typeof(string))
                    {
                        f.SetValue(data, attributes[0].defaultValueString);
                    }
                    else if (f.FieldType == typeof(Vector2))
                    {
                        f.SetValue(data, new Vector2(attributes[0].defaultValueV1, attributes[0].defaultValueV2));
                    }
                    else if (f.FieldType == typeof(Vector3))
                    {
                        f.SetValue(data, new Vector3(attributes[0].defaultValueV1, attributes[0].defaultValueV2, attributes[0].defaultValueV3));
                    }
                    else if (f.FieldType == typeof(Color32))
                    {
                        // Color32 fields ignore the attribute and always become white, that is
                        // (255, 255, 255, 255).
                        f.SetValue(data, (Color32) Color.white);
                    }
                }
            }
        }

        return data;
    }

    public Dictionary<int, string> GetTypes()
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        dic[(int) ObstaclesBaseDataType.默认] = "默认";
        dic[(int) ObstaclesBaseDataType.章鱼Boss] = "章鱼Boss";
        return dic;
    }
}
