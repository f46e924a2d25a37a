/*
 * A ResponseMessage holding one string that is read from, and written back under, the "resolution"
 * key. Deserialize resets the value to null first, so a bag without that key yields null rather
 * than a stale value. Serialize binds the current value even when it is null.
 */
using Pridavex.CoreSocial.API;
using UnityEngine;

internal sealed class StringValueField : ResponseMessage
{
    public StringValueField(IValueBag element)
        : base(element)
    {
    }

    public string GetValue()
    {
        return stringValue;
    }

    private void SetValue(string value)
    {
        stringValue = value;
    }

    protected override void Deserialize(IValueBag element)
    {
        SetValue(null);
        if (element.__nbc1cd1113cdeb30ac7da2e22("resolution"))
        {
            SetValue(element.__nbc1cd1113cdeb30ac7da2e22("resolution").__nbc1cd1113cdeb30ac7da2e22());
        }
    }

    protected override void Serialize(ICommandSession builder)
    {
        ((IKeyedBinder)builder).BindNamed("resolution", GetValue());
    }

    private string stringValue;
}
