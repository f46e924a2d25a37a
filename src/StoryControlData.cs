/*
 * Holds a story control's local transform, a box given by center and size, and a story ID, and
 * passes each field to a DataSerializer by ref under its name.
 */
using UnityEngine;

public class StoryControlData : IDataSerializable
{
	[DataSerializable]
	public Vector3 localPosition;

	/// <summary>
	/// With no initializer this starts as all zeros, not the identity rotation, until assigned.
	/// </summary>
	[DataSerializable]
	public Quaternion localRotation;

	[DataSerializable]
	public Vector3 localScale;

	[DataSerializable]
	public Vector3 center;

	[DataSerializable]
	public Vector3 size;

	[DataSerializable]
	public int storyID;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("center", ref center);
		dataSerializer.Serialize("size", ref size);
		dataSerializer.Serialize("storyID", ref storyID);
	}
}
