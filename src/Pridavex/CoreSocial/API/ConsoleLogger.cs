/*
 * Sends each log entry's message to the Unity console, skipping entries with an empty message and
 * sending entries that carry an exception to the error log instead.
 */
using UnityEngine;

internal sealed class ConsoleLogger : IItemProvider
{

    public ConsoleLogger()
        : base()
    {
    }

    string IItemProvider.Prefix()
    {
        return StringTable2.Get(-582794281);
    }

    void IItemProvider.Write(LogEntry entry)
    {
        if (string.IsNullOrEmpty(entry.GetMessage()))
        {
            return;
        }
        if (entry.GetException() != null)
        {
            Debug.LogError(entry.GetMessage());
            return;
        }
        Debug.Log(entry.GetMessage());
    }
}
