/*
 * An Element with a fixed string-table name and the given path as its label. It binds nothing
 * beyond what the base writes.
 */
using System.Collections;
using Pridavex.CoreSocial.API;
using UnityEngine;

using HashTable = System.Collections.Hashtable;

internal sealed class NamedLeafElement : Element
{
    public NamedLeafElement(string path, IMessageHandler element, IMessageHandler errorElement)
        : base(StringTable2.art(-582797299), element, errorElement)
    {
        SetLabel(path);
    }
}
