/// <summary>
/// 可以用 DataSerializer 读写的数据。Serialize 里对每个字段调用 dataSerializer.Serialize(键, ref 字段)，
/// 读和写用同一个方法
/// </summary>
public interface IDataSerializable
{
    void Serialize(DataSerializer dataSerializer);
}
