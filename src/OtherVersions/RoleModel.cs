/*
 * Holds one role's data as public fields with no behavior; every field is a string except the
 * integer ID.
 */
using UnityEngine;

public class RoleModel
{

    public int ID;
    public string name;
    public string price;
    public string skill;
    public string description;
    public string attr1;
    /// <summary>
    /// 角色标识
    /// </summary>
    public string attr2;

    public string attr3;
    public string attr4;
    public string attr5;
}
