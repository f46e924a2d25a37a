/// <summary>
/// Creates record builders: list-backed ones, empty or from a ValueArray, and map-backed ones,
/// empty or from a given source.
/// </summary>
internal static class ValueFactory2
{

    public static IRecordBuilder CreateNode()
    {
        return new ValueList();
    }

    internal static IRecordBuilder CreateNode(ValueArray category)
    {
        return new ValueList(category);
    }

    public static IRecordBuilder CreateSimpleNode()
    {
        return new MapValue();
    }

    internal static IRecordBuilder CreateNode(am category)
    {
        return new MapValue(category);
    }
}
