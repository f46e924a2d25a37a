/*
 * Extends IServiceProvider with generic lookups of notifier-based controllers, which can
 * optionally take a context object.
 */
using System;

internal interface IControllerFactory : IServiceProvider
{
    TController GetController<TController>() where TController : class, INotifier;

    TController GetController<TController>(object context) where TController : class, INotifier;
}
