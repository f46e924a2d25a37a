/*
 * Holds an enemy container's local transform, its ID and four float settings, and hands each to a
 * DataSerializer under a fixed string key.
 */
using UnityEngine;

public class EnemyContainerData : IDataSerializable
{
    [DataSerializable]
    public Vector3 localPosition;
    [DataSerializable]
    public Quaternion localRotation;
    [DataSerializable]
    public Vector3 localScale;

    [DataSerializable]
    public int containerID;

    [DataSerializable]
    public float activeDistance;
    [DataSerializable]
    public float keepDuration;
    [DataSerializable]
    public float keepDistance;
    [DataSerializable]
    public float keepSpeed;

    public void Serialize(DataSerializer dataSerializer)
    {
        // Each field is passed by ref, so the serializer can assign it as well as read it;
        // changing a key string changes the name that field is serialized under.
        dataSerializer.Serialize("localPosition", ref localPosition);
        dataSerializer.Serialize("localRotation", ref localRotation);
        dataSerializer.Serialize("localScale", ref localScale);
        dataSerializer.Serialize("containerID", ref containerID);
        dataSerializer.Serialize("activeDistance", ref activeDistance);
        dataSerializer.Serialize("keepDuration", ref keepDuration);
        dataSerializer.Serialize("keepDistance", ref keepDistance);
        dataSerializer.Serialize("keepSpeed", ref keepSpeed);
    }
}

/// <summary>
/// Adds nothing to the generic default factory; it only fixes the type to EnemyContainerData.
/// </summary>
public class EnemyContainerFactory : DefaultDataSerializableFactory<EnemyContainerData>
{
}
