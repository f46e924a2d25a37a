/*
 * Holds a static instance assigned in Awake and nothing else.
 */
using UnityEngine;

public class BossControlManager : MonoBehaviour {
	public static BossControlManager instance;
	void Awake()
	{
		instance = this;
	}
}
