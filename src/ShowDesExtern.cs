/*
 * Extension methods that resolve display text for items, level messages, charge configs and
 * addition items. Each applies the same rule to one field: a value starting with "ML" is a key
 * looked up in SimpleLanguageManager.Instance, and any other value is returned as written.
 */
using UnityEngine;

public static class ShowDesExtern
{
    public static string GetItemName(this Item itm)
    {
        if (itm.name.StartsWith("ML"))
        {
            // A key missing from the language table yields an empty string, not the key; found
            // text has literal "\n" sequences turned into real newlines.
            return SimpleLanguageManager.Instance.GetContentByKey(itm.name);
        }
        else
        {
            return itm.name;
        }
    }

    public static string GetItemDes(this Item itm)
    {
        if (itm.description.StartsWith("ML"))
            return SimpleLanguageManager.Instance.GetContentByKey(itm.description);
        else
            return itm.description;
    }

    public static string GetLevelTargetDescription(this ModelLevelMessage pMsg)
    {
        if (pMsg.targetDescription.StartsWith("ML"))
        {
            return SimpleLanguageManager.Instance.GetContentByKey(pMsg.targetDescription);
        }
        // For example, "ML_target_1" is looked up, while "Reach 100m" comes back unchanged.
        return pMsg.targetDescription;
    }
    public static string GetModelLevelTargetDes(this ModelLevelMessage pMsg)
    {
        if (pMsg.description.StartsWith("ML"))
        {
			return SimpleLanguageManager.Instance.GetContentByKey(pMsg.description);
        }
        return pMsg.description;
    }

    public static string GetModellevelUnit(this ModelLevelMessage pMsg)
    {
        if (pMsg.Unit.StartsWith("ML"))
            return SimpleLanguageManager.Instance.GetContentByKey(pMsg.Unit);
        else
            return pMsg.Unit;
    }

    public static string GetChargeItemDes(this chargeConfig charge)
    {
        if (charge.desc.StartsWith("ML"))
            return SimpleLanguageManager.Instance.GetContentByKey(charge.desc);
        else
            return charge.desc;
    }

    public static string GetAdditionItemDes(this AdditionItem pItem)
    {
        if (pItem.desc.StartsWith("ML"))
            return SimpleLanguageManager.Instance.GetContentByKey(pItem.desc);
        else
            return pItem.desc;
    }
}
