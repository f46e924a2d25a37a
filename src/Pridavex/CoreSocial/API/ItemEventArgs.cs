/*
 * Event data carrying a runner and a required, non-null record node; the base is always told that
 * the runner is not running.
 */
using System;

internal sealed class ItemEventArgs : RunnerStateEventArgs
{
  private IRecordNode _item;

  public ItemEventArgs(IListManager runner, IRecordNode item)
      : base(runner, false)
  {
    if (item == null)
    {
      throw new ArgumentNullException(StringTable2.Get(-582800492));
    }

    SetItem(item);
  }

  public IRecordNode Item()
  {
    return _item;
  }

  private void SetItem(IRecordNode value)
  {
    _item = value;
  }
}
