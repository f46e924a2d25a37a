/*
 * Describes one resource in a package. It holds identity (id, digest, version) and content facts
 * (type, size, tags, title, author, rights, modified time), plus optional metadata, raw bytes and
 * a string-to-string entry map. Read fills these from a value bag, and Write binds the same keys
 * back, nesting the modified time and the map in child scopes. Create picks PairedValueNode when
 * the bag has that type's required attributes and a plain ResourceEntry otherwise. ResolveNodeType
 * applies the same test, so for an entry read from a bag, IsFolder is true exactly when the bag
 * passes it.
 */
using System;
using System.Collections.Generic;

internal class ResourceEntry : NamedObject
{
    /// <summary>
    /// Null until Read sees the entries child; lookups treat null as empty.
    /// </summary>
    private Dictionary<string, string> entries;
    /// <summary>
    /// Shared empty sequence that Keys returns when there is no map, so callers never get null.
    /// </summary>
    private static readonly IEnumerable<string> NoKeys = new string[0];
    private PackageInfo owner;
    private string id;
    private string digest;
    private NodeState nodeType;
    private string contentType;
    private string[] tags;
    private string version;
    private ulong size;
    private string title;
    private string author;
    private string rights;
    private DateTime modified;
    private SettingsSection metadata;
    private byte[] data;

