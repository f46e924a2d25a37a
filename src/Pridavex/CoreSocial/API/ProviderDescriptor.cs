/*
 * Describes one provider by name and protocol, with optional attributes, a handler type and an
 * enabled flag. These are set through chained With methods that mutate and return the same
 * instance. CreateHandler turns an enabled descriptor into a handler object, built by reflection
 * from the handler type or defaulting to a NullContentFactory.
 */
using System;
using System.Collections.Generic;

internal sealed class ProviderDescriptor
{    
    private Dictionary<string, string> attributes;
    private string name;
    private string protocol;
    private Type handlerType;
    private bool enabled;
    
    /// <summary>
    /// An empty name or protocol is rejected like null, and the descriptor starts disabled.
    /// </summary>
    public ProviderDescriptor(string name, string protocol)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException(StringTable2.art(-582804685));
        }
        if (string.IsNullOrEmpty(protocol))
        {
            throw new ArgumentNullException(StringTable2.art(-582809635));
        }
        this.SetName(name);
        this.SetProtocol(protocol);
    }
    
    public string GetName()
    {
        return name;
    }
    
    private void SetName(string value)
    {
        this.name = value;
    }
    
    public string GetProtocol()
    {
        return this.protocol;
    }    

    private void SetProtocol(string value)
    {
        this.protocol = value;
    }
    
    public Type GetHandlerType()
    {
        return this.handlerType;
    }
    
    private void SetHandlerType(Type value)
    {
        this.handlerType = value;
    }
    
    public bool IsEnabled()
    {
        return enabled;
    }
    
    private void SetEnabled(bool value)
    {
        this.enabled = value;
    }
    
    public ProviderDescriptor WithHandlerType(Type type)
    {
        if (type == null)
        {
            throw new ArgumentNullException(StringTable2.art(-582787941));
        }
        this.SetHandlerType(type);
        return this;
    }
    
    /// <summary>
    /// The dictionary is created on first use, and a repeated key overwrites the earlier value.
    /// </summary>
    public ProviderDescriptor WithAttribute(string key, string value)
    {
        if (this.attributes == null)
        {
            this.attributes = new Dictionary<string, string>();
        }
        if (this.attributes.ContainsKey(key))
        {
            this.attributes[key] = value;
        }
        else
        {
            this.attributes.Add(key, value);
        }
        return this;
    }
    
    public ProviderDescriptor WithEnabled(bool value)
    {
        this.SetEnabled(value);
        return this;
    }
    
    public bool MatchesProtocol(string value)
    {
        // The comparison ignores case under the invariant culture. A null value never matches,
        // since the stored protocol is non-empty.
        return string.Compare(this.GetProtocol(), value, StringComparison.InvariantCultureIgnoreCase) == 0;
    }
    
    internal SerializableEntity CreateHandler(IValueBag values)
    {
        if (!this.IsEnabled())
        {
            return null;
        }
        // The handler type needs a public constructor taking an IValueBag and a
        // ProviderDescriptor, as ProviderHandler has. A type that is not a SerializableEntity
        // yields null through the as cast.
        if (this.GetHandlerType() != null)
        {
            Type type = this.GetHandlerType();
            object[] args = new object[] { values, this };
            return Activator.CreateInstance(type, args) as SerializableEntity;
        }
        return new NullContentFactory(values, this);
    }
}
