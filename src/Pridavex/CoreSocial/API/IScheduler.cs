/*
 * Creates a media segment for an id from a start time given as a double or a TimeSpan. It can
 * optionally take an end time, flags and structured data, and two overloads mix TimeSpan and
 * double bounds.
 */
using System;

internal interface IScheduler
{
    MediaSegment ScheduleAt(double start, uint id);

    MediaSegment ScheduleAt(double start, uint id, StructuredData data);

    MediaSegment ScheduleAt(double start, double end, uint id);

    MediaSegment ScheduleAt(double start, double end, uint id, uint flags, StructuredData data);

    MediaSegment ScheduleAt(TimeSpan start, uint id);

    MediaSegment ScheduleAt(TimeSpan start, uint id, StructuredData data);

    MediaSegment ScheduleAt(TimeSpan start, double end, uint id);

    MediaSegment ScheduleAt(double start, TimeSpan end, uint id, uint flags, StructuredData data);
}
