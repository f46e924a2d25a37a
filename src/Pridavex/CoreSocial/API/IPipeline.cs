/*
 * Returns a wrapped Request for a given request, and must be disposed after use.
 */
using System;

internal interface IPipeline : IDisposable
{
    Request Wrap(Request request);
}
