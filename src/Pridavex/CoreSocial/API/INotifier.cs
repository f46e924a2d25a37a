/// <summary>
/// Base notifier with Add and Remove methods for status, progress, error and completion handlers,
/// each typed EventHandler&lt;ContextArgs&lt;INotifier&gt;&gt;. Every interface named as a notifier
/// here, and IRecordStore, extends it and adds its own pairs in the same shape. Handlers are
/// registered through methods, not C# events.
/// </summary>
internal interface INotifier
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddStatusChangedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveStatusChangedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddProgressChangedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveProgressChangedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	/// <summary>
	/// Error handlers form a separate list from status handlers, so a listener that wants both
	/// registers with both methods.
	/// </summary>
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddErrorRaisedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveErrorRaisedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddCompletedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveCompletedHandler(System.EventHandler<ContextArgs<INotifier>> handler);

	/// <summary>
	/// The only raise method declared here; the sender is passed in explicitly as an object.
	/// </summary>
	void RaiseStatusChanged(object sender);
}
