using System;

internal sealed class ContentBinding : ContextArgs<IMessageNotifier>
{
    private ResourceEntry _binding;
    private string _text;

    internal ContentBinding(IMessageNotifier notifier, ResourceEntry binding)
        : base(notifier)
    {
        if (binding == null)
        {
            throw new ArgumentNullException(StringTable2.Get(-582808060));
        }

        SetBinding(binding);
    }

    public ResourceEntry Binding()
    {
        return _binding;
    }

    private void SetBinding(ResourceEntry binding)
    {
        _binding = binding;
    }

    public string Text()
    {
        return _text;
    }

    public void SetText(string text)
    {
        _text = text;
    }
}
