/*
 * Keeps one text value tied to the "resolution" key of an IValueBag and an ICommandSession.
 * Deserialize clears it before checking the key, so a missing key leaves null. Serialize binds
 * whatever is held, including null.
 */
using Pridavex.CoreSocial.API;
using UnityEngine;

internal sealed class TextField : ResponseMessage
{
    public TextField(IValueBag element)
        : base(element)
    {
    }

    public string GetText()
    {
        return text;
    }

    private void SetText(string value)
    {
        text = value;
    }

    protected override void Deserialize(IValueBag element)
    {
        SetText(null);
        if (element.__nbc1cd1113cdeb30ac7da2e22("resolution"))
        {
            SetText(element.__nbc1cd1113cdeb30ac7da2e22("resolution").__nbc1cd1113cdeb30ac7da2e22());
        }
    }

    protected override void Serialize(ICommandSession builder)
    {
        ((IKeyedBinder)builder).BindNamed("resolution", GetText());
    }

    private string text;
}
