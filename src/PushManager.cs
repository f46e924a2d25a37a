using System.Collections.Generic;
using System.Reflection;
using LitJson;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The upsell pushes: the push messages of Resources/PushMessageConfig (a JSON list of
/// PushMessage), looked up by level, and random pushes of a kind.
/// </summary>
public static class PushManager
{
    public class PushClosedEvent : UnityEvent<int, bool>
    {
    }

    private const string PUSH_CONFIG = "PushMessageConfig";

    /// <summary>
    /// Raised with (itemId, bought) when a full-screen package push closes.
    /// </summary>
    public static readonly PushClosedEvent PackagePushClosedEvent = new PushClosedEvent();

    private static List<PushMessage> s_messages;

    public static void Initialize()
    {
        s_messages = new List<PushMessage>();
        TextAsset asset = Resources.Load<TextAsset>(PUSH_CONFIG);
        if (asset == null)
        {
            return;
        }
        JsonData list = JsonMapper.ToObject(asset.text);
        for (int i = 0; i < list.Count; i++)
        {
            PushMessage msg = new PushMessage();
            foreach (FieldInfo field in typeof(PushMessage).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!list[i].ContainsKey(field.Name)) continue;
                string text = list[i][field.Name].ToString();
                if (field.FieldType == typeof(int)) field.SetValue(msg, int.Parse(text));
                else if (field.FieldType == typeof(float)) field.SetValue(msg, float.Parse(text, System.Globalization.CultureInfo.InvariantCulture));
                else if (field.FieldType == typeof(string)) field.SetValue(msg, text);
            }
            s_messages.Add(msg);
        }
    }

    private static List<PushMessage> Messages
    {
        get
        {
            if (s_messages == null) Initialize();
            return s_messages;
        }
    }

    /// <summary>
    /// The push of a level: its configured message when there is one (unless only a random push is
    /// wanted), else a random push of every kind. A lost level pushes only random kinds.
    /// </summary>
    public static PushMessage getPushItem(int levelId, bool isWin = true, bool randomOnly = false)
    {
        if (!randomOnly && isWin)
        {
            foreach (PushMessage msg in Messages)
            {
                if (msg.levelId == levelId) return msg;
            }
        }
        PushMessage random = new PushMessage();
        random.levelId = levelId;
        random.isRandomRole = 1;
        random.isRandomPet = 1;
        random.isRandomRider = 1;
        random.isRandomWeapon = 1;
        return random;
    }

    public static PushMessage getRandomPet()
    {
        PushMessage msg = new PushMessage();
        msg.isRandomPet = 1;
        return msg;
    }

    public static PushMessage getRandomRider()
    {
        PushMessage msg = new PushMessage();
        msg.isRandomRider = 1;
        return msg;
    }

    public static PushMessage getRandomWeapon()
    {
        PushMessage msg = new PushMessage();
        msg.isRandomWeapon = 1;
        return msg;
    }

    /// <summary>
    /// The push text of the message that pushes this item, or "".
    /// </summary>
    public static string getPushNotice(int itemId)
    {
        foreach (PushMessage msg in Messages)
        {
            if (msg.roleId == itemId || msg.petId == itemId || msg.riderId == itemId || msg.weaponId == itemId)
            {
                return msg.PushDialogString;
            }
        }
        return "";
    }
}
