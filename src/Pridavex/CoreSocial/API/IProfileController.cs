/*
 * Loads a profile from a name provider or from credentials, with a change notifier, and raises
 * Loaded, Failed or Bound.
 */
using System;

internal interface IProfileController : INotifier
{
    event EventHandler<ContextArgs<IProfileController>> Loaded;

    event EventHandler<ContextArgs<IProfileController>> Failed;

    event EventHandler<BindingPair> Bound;

    void Load(INameProvider provider, IChangeNotifier notifier);

    void Load(Credentials credentials, IChangeNotifier notifier);
}
