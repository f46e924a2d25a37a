/*
 * Runs a media segment, optionally with a package, and raises Completed; the segments come from
 * IScheduler.
 */
using System;

internal interface IJobRunner : INotifier, IScheduler
{
    event EventHandler<ContextArgs<IJobRunner>> Completed;

    void Run(MediaSegment segment);

    void Run(MediaSegment segment, PackageInfo package);
}
