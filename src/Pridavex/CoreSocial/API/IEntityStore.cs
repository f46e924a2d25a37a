/*
 * Saves entries under a composite key in several shapes: a ulong value with a count, a long range
 * alone or with a segment or count, a user with a count and optional flags, or a segment with a
 * count. Every shape except the bare range also has an overload that takes a package. The store is
 * also disposable, an event source and a query builder, and it raises Saved.
 */
using System;

internal interface IEntityStore : INotifier, IDisposableState, IEventSource, IQueryBuilder
{
    event EventHandler<ContextArgs<IEntityStore>> Saved;

    void Save(CompositeKey key, ulong value, uint count);

    void Save(CompositeKey key, ulong value, uint count, uint flags, PackageInfo package);

    void Save(CompositeKey key, LongRange range);

    void Save(CompositeKey key, LongRange range, MediaSegment segment);

    void Save(CompositeKey key, LongRange range, uint count);

    void Save(CompositeKey key, LongRange range, MediaSegment segment, PackageInfo package);

    void Save(CompositeKey key, LongRange range, uint count, PackageInfo package);

    void Save(CompositeKey key, UserModel user, uint count);

    void Save(CompositeKey key, UserModel user, uint count, uint flags);

    void Save(CompositeKey key, UserModel user, uint count, uint flags, PackageInfo package);

    void Save(CompositeKey key, MediaSegment segment, uint count);

    void Save(CompositeKey key, MediaSegment segment, uint count, PackageInfo package);
}
