/// <summary>
/// Notifier that sets flags from an ActivityEntry, a PackageInfo or a single bool; unlike several
/// sibling notifiers it does not extend IDisposableState.
/// </summary>
internal interface IFlagNotifier : INotifier
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddFlagChangedHandler(System.EventHandler<ContextArgs<IFlagNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveFlagChangedHandler(System.EventHandler<ContextArgs<IFlagNotifier>> handler);

	void SetFlags(ActivityEntry entry);

	void SetFlags(PackageInfo package);

	/// <summary>
	/// Takes one bool instead of a source object.
	/// </summary>
	void SetFlag(bool value);
}
