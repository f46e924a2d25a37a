/// <summary>
/// Notifier for a Money value that also converts doubles to Money through IValueConverter. It sets
/// a single value, optionally scoped by a UserModel, a uint range, a MediaSegment and
/// StructuredData. It can also set or apply a whole CacheEntry value set. Handler pairs report
/// changed, reset, clamped and scaled values.
/// </summary>
internal interface INumericNotifier : INotifier, IValueConverter
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddValueChangedHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveValueChangedHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddValueResetHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveValueResetHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddValueClampedHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveValueClampedHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddValueScaledHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveValueScaledHandler(System.EventHandler<ContextArgs<INumericNotifier>> handler);

	/// <summary>
	/// Returns the current set as a CacheEntry, the same type that SetValueSet and ApplyValueSet
	/// take.
	/// </summary>
	CacheEntry GetValueSet();

	void SetValue(Money value);

	void SetValue(Money value, UserModel user);

	/// <summary>
	/// first and last are uint, so neither can be negative; the signature does not say whether last
	/// is inclusive.
	/// </summary>
	void SetValueRange(Money value, UserModel user, uint first, uint last);

	void SetValue(Money value, UserModel user, MediaSegment segment);

	void SetValueRange(Money value, UserModel user, uint first, uint last, StructuredData data);

	void SetValue(Money value, UserModel user, MediaSegment segment, StructuredData data);

	/// <summary>
	/// SetValueSet and ApplyValueSet take the same argument but are declared as separate
	/// operations.
	/// </summary>
	void SetValueSet(CacheEntry entry);

	void ApplyValueSet(CacheEntry entry);

	/// <summary>
	/// Adds a MediaSegment to SetValueSet(entry).
	/// </summary>
	void SetValueSet(CacheEntry entry, MediaSegment segment);
}
