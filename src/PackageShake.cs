using UnityEngine;

/// <summary>
/// 礼包图标每隔interval秒左右摇晃一次，吸引点击。curPackageId是当前显示的礼包
/// </summary>
public class PackageShake : MonoBehaviour
{
	public int curPackageId;
	public float interval = 3f;
	public float shakeTime = 0.5f;
	public float angle = 15f;
	public int shakeCount = 3;

	private float timer = 0f;

	void OnDisable()
	{
		timer = 0f;
		transform.localEulerAngles = Vector3.zero;
	}

	void Update()
	{
		timer += Time.deltaTime;
		if (timer < interval)
			return;
		float t = timer - interval;
		if (t >= shakeTime)
		{
			timer = 0f;
			transform.localEulerAngles = Vector3.zero;
			return;
		}
		// 在shakeTime内摆动shakeCount个来回，幅度逐渐减小
		float z = angle * (1f - t / shakeTime) * Mathf.Sin(t / shakeTime * shakeCount * 2f * Mathf.PI);
		transform.localEulerAngles = new Vector3(0f, 0f, z);
	}
}
