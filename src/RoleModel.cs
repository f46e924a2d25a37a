/// <summary>
/// Plain data record for one playable character.
/// </summary>
public class RoleModel {
    /// <summary>
    /// 英雄的id
    /// </summary>
    public int ID;

    /// <summary>
    /// Links the character to a purchase configuration entry.
    /// </summary>
    public int payConfigId;

    /// <summary>
    /// 英雄名字
    /// </summary>
    public string name;
    /// <summary>
    /// 技能
    /// </summary>
    public string skill;
    /// <summary>
    /// 描述
    /// </summary>
    public string description;
    /// <summary>
    /// 属性1
    /// </summary>
    public string attr1;
    /// <summary>
    /// Further attributes, in the same form as attr1.
    /// </summary>
    public string attr2;
    public string attr3;
    public string attr4;
    public string attr5;
}
