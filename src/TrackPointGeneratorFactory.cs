using System.Collections.Generic;

/// <summary>
/// 每种截面生成方式一个共用的生成器
/// </summary>
public static class TrackPointGeneratorFactory
{
    private static Dictionary<TrackPointGeneratorType, TrackPointGenerator> generators = new Dictionary<TrackPointGeneratorType, TrackPointGenerator>();

    public static TrackPointGenerator GetGenerator(TrackPointGeneratorType type)
    {
        TrackPointGenerator generator;
        if (!generators.TryGetValue(type, out generator))
        {
            generator = new TrackPointGenerator(type);
            generators[type] = generator;
        }
        return generator;
    }
}
