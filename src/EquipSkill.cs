using UnityEngine;

/// <summary>
/// 装备技能的展示镜头：Character.isSkillEquip 为 true 时，CameraFollow 把相机放到 GetCameraPosition 并看向 target
/// </summary>
public class EquipSkill : MonoBehaviour
{
	public static EquipSkill instance;

	// 相机看向的对象，不设时为主角
	public Transform target;

	// 相机在 target 后方的距离和上方的高度，同 CameraFollow 的 distance/height
	public float distance = 6;
	public float height = 3;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	void Start()
	{
		if (target == null && PlayerControl.Instance != null)
			target = PlayerControl.Instance.transform;
	}

	/// <summary>
	/// target 后方 distance、上方 height 处：随 target 的朝向转
	/// </summary>
	public Vector3 GetCameraPosition()
	{
		return target.position - target.forward * distance + Vector3.up * height;
	}
}
