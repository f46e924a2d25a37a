/// <summary>
/// A FileChannel built with one fixed looked-up string.
/// </summary>
internal sealed class DefaultStep : FileChannel
{

    internal DefaultStep()
        : base(StringTable2.Get(-582791287))
    {
    }
}
