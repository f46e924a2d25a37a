/*
 * Writes text, optionally with a count or a query builder, or writes a batch of users at a detail
 * level. It raises Flushed and is disposable.
 */
using System;
using System.Collections.Generic;

internal interface IStreamWriter : INotifier, IDisposableState
{
    event EventHandler<ContextArgs<IStreamWriter>> Flushed;

    void Write(string text);

    void Write(string text, uint count);

    void Write(string text, QueryBuilder query);

    void Write(IEnumerable<UserModel> users, DetailLevel level);
}
