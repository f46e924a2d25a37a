/*
 * Serializable tuning for one melon throw: trigger distance, tilt cap, slow-motion band, cut limit
 * and coins per cut.
 */
using UnityEngine;
[System.Serializable]
public class CuterProperty
{
	public AudioClip cutSound;

	public float throwDistance = 70;
	public float throwHeight = 17;
	public float slowStartDistance = 22;
	public float slowEndDistance = 10;
	
	public int cutCount = 10;
	public int dropCoinPerCut = 5;
}
