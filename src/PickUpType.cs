/// <summary>
/// 拾取物类型，值与 G_DataType 里记录它的那一项相同
/// </summary>
public enum PickUpType
{
    /// <summary> 碎片 </summary>
    Debris = G_DataType.TempDebris
}
