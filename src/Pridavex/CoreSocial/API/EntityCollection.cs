/*
 * Pairs a SerializableEntity with an array of Money entries, reads the entries from a bag list and
 * writes both back into a command session. The constructor requires the entity and takes the base
 * name from it, and the bag read fills the entries. Write emits the entity fields, then each entry
 * in its own nested scope. CreateResult hands this pair to the entity to build an IPlayerNotifier.
 */
using System;

internal sealed class EntityCollection : NamedObject {
    private SerializableEntity entity;
    private Money[] entries;

    /// <summary>
    /// The conditional is needed because the base call runs before the body's null check, so a null
    /// entity reaches the base with a null name and is then rejected.
    /// </summary>
    internal EntityCollection(SerializableEntity entity, IValueBag bag) : base(entity != null ? entity.__nfc2816b2bacc0563f3ec3d51() : null, bag) {
        if (entity == null) {
            throw new ArgumentNullException(StringTable2.art(-582809618));
        }

        SetEntity(entity);
    }

    public SerializableEntity Entity() {
        return entity;
    }

    private void SetEntity(SerializableEntity value) {
        entity = value;
    }

    public Money[] Entries() {
        return entries;
    }

    private void SetEntries(Money[] value) {
        entries = value;
    }

    internal override void __n2c7cb0a2f44687add4f29907(IValueBag bag) {
        // A missing list yields an empty array, so Entries is non-null after this read. Each list
        // item contributes the value under its inner key, wrapped in a ConfigValue.
        IValueBag list = bag.__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809607), (IValueBag)null);
        if (list != null) {
            ConfigValue[] values = new ConfigValue[list.__ncd4184ae676aa1dc0ad14e0a()];
            for (int i = 0; i < list.__ncd4184ae676aa1dc0ad14e0a(); i++) {
                values[i] = new ConfigValue(list.__nbc1cd1113cdeb30ac7da2e22(i).__nbc1cd1113cdeb30ac7da2e22(StringTable2.art(-582809181)));
            }

            SetEntries(values);
        } else {
            SetEntries(new ConfigValue[0]);
        }
    }

    /// <summary>
    /// Scopes close innermost first: each entry's scope, then the list scope, then the outer scope,
    /// each in its own finally. Entries must already be filled, because the loop iterates it
    /// directly.
    /// </summary>
    internal override void Write(ICommandSession session) {
        IKeyedBinder scope = ((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097();
        try {
            Entity().Write(session);
            IDataBinder listScope = ((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097(StringTable2.art(-582809607));
            try {
                foreach (Money entry in Entries()) {
                    using (((IParameterBinder)session).__n8dafb2a7d53b4bbfbf9d8097()) {
                        ((IKeyedBinder)session).UnbindNamed(StringTable2.art(-582809181));
                        entry.SaveTo(session);
                    }
                }
            } finally {
                if (listScope != null) {
                    listScope.Dispose();
                }
            }
        } finally {
            if (scope != null) {
                scope.Dispose();
            }
        }
    }

    internal IPlayerNotifier CreateResult(WelmeVanPlatform platform) {
        return Entity().__ne7d10be167d3ea8c0acb8dd7(platform, this);
    }
}
