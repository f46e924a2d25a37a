using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Five-value enum; its default, being zero, is NONE.
/// </summary>
public enum SkillShowType
{
    NONE,
    RIDER,
    PET,
    WEAPON,
    ROLE
}
