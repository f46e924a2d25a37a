/*
 * Keeps an owner-scoped list of cookie identifiers. Contains, Add and Remove key on GetIdentifier
 * and reject cookies that fail HasName. Add refuses duplicates, but Load appends every line read
 * without that check. Save writes one identifier per line, and Persist passes the store and its
 * owner to CacheStore.SaveBlob.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class UniqueKeyStore
{
    private readonly LocalizedAsset _owner;
    private readonly List<String> _keys;

    public UniqueKeyStore(LocalizedAsset owner)
    {
        if (owner == null)
        {
            throw new ArgumentNullException("sessionTokenManager");
        }
        this._keys = new List<String>();
        _owner = owner;
    }

    public PackageInfo GetOwner()
    {
        return _owner;
    }

    /// <summary>
    /// Lenient, unlike Add and Remove: null or nameless cookies give false instead of throwing.
    /// </summary>
    public bool Contains(StoredCookie cookie)
    {
        if (cookie == null || !cookie.HasName())
        {
            return false;
        }
        return this._keys.Contains(cookie.GetIdentifier());
    }

    public bool Add(StoredCookie cookie)
    {
        if (cookie == null)
        {
            throw new ArgumentNullException("session");
        }
        if (!cookie.HasName())
        {
            throw new ArgumentOutOfRangeException("session");
        }
        // Returns true only when the identifier is new; adding the same identifier again returns
        // false and leaves the list unchanged.
        if (!this._keys.Contains(cookie.GetIdentifier()))
        {
            this._keys.Add(cookie.GetIdentifier());
            return true;
        }
        return false;
    }

    public bool Remove(StoredCookie cookie)
    {
        if (cookie == null)
        {
            throw new ArgumentNullException("session");
        }
        if (!cookie.HasName())
        {
            throw new ArgumentOutOfRangeException("session");
        }
        // List.Remove drops only the first occurrence, so a duplicate that came in through Load
        // would remain.
        return this._keys.Remove(cookie.GetIdentifier());
    }

    internal void Save(TextWriter writer)
    {
        foreach (String element in this._keys)
        {
            writer.WriteLine(element);
        }
    }

    /// <summary>
    /// Reads until the reader returns null and always reports true; existing entries are kept.
    /// </summary>
    internal bool Load(TextReader reader)
    {
        String line;
        while ((line = reader.ReadLine()) != null)
        {
            this._keys.Add(line);
        }
        return true;
    }

    internal void Persist()
    {
        CacheStore.SaveBlob(this, _owner);
    }
}
