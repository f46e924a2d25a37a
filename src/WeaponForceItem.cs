/*
 * Shows an attack bonus as text and lights the first level icons, hiding the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponForceItem : MonoBehaviour
{

    public GameObject[] WeaponForceIcon;
    public Text weaponForceText;


    public void setWeaponForce(int force, int level)
    {
        weaponForceText.text = "攻击力 +" + force;

        for (int l = WeaponForceIcon.Length, i = 0; i<l;i++)
        {
            // Level 2 with four icons lights indices 0 and 1 only.
            WeaponForceIcon[i].SetActive(level>i);
        }
    }
}
