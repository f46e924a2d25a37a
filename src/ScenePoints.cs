/*
 * Serializable route data: a scene name, a speed and an ordered array of point transforms.
 */
using UnityEngine;

[System.Serializable]
public class ScenePoints {
    public string SceneName;
    public float Speed;
    public Transform[] Points;
}
