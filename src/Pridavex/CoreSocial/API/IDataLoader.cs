/*
 * Loads data for a composite key by media segment, by count, or by user and count, each optionally
 * with a package. It also builds query keys, reports a version and raises Changed.
 */
using System;

internal interface IDataLoader : INotifier, IQueryBuilder
{
    event EventHandler<ContextArgs<IDataLoader>> Changed;

    ulong GetVersion();

    void Load(CompositeKey key, MediaSegment segment);

    void Load(CompositeKey key, MediaSegment segment, PackageInfo package);

    void Load(CompositeKey key, uint count);

    void Load(CompositeKey key, uint count, PackageInfo package);

    void Load(CompositeKey key, UserModel user, uint count);

    void Load(CompositeKey key, UserModel user, uint count, PackageInfo package);
}
