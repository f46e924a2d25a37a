using UnityEngine;

/// <summary>
/// DortanorEvent 发送的事件数据，从 DortanorEvent.GetEventData() 的池中取得（formPool 为 true）
/// </summary>
public class DortanorEventData
{
    /// <summary> 是否从池中取得 </summary>
    public bool formPool = false;

    public bool bool_1;
    public bool bool_2;

    public int int_1;
    public int int_2;

    public float float_1;
    public float float_2;

    public string string_1;
    public string string_2;

    public Vector3 vector3_1;
    public Vector3 vector3_2;

    public Quaternion quaternion_1;
    public Quaternion quaternion_2;

    public object object_1;
    public object object_2;
}