    /// <summary>
    /// Sets only owner and name; every other field keeps its default and the map stays null.
    /// </summary>
    internal ResourceEntry(PackageInfo owner, string name) : base(name)
    {
        if (owner == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807146));
        }
        this.SetOwner(owner);
    }

    /// <summary>
    /// base(values) reads the name and runs Read before the owner is set, so Read works without an
    /// owner.
    /// </summary>
    internal ResourceEntry(PackageInfo owner, IValueBag values) : base(values)
    {
        if (owner == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807146));
        }
        this.SetOwner(owner);
    }

    /// <summary>
    /// Derives an entry from source. Null data keeps source's bytes, and Size is recomputed from
    /// the kept bytes, or 0 when there are none: 2048 new bytes give Size 2048 whatever source
    /// reported. Null or empty title and author fall back to source's. The entry map is source's
    /// own dictionary instance, not a copy.
    /// </summary>
    internal ResourceEntry(ResourceEntry source, byte[] data, string title, string author) : base((source != null) ? source.GetName() : null)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582808060));
        }
        this.SetOwner(source.Owner());
        this.SetId(source.Id());
        this.SetDigest(source.Digest());
        this.SetNodeType(source.NodeType());
        this.SetContentType(source.ContentType());
        this.SetTags(source.Tags());
        this.SetVersion(source.Version());
        this.SetData(data ?? source.Data());
        this.SetSize((ulong) ((this.Data() != null) ? this.Data().Length : 0));
        this.SetTitle(string.IsNullOrEmpty(title) ? source.Title() : title);
        this.SetAuthor(string.IsNullOrEmpty(author) ? source.Author() : author);
        this.SetRights(source.Rights());
        this.SetModified(source.Modified());
        this.SetMetadata(source.Metadata());
        this.entries = source.entries;
    }

    public PackageInfo Owner()
    {
        return this.owner;
    }

    private void SetOwner(PackageInfo value)
    {
        this.owner = value;
    }

    public string Id()
    {
        return this.id;
    }

    private void SetId(string value)
    {
        this.id = value;
    }

    public string Digest()
    {
        return this.digest;
    }

    private void SetDigest(string value)
    {
        this.digest = value;
    }

    public NodeState NodeType()
    {
        return this.nodeType;
    }

    private void SetNodeType(NodeState value)
    {
        this.nodeType = value;
    }

    public string ContentType()
    {
        return this.contentType;
    }

    private void SetContentType(string value)
    {
        this.contentType = value;
    }

    public string[] Tags()
    {
        return this.tags;
    }

    private void SetTags(string[] value)
    {
        this.tags = value;
    }

    public string Version()
    {
        return this.version;
    }

    private void SetVersion(string value)
    {
        this.version = value;
    }

    public ulong Size()
    {
        return this.size;
    }

    private void SetSize(ulong value)
    {
        this.size = value;
    }

    public string Title()
    {
        return this.title;
    }

    private void SetTitle(string value)
    {
        this.title = value;
    }

    public string Author()
    {
        return this.author;
    }

    private void SetAuthor(string value)
    {
        this.author = value;
    }

    public string Rights()
    {
        return this.rights;
    }

    private void SetRights(string value)
    {
        this.rights = value;
    }

    public DateTime Modified()
    {
        return this.modified;
    }

    private void SetModified(DateTime value)
    {
        this.modified = value;
    }

    public SettingsSection Metadata()
    {
        return this.metadata;
    }

    private void SetMetadata(SettingsSection value)
    {
        this.metadata = value;
    }

    /// <summary>
    /// True when NodeType is the value ResolveNodeType gives to bags that pass PairedValueNode's
    /// attribute check.
    /// </summary>
    public bool IsFolder()
    {
        return this.NodeType() == NodeState.enabled;
    }

    public byte[] Data()
    {
        return this.data;
    }

    private void SetData(byte[] value)
    {
        this.data = value;
    }

    /// <summary>
    /// Prefers the value stored under one fixed key. Failing that, it returns the only value when
    /// the map has exactly one entry, and null otherwise. For example, a map {a:1} gives 1, and a
    /// map {a:1, b:2} without the fixed key gives null.
    /// </summary>
    public string SoleValue()
    {
        string value = this.GetValue(StringTable2.Get(-582803610));
        if (value != null)
        {
            return value;
        }
        if ((this.entries != null) && (this.entries.Count == 1))
        {
            // The loop returns on its first pass; it is only the way to reach the single pair.
            foreach (KeyValuePair<string, string> pair in this.entries)
            {
                return pair.Value;
            }
        }
        return null;
    }

    public IEnumerable<string> Keys()
    {
        if (this.entries == null)
        {
            return NoKeys;
        }
        return this.entries.Keys;
    }

    /// <summary>
    /// Returns null both for a missing key and for a missing map, and a stored null value looks the
    /// same.
    /// </summary>
    public string GetValue(string key)
    {
        string value;
        if ((this.entries != null) && this.entries.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// Two nulls are equal. Otherwise the comparison is culture-invariant and case-sensitive, and a
    /// null against a non-null is unequal.
    /// </summary>
    internal bool IdEquals(string other)
    {
        if ((other == null) && (this.Id() == null))
        {
            return true;
        }
        return string.Compare(other, this.Id(), StringComparison.InvariantCulture) == 0;
    }

    /// <summary>
    /// Case-sensitive digest comparison; two nulls count as equal.
    /// </summary>
    internal bool DigestEquals(string other)
    {
        if ((other == null) && (this.Digest() == null))
        {
            return true;
        }
        return string.Compare(other, this.Digest(), StringComparison.InvariantCulture) == 0;
    }

    /// <summary>
    /// Like DigestEquals but ignoring case, so "AB" and "ab" match here but are not equal there.
    /// </summary>
    internal bool DigestMatches(string other)
    {
        if ((other == null) && (this.Digest() == null))
        {
            return true;
        }
        return string.Compare(other, this.Digest(), StringComparison.InvariantCultureIgnoreCase) == 0;
    }

    /// <summary>
    /// Missing id, version, content type, title and author become null, and a missing size becomes
    /// 0. Digest and rights are read without a default value.
    /// </summary>
    internal override void Read(IValueBag values)
    {
        this.SetNodeType(ResolveNodeType(values));
        this.SetDigest(values.Get(StringTable2.Get(-582804685)).Value());
        this.SetId(values.Get(StringTable2.Get(-582808045), (string) null).Value());
        this.SetVersion(values.Get(StringTable2.Get(-582808096), (string) null).Value());
        this.SetSize(values.Get(StringTable2.Get(-582808073), 0u).Value());
        this.SetContentType(values.Get(StringTable2.Get(-582808126), (string) null).Value());
        this.SetRights(values.Get(StringTable2.Get(-582808700)).Value());
        this.SetTitle(values.Get(StringTable2.Get(-582807980), (string) null).Value());
        this.SetAuthor(values.Get(StringTable2.Get(-582808110), (string) null).Value());
        string tagText = values.Get(StringTable2.Get(-582808157), string.Empty).Value();
        char[] separators = new char[] { ' ' };
        // Splits on spaces and drops empty pieces, so "a  b " gives two tags, and a missing key
        // gives an empty array.
        this.SetTags(tagText.Split(separators, StringSplitOptions.RemoveEmptyEntries));
        IValueBag modifiedBag = values.GetChild(StringTable2.Get(-582808146), (IValueBag) null);
        if (modifiedBag != null)
        {
            this.SetModified(modifiedBag.Get(StringTable2.Get(-582809157)).Value());
        }
        else
        {
            // Without a modified child the time is MaxValue, which Write treats as unset and
            // skips.
            this.SetModified(DateTime.MaxValue);
        }
        // The map is replaced only when the child exists, so a Read without the child keeps any
        // earlier map.
        IValueBag entryBag = values.GetChild(StringTable2.Get(-582808130), (IValueBag) null);
        if (entryBag != null)
        {
            this.entries = new Dictionary<string, string>();
            foreach (IValueBag entry in entryBag.Children())
            {
                string key = entry.Get(StringTable2.Get(-582805807)).Value();
                string value = entry.Get(StringTable2.Get(-582795636)).Value();
                // A repeated key keeps its last value: children a=1 then a=2 leave a=2.
                if (this.entries.ContainsKey(key))
                {
                    this.entries[key] = value;
                    continue;
                }
                this.entries.Add(key, value);
            }
        }
        // As with the map, metadata is left unchanged when the child is missing.
        IValueBag metadataBag = values.GetChild(StringTable2.Get(-582808181), (IValueBag) null);
        if (metadataBag != null)
        {
            this.SetMetadata(new SettingsSection(metadataBag));
        }
    }

    /// <summary>
    /// Intentionally empty; this type binds its fields through Write instead.
    /// </summary>
    internal override void WriteFields(ICommandSession session)
    {
    }

    /// <summary>
    /// Binds every scalar field in one scope, including null ones. Tags are joined with a fixed
    /// separator, and a null tag array becomes an empty string.
    /// </summary>
    internal override void Write(ICommandSession session)
    {
        using (IKeyedBinder scope = ((IParameterBinder) session).Bind())
        {
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582797173), this.GetName());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582804685), this.Digest());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582808045), this.Id());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582808096), this.Version());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582808073), this.Size());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582808126), this.ContentType());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582808700), this.Rights());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582808110), this.Author());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582807980), this.Title());
            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582808157), string.Join(StringTable2.Get(-582800784), this.Tags() ?? new string[0]));
            // Only a real time is written, which matches Read's use of MaxValue for a missing
            // child and the field default MinValue.
            if ((this.Modified() != DateTime.MaxValue) && (this.Modified() != DateTime.MinValue))
            {
                using (((IParameterBinder) session).Bind(StringTable2.Get(-582808146)))
                {
                    ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582809157), this.Modified());
                }
            }
            if (this.entries != null)
            {
                // Each pair goes in its own unnamed child scope, under the same key and value
                // names that Read reads back under the entries child.
                using (IDataBinder entriesScope = ((IParameterBinder) session).Bind(StringTable2.Get(-582808130)))
                {
                    foreach (KeyValuePair<string, string> pair in this.entries)
                    {
                        using (((IParameterBinder) session).Bind())
                        {
                            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582805807), pair.Key);
                            ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582795636), pair.Value);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A null bag, or one lacking PairedValueNode's required attributes, gives disabled; otherwise
    /// the result is enabled.
    /// </summary>
    internal static NodeState ResolveNodeType(IValueBag values)
    {
        if (values == null)
        {
            return NodeState.disabled;
        }
        if (!PairedValueNode.HasRequiredAttributes(values))
        {
            return NodeState.disabled;
        }
        return NodeState.enabled;
    }

    /// <summary>
    /// The owner must be non-null, but a null bag returns null instead of throwing. The attribute
    /// test decides the concrete type, so callers may receive a PairedValueNode.
    /// </summary>
    internal static ResourceEntry Create(PackageInfo owner, IValueBag values)
    {
        if (owner == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582807146));
        }
        if (values == null)
        {
            return null;
        }
        if (PairedValueNode.HasRequiredAttributes(values))
        {
            return new PairedValueNode(owner, values);
        }
        return new ResourceEntry(owner, values);
    }
}
