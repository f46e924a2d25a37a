using UnityEngine;

/// <summary>
/// Level record for one tutorial tip trigger zone (TutorialShowTip): transform, trigger center and
/// size, and the tip's text and show time.
/// </summary>
public class TutorialShowData : IDataSerializable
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

	[DataSerializable]
	public string textString;

	[DataSerializable]
	public float showTime = 2.0f;

	public void Serialize(DataSerializer dataSerializer)
	{
		dataSerializer.Serialize("localPosition", ref localPosition);
		dataSerializer.Serialize("localRotation", ref localRotation);
		dataSerializer.Serialize("localScale", ref localScale);
		dataSerializer.Serialize("center", ref center);
		dataSerializer.Serialize("size", ref size);
		dataSerializer.Serialize("textString", ref textString);
		dataSerializer.Serialize("showTime", ref showTime);
	}
}
