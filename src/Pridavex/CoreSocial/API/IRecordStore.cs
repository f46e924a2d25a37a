/*
 * Record store that reads, finds, opens and creates ArchiveItem records by name or from another
 * ArchiveItem, with a record-changed handler pair.
 */
using System;


internal interface IRecordStore : INotifier
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void AddRecordChangedHandler(System.EventHandler<ContextArgs<IRecordStore>> handler);

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
	void RemoveRecordChangedHandler(System.EventHandler<ContextArgs<IRecordStore>> handler);

	ArchiveItem ReadRecord();

	ArchiveItem FindRecord(string name);

	/// <summary>
	/// offset is a uint, so it cannot be negative; the two overloads differ only in naming the base
	/// record by item or by name.
	/// </summary>
	ArchiveItem ReadRecordAt(ArchiveItem item, uint offset);

	ArchiveItem ReadRecordAt(string name, uint offset);

	ArchiveItem FindRecord(ArchiveItem item);

	ArchiveItem OpenRecord(string name);

	ArchiveItem OpenRecord(ArchiveItem item);

	ArchiveItem CreateRecord(string name);
}
