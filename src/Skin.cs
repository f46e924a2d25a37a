/*
 * Describes one skin record. For a default skin, Init gives the player the item whose ID is id
 * plus 900 (id 3 uses item 903) when none is owned yet.
 */
using System;
using UnityEngine;


[System.Serializable]
//实体类
public class Skin
{
    public int id = 0;
    public int skinIndexForRole = 0;

    public int unlockPayItemId = 0;
    public string gradeSpriteName = "grade_A";
    public string smallLogo;
    public int skillId = 0;
    public int isDefault = 0;
    public int additionId;

    public void Init()
    {
        if (isDefault > 0)
        {
            Debug.LogError("is Default : " + id);
            if (!(ItemManager.instance.GetItem((ItemID)(id + 900)).Count > 0))
            {
                ItemManager.instance.AddItem((ItemID)(id + 900), 1);
            }
        }


    }

}
