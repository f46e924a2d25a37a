/*
 * Holds a fixed table of provider descriptors and resolves a protocol name to a provider that can
 * build a request handler. The table is built on first use and kept in a static field, so every
 * catalog instance shares the same array. ResolveRequest reads the protocol from a value bag,
 * finds an enabled provider for it and wraps the handler that provider creates in an
 * EntityCollection.
 */
using System;

internal sealed class ProviderCatalog
{
    private static ProviderDescriptor[] providers;

    public ProviderCatalog()
    {
    }
    
    /// <summary>
    /// After the first call the cached array is returned unchanged, so edits to its descriptors are
    /// seen by every caller.
    /// </summary>
    private static ProviderDescriptor[] BuildProviders()
    {
        if (providers != null)
        {
            return providers;
        }
        // Of the seven descriptors only the sixth is enabled. The others are never given
        // WithEnabled(true) and keep the default false, so enabled-only lookups can match just
        // that one.
        providers = new ProviderDescriptor[] {
            new ProviderDescriptor(StringTable2.art(-582787473), StringTable2.art(-582787462)).WithAttribute(StringTable2.art(-582787519), StringTable2.art(-582787500)), 
            new ProviderDescriptor(StringTable2.art(-582787523), StringTable2.art(-582787566)), 
            new ProviderDescriptor(StringTable2.art(-582787616), StringTable2.art(-582787598)), 
            new ProviderDescriptor(StringTable2.art(-582787588), StringTable2.art(-582787639)), 
            new ProviderDescriptor(StringTable2.art(-582787622), StringTable2.art(-582787676)).WithHandlerType(typeof(ProviderHandler)).WithAttribute(StringTable2.art(-582787656), StringTable2.art(-582787697)).WithAttribute(StringTable2.art(-582787730), StringTable2.art(-582787715)).WithEnabled(false),
            new ProviderDescriptor(StringTable2.art(-582787751), StringTable2.art(-582787778)).WithHandlerType(typeof(StandardContentFactory)).WithEnabled(true),
            new ProviderDescriptor(StringTable2.art(-582787822), StringTable2.art(-582787815)).WithAttribute(StringTable2.art(-582787519), StringTable2.art(-582787868))
        };
        return providers;
    }
    
    public ProviderDescriptor[] GetProviders()
    {
        return BuildProviders();
    }
    
    /// <summary>
    /// Returns the first descriptor whose protocol matches case-insensitively, whether enabled or
    /// not; later duplicates are never reached.
    /// </summary>
    internal ProviderDescriptor FindProvider(string protocol)
    {
        if (this.GetProviders() != null && this.GetProviders().Length > 0)
        {
            foreach (ProviderDescriptor provider in this.GetProviders())
            {
                if (provider.MatchesProtocol(protocol))
                {
                    return provider;
                }
            }
        }
        return null;
    }
    
    internal ProviderDescriptor FindEnabledProvider(string protocol)
    {
        if (this.GetProviders() != null && this.GetProviders().Length > 0)
        {
            foreach (ProviderDescriptor provider in this.GetProviders())
            {
                if (provider.MatchesProtocol(protocol) && provider.IsEnabled())
                {
                    return provider;
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Opens a binding scope under the given name and writes the protocol of each enabled
    /// descriptor into it.
    /// </summary>
    internal void WriteProviders(string name, ICommandSession session)
    {
        if (this.GetProviders() != null && this.GetProviders().Length > 0)
        {
            using (IDataBinder scope = ((IParameterBinder) session).Bind(name))
            {
                foreach (ProviderDescriptor provider in this.GetProviders())
                {
                    if (provider.IsEnabled())
                    {
                        ((IDataBinder) session).__n88babf1004499b495cc2a3d7(provider.GetProtocol());
                    }
                }
            }
        }
    }
    
    internal EntityCollection ResolveRequest(ResourceEntry entry, IValueBag values)
    {
        if (entry == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582808060));
        }
        if (values == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582787934));
        }
        // The protocol key is the same string-table entry that ProviderDescriptor uses for its
        // protocol argument name. A bag without it raises InvalidOperationException rather than
        // returning null.
        if (!values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809635)))
        {
            throw new InvalidOperationException(StringTable2.art(-582787910));
        }
        string protocol = values.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809635)).__nbc1cd1113cdeb30ac7da2e22();
        ProviderDescriptor provider = this.FindEnabledProvider(protocol);
        // Returns null both when no enabled provider matches and when the provider yields no
        // handler.
        if (provider == null)
        {
            return null;
        }
        SerializableEntity handler = provider.CreateHandler(values);
        if (handler == null)
        {
            return null;
        }
        return new EntityCollection(handler, values);
    }
}
