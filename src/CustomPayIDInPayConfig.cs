/// <summary>
/// Names custom pay config ids; 死亡复活 maps to config 74.
/// </summary>
public enum CustomPayIDInPayConfig
{
    死亡复活 = 74,
}
