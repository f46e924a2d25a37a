/*
 * Holds a road mode switch's local transform, a box given by center and size, and an integer road
 * type, passing each to a DataSerializer by ref under its name.
 */
using UnityEngine;

public class SwitchRoadModeData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public Vector3 center;

	[DataSerializable]
	public Vector3 size;

	/// <summary>
	/// Kept as a plain int, with no range check, and starts at 0 until assigned.
	/// </summary>
	[DataSerializable]
	public int roadType;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("center", ref center);
		dataSerializer.Serialize("size", ref size);
		dataSerializer.Serialize("roadType", ref roadType);
	}
}
