/*
 * Extends package metadata with an identifier, display name, culture, GameObject handle and
 * arbitrary payload, and serializes these into a command session. The constructors differ in which
 * fields they validate and default. The full and eleven-argument forms fall back to the current
 * culture and to a new handle from GameObjectHandle.CreateGameObjectHandle, while the
 * parameterless and two-argument forms leave culture and handle null. One binding method writes
 * only the lookup fields, Write writes the full record, and ReleaseHandle disposes the handle once
 * the asset is finished with.
 */
using System;
using System.Globalization;

internal sealed class LocalizedAsset : PackageInfo
{
    private string identifier;
    private string displayName;
    private CultureInfo culture;
    private GameObjectHandle handle;
    private object payload;

    internal LocalizedAsset() : base((string) null)
    {
    }
    
    internal LocalizedAsset(string name, string displayName) : base(name)
    {
        this.SetDisplayName(displayName);
    }
    
    /// <summary>
    /// Both key and identifier must be non-null here. Display name, culture, package, handle and
    /// payload may be null, and a null culture or handle is replaced by a default.
    /// </summary>
    internal LocalizedAsset(string name, Version version, string key, string identifier, string displayName, CultureInfo culture, ScoreFormatter package, string publisher, string channel, uint priority, string author, string description, GameObjectHandle handle, object payload)
        : base(name, version, key, publisher, channel, priority, author, description)
    {
        if (key == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582797173));
        }
        if (identifier == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582801619));
        }
        this.SetIdentifier(identifier);
        this.SetDisplayName(displayName);
        this.SetCulture(culture != null ? culture : CultureInfo.CurrentCulture);
        this.SetPackage(package);
        this.SetHandle(handle != null ? handle : GameObjectHandle.CreateGameObjectHandle());
        this.SetPayload(payload);
    }
    
    /// <summary>
    /// Unlike the full constructor, this one passes a null key and zero priority to the base, sets
    /// no package and validates nothing.
    /// </summary>
    internal LocalizedAsset(string name, Version version, string identifier, string displayName, CultureInfo culture, string publisher, string channel, string author, string description, GameObjectHandle handle, object payload) : base(name, version, null, publisher, channel, 0U, author, description)
    {
        this.SetIdentifier(identifier);
        this.SetDisplayName(displayName);
        this.SetCulture(culture != null ? culture : CultureInfo.CurrentCulture);
        this.SetHandle(handle != null ? handle : GameObjectHandle.CreateGameObjectHandle());
        this.SetPayload(payload);
    }
    
    /// <summary>
    /// Delegates to the full constructor with a null name and all optional fields null, so key and
    /// identifier are still required and culture and handle are defaulted.
    /// </summary>
    internal LocalizedAsset(Version version, string key, string identifier, string displayName) : this(null, version, key, identifier, displayName, null, null, null, null, 0U, null, null, null, null)
    {
    }
    
    /// <summary>
    /// Builds a new asset from a package's metadata and another asset's identifier, payload,
    /// handle, display name and culture, then takes the package's hash. The asset's
    /// __nfc2816b2bacc0563f3ec3d51 value must satisfy package.NameEquals, otherwise
    /// ArgumentOutOfRangeException is thrown. The handle object is shared with the source asset
    /// rather than recreated, so releasing it from one asset releases it for both.
    /// </summary>
    internal LocalizedAsset(PackageInfo package, LocalizedAsset asset) : base(package.Name(), package.Version(), package.__nfc2816b2bacc0563f3ec3d51(), package.Publisher(), package.Channel(), package.Priority(), package.Author(), package.Description())
    {
        if (package == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582808315));
        }
        if (asset == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582808293));
        }
        if (!package.NameEquals(asset.__nfc2816b2bacc0563f3ec3d51()))
        {
            throw new ArgumentOutOfRangeException(StringTable2.art(-582808315));
        }
        this.SetIdentifier(asset.GetIdentifier());
        this.SetPayload(asset.GetPayload());
        this.SetHandle(asset.GetHandle());
        this.SetDisplayName(asset.GetDisplayName());
        this.SetCulture(asset.GetCulture());
        this.SetHash(package.Hash());
    }
    
    internal string GetIdentifier()
    {
        return this.identifier;
    }
    
    private void SetIdentifier(string value)
    {
        this.identifier = value;
    }

    public string GetDisplayName()
    {
        return this.displayName;
    }

    private void SetDisplayName(string value)
    {
        this.displayName = value;
    }
    
    public CultureInfo GetCulture()
    {
        return this.culture;
    }
    
    private void SetCulture(CultureInfo value)
    {
        this.culture = value;
    }
    
    /// <summary>
    /// Falls back to a fixed key when the culture is missing or has an empty name, as the invariant
    /// culture does. Otherwise hyphens become underscores, so a culture named en-US yields en_US.
    /// </summary>
    internal string GetLocaleKey()
    {
        if (this.GetCulture() == null || string.IsNullOrEmpty(this.GetCulture().Name))
        {
            return StringTable2.art(-582803425);
        }
        return this.GetCulture().Name.Replace('-', '_');
    }
    
    internal GameObjectHandle GetHandle()
    {
        return this.handle;
    }
    
    private void SetHandle(GameObjectHandle value)
    {
        this.handle = value;
    }
    
    internal bool HasIdentifier()
    {
        return !string.IsNullOrEmpty(this.GetIdentifier());
    }
    
    public object GetPayload()
    {
        return this.payload;
    }
    
    public void SetPayload(object value)
    {
        this.payload = value;
    }
    
    /// <summary>
    /// Binds only the values that are present (version, __nfc2816b2bacc0563f3ec3d51 and identifier)
    /// inside a binding scope that closes when the using block ends.
    /// </summary>
    internal override void __n2c7cb0a2f44687add4f29907(ICommandSession session)
    {
        using (((IParameterBinder) session).Bind())
        {
            if (this.Version() != null)
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.art(-582798442), this.Version().ToString());
            }
            if (this.__nfc2816b2bacc0563f3ec3d51() != null)
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.art(-582797173), this.__nfc2816b2bacc0563f3ec3d51());
            }
            if (this.GetIdentifier() != null)
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.art(-582801619), this.GetIdentifier());
            }
        }
    }
    
    /// <summary>
    /// Binds every field unconditionally except the package, which is added only when it serializes
    /// to a non-empty string. Version and culture are dereferenced, so both must be non-null before
    /// calling.
    /// </summary>
    internal override void Write(ICommandSession session)
    {
        using (((IParameterBinder) session).Bind())
        {
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582797173), this.__nfc2816b2bacc0563f3ec3d51());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582804685), this.Name());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582801619), this.GetIdentifier());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582801602), this.GetDisplayName());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582807928), this.Publisher());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582808700), this.Channel());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582798442), this.Version().ToString());
            if (this.Package() != null && !string.IsNullOrEmpty(this.Package().ToSerializedString()))
            {
                ((IKeyedBinder) session).BindNamed(StringTable2.art(-582807907), this.Package().ToSerializedString());
            }
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582807945), this.Priority());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582807996), this.Author());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582807980), this.Description());
            ((IKeyedBinder) session).BindNamed(StringTable2.art(-582808343), this.GetCulture().Name);
        }
    }
    
    internal void Initialize(IValueBag values)
    {
    }
    
    /// <summary>
    /// Disposing the handle and then clearing it makes a second call a no-op.
    /// </summary>
    internal void ReleaseHandle()
    {
        if (this.GetHandle() != null)
        {
            this.GetHandle().Dispose();
            this.SetHandle((GameObjectHandle) null);
        }
    }
}
