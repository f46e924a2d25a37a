/*
 * Base for entities carrying an id, name, code and optional extras, which are read from a bag and
 * written back under the same keys. Subclasses can take provider settings through ApplySettings
 * during construction, and can read additional data in ReadExtras when an extras bag is present.
 */
using System;
using System.Collections.Generic;

internal abstract class SerializableEntity : NamedObject {
    private string id;
    private string name;
    private string code;
    private Dictionary<string, object> extras;

    /// <summary>
    /// ApplySettings is virtual and runs from this constructor, so a subclass override executes
    /// before the subclass's own constructor body and cannot rely on fields set there.
    /// </summary>
    internal SerializableEntity(IValueBag bag, ProviderDescriptor descriptor) : base(bag) {
        if (descriptor == null) {
            throw new ArgumentNullException(StringTable2.art(-582809654));
        }

        ApplySettings(descriptor);
    }

    public string Id() {
        return id;
    }

    private void AssignId(string value) {
        id = value;
    }

    public string Name() {
        return name;
    }

    private void AssignName(string value) {
        name = value;
    }

    public string Code() {
        return code;
    }

    private void AssignCode(string value) {
        code = value;
    }

    protected Dictionary<string, object> Extras() {
        return extras;
    }

    private void AssignExtras(Dictionary<string, object> value) {
        extras = value;
    }

    internal override void __n2c7cb0a2f44687add4f29907(IValueBag bag) {
        AssignId(bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809635)).__nbc1cd1113cdeb30ac7da2e22());
        AssignName(bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582804685)).__nbc1cd1113cdeb30ac7da2e22());
        AssignCode(bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809688)).__nbc1cd1113cdeb30ac7da2e22());
        // Extras are taken only when the bag is present and its __n2eb5d45c829092a1ae7574b7()
        // value is positive. The value is cast to Dictionary<string, object>, so any other type
        // throws InvalidCastException, and ReadExtras then receives the same bag.
        IValueBag extrasBag = bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582811424), (IValueBag)null);
        if (extrasBag != null && extrasBag.__n2eb5d45c829092a1ae7574b7() > 0) {
            AssignExtras((Dictionary<string, object>)extrasBag.__nbc1cd1113cdeb30ac7da2e22());
            ReadExtras(extrasBag);
        }
    }

    internal virtual void ReadExtras(IValueBag bag) {
    }

    internal virtual void ApplySettings(ProviderDescriptor descriptor) {
    }

    internal override void Write(ICommandSession session) {
        ((IKeyedBinder)session).BindNamed(StringTable2.art(-582809635), Id());
        ((IKeyedBinder)session).BindNamed(StringTable2.art(-582804685), Name());
        ((IKeyedBinder)session).BindNamed(StringTable2.art(-582809688), Code());
        // Extras are written only when set, so an entity read without extras writes just the three
        // keys.
        if (Extras() != null) {
            ((IKeyedBinder)session).UnbindNamed(StringTable2.art(-582811424));
            ((IParameterBinder)session).Bind(Extras());
        }
    }
}
