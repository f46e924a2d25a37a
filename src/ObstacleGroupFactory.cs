using Data;

/// <summary>
/// No overrides; everything comes from the generic base factory.
/// </summary>
public class ObstacleGroupFactory : DefaultDataSerializableFactory<ObstacleGroupData>
{

}
