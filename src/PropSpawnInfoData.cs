/*
 * Holds one prop spawn's local position, rotation and scale, spawn ID, duration, collider radius,
 * show rate and visibility flag, and hands each field to a DataSerializer under its own string
 * key.
 */
using UnityEngine;

public class PropSpawnInfoData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public int spawnID;

	[DataSerializable]
	public float duration;

	[DataSerializable]
	public float colliderRadius = 1f;

	[DataSerializable]
	public float showRate = 1f;

	[DataSerializable]
	public bool isShow = true;

	/// <summary>
	/// Each field goes by ref with a key equal to its name, so the serializer can read the value or
	/// write a new one into it.
	/// </summary>
	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("spawnID", ref spawnID);
		dataSerializer.Serialize("duration", ref duration);
		dataSerializer.Serialize("colliderRadius", ref colliderRadius);
		dataSerializer.Serialize("showRate", ref showRate);
		dataSerializer.Serialize("isShow", ref isShow);
	}
}
