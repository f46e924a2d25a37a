/*
 * Resolves the two providers known for a session by their Credentials and converts PrivacyLevel
 * values to and from names. Providers are built on first use and cached per registry, while the
 * three name mappings are built on first use and cached in a static field shared by all
 * registries. Lookup, GetValue and GetName scan for the first provider whose credentials compare
 * equal with ==. ParseFields pulls one entry for each provider group found in a bag.
 */
using System;
using System.Collections.Generic;

internal sealed class FieldTypeRegistry : IResolverRegistry {
    private readonly Session session;
    private ProviderBase[] providers;
    private static ValueMapping[] mappings;

    internal FieldTypeRegistry(Session session) {
        if (session == null) {
            throw new ArgumentNullException(StringTable2.art(-582808478));
        }

        this.session = session;
    }

    public INameProvider[] Lookup() {
        return Providers();
    }

    /// <summary>
    /// Throws ArgumentOutOfRangeException when no provider matches, as GetValue and GetName also
    /// do.
    /// </summary>
    public INameProvider Lookup(Credentials credentials) {
        foreach (INameProvider provider in Lookup()) {
            if (credentials == provider.__n610473325a10d8e7e03318f9()) {
                return provider;
            }
        }

        throw new ArgumentOutOfRangeException(StringTable2.art(-582789789));
    }

    public OperationBase GetValue(Credentials credentials) {
        foreach (ProviderBase provider in Providers()) {
            if (credentials == provider.__n610473325a10d8e7e03318f9()) {
                return provider.CreateDefinition();
            }
        }

        throw new ArgumentOutOfRangeException(StringTable2.art(-582789789));
    }

    public string GetName(Credentials credentials) {
        foreach (ProviderBase provider in Providers()) {
            if (credentials == provider.__n610473325a10d8e7e03318f9()) {
                return provider.GetGroup();
            }
        }

        throw new ArgumentOutOfRangeException(StringTable2.art(-582789789));
    }

    /// <summary>
    /// CoreProvider comes first, so the scans and ParseFields visit it before ExtendedProvider.
    /// </summary>
    private ProviderBase[] Providers() {
        if (providers != null) {
            return providers;
        }

        ProviderBase[] created = new ProviderBase[2];
        created[0] = new CoreProvider(session);
        created[1] = new ExtendedProvider(session);
        providers = created;
        return providers;
    }

    /// <summary>
    /// The first mapping pairs a table name with PrivacyLevel.Standard; the other two come from the
    /// provider classes' CreateDescriptor.
    /// </summary>
    private static ValueMapping[] Mappings() {
        if (mappings != null) {
            return mappings;
        }

        ValueMapping[] created = new ValueMapping[3];
        created[0] = new ValueMapping(StringTable2.art(-582789778), PrivacyLevel.Standard);
        created[1] = CoreProvider.CreateDescriptor();
        created[2] = ExtendedProvider.CreateDescriptor();
        mappings = created;
        return mappings;
    }

    /// <summary>
    /// Returns an array. A provider whose group key is absent from the bag adds nothing, so the
    /// result holds zero, one or two entries.
    /// </summary>
    internal IEnumerable<TypedEntry> ParseFields(IValueBag bag) {
        if (bag == null) {
            throw new ArgumentNullException(StringTable2.art(-582809266));
        }

        List<TypedEntry> entries = new List<TypedEntry>();
        foreach (ProviderBase provider in Providers()) {
            AddEntry(entries, bag, provider.GetGroup(), provider.__n610473325a10d8e7e03318f9());
        }

        return entries.ToArray();
    }

    /// <summary>
    /// The returned entry is null when the key is missing; ParseFields ignores the return value.
    /// </summary>
    private static TypedEntry AddEntry(IList<TypedEntry> entries, IValueBag bag, string key, Credentials credentials) {
        TypedEntry entry = null;
        if (bag.__nbc1cd1113cdeb30ac7da2e22(key)) {
            entry = new TypedEntry(bag.__nbc1cd1113cdeb30ac7da2e22(key), key, credentials);
            entries.Add(entry);
        }

        return entry;
    }

    /// <summary>
    /// Returns the name of the first mapping with an equal level, or string.Empty if none matches.
    /// </summary>
    internal static string ToName(PrivacyLevel level) {
        foreach (ValueMapping mapping in Mappings()) {
            if (level == mapping.Value()) {
                return mapping.Name();
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Matching ignores case under the invariant culture, so the first mapping's name in any casing
    /// yields PrivacyLevel.Standard. Null, empty or unknown names give default(PrivacyLevel).
    /// </summary>
    internal static PrivacyLevel ToKind(string name) {
        if (string.IsNullOrEmpty(name)) {
            return default(PrivacyLevel);
        }

        foreach (ValueMapping mapping in Mappings()) {
            if (string.Compare(name, mapping.Name(), StringComparison.InvariantCultureIgnoreCase) == 0) {
                return mapping.Value();
            }
        }

        return default(PrivacyLevel);
    }
}
