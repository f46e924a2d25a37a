using System;

internal class ContextArgs<T0> : System.EventArgs where T0 : class, INotifier
{
    private T0 _item;

    internal ContextArgs(T0 item)
    {
        if (item == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582811614));
        }

        SetItem(item);
    }

    public T0 Item()
    {
        return _item;
    }

    private void SetItem(T0 item)
    {
        _item = item;
    }

    public ApiError ToResult()
    {
        if (Item() != null)
        {
            T0 item = Item();
            return item.ErrorStatus();
        }
        return null;
    }
}
