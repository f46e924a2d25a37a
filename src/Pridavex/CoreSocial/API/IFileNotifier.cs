/// <summary>
/// Notifier that opens a file in a ViewMode, optionally for a PackageInfo, and has a file-changed
/// handler pair.
/// </summary>
internal interface IFileNotifier : INotifier, IDisposableState
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddFileChangedHandler(System.EventHandler<ContextArgs<IFileNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveFileChangedHandler(System.EventHandler<ContextArgs<IFileNotifier>> handler);

	void OpenFile(ViewMode mode);

	/// <summary>
	/// Adds a PackageInfo to the plain ViewMode overload.
	/// </summary>
	void OpenFile(ViewMode mode, PackageInfo package);
}
