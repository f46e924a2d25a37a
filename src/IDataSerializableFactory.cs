using System.Collections.Generic;

/// <summary>
/// 创建 IDataSerializable 记录的工厂。记录的类型 id 和数据一起保存，读的时候用 GetInstance(类型 id) 创建
/// </summary>
public interface IDataSerializableFactory
{
    IDataSerializable GetInstance(int type);

    int GetSerializableType(IDataSerializable data);

    IDataSerializable SetDefaultValues(IDataSerializable data);

    /// <summary>
    /// 类型 id 与名字
    /// </summary>
    Dictionary<int, string> GetTypes();
}
