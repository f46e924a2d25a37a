/*
 * Holds five unsigned counters read from a value bag, plus a flag that records whether they were
 * loaded. Default is the unloaded instance: every counter is 0 and the flag is false. The bag
 * constructor reads each counter, substituting 0 for a missing key, and sets the flag. WriteTo
 * binds the five counters under the same keys ReadFrom uses, and HasKnownFields lets a caller test
 * a bag before building from it.
 */
using System;
using UnityEngine;

internal sealed class ChunkStats
{
    private bool enabled;
    private uint primary;
    private uint secondary;
    private uint tertiary;
    private uint quaternary;
    private uint quinary;

    internal ChunkStats(IValueBag values)
    {
        this.ReadFrom(values);
    }

    private ChunkStats()
    {
    }

    /// <summary>
    /// Shared instance that never goes through ReadFrom, so Enabled is false and every counter is
    /// 0.
    /// </summary>
    internal static readonly ChunkStats Default = new ChunkStats();

    public bool Enabled()
    {
        return this.enabled;
    }

    private void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    public uint Primary()
    {
        return this.primary;
    }

    private void SetPrimary(uint value)
    {
        this.primary = value;
    }

    public uint Secondary()
    {
        return this.secondary;
    }

    private void SetSecondary(uint value)
    {
        this.secondary = value;
    }

    public uint Tertiary()
    {
        return this.tertiary;
    }

    private void SetTertiary(uint value)
    {
        this.tertiary = value;
    }

    public uint Quaternary()
    {
        return this.quaternary;
    }

    private void SetQuaternary(uint value)
    {
        this.quaternary = value;
    }

    public uint Quinary()
    {
        return this.quinary;
    }

    private void SetQuinary(uint value)
    {
        this.quinary = value;
    }

    private void ReadFrom(IValueBag values)
    {
        if (values == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582809266));
        }
        this.SetPrimary(values.Get(StringTable2.Get(-582809249), 0u).Value());
        this.SetSecondary(values.Get(StringTable2.Get(-582809290), 0u).Value());
        this.SetTertiary(values.Get(StringTable2.Get(-582809321), 0u).Value());
        this.SetQuaternary(values.Get(StringTable2.Get(-582809355), 0u).Value());
        this.SetQuinary(values.Get(StringTable2.Get(-582809394), 0u).Value());
        // Set after the reads, so an instance is enabled even when every key was absent and all
        // counters came back 0.
        this.SetEnabled(true);
    }

    /// <summary>
    /// Writes into the caller's current scope without opening its own, and does not write the
    /// enabled flag.
    /// </summary>
    internal void WriteTo(ICommandSession session)
    {
        if (session == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582797508));
        }
        ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582809249), this.Primary());
        ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582809290), this.Secondary());
        ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582809321), this.Tertiary());
        ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582809355), this.Quaternary());
        ((IKeyedBinder) session).BindNamed(StringTable2.Get(-582809394), this.Quinary());
    }

    /// <summary>
    /// True for a non-null bag holding the primary, quaternary or quinary key. A bag with only the
    /// secondary or tertiary key gives false.
    /// </summary>
    internal static bool HasKnownFields(IValueBag values)
    {
        return (values != null) && ((values.Contains(StringTable2.Get(-582809394)) || values.Contains(StringTable2.Get(-582809355))) || values.Contains(StringTable2.Get(-582809249)));
    }
}
