/*
 * Serializable bundle of tuning numbers, object references and an animation clip, grouped as one
 * value that can be edited in the inspector. It holds data only and has no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerResultData
{
    public float upSpeed = 15;
    public float flySpeed = 15;
    public float gravity = 15;
    public float accTime = 0.7f;
		
    public GameObject  newPrefab;
    public Transform  bounceTarget;
    public Transform  bounceStart;
		
    public Transform  openMechanism1;
    public Transform  openMechanism2;
    public Transform  openMechanism3;
    public Transform  openMechanism4;
    public int mechanismCount;
    public GameObject[] pickupTrigger;
    public ObstacleAnimClip triggerAnimClip = new ObstacleAnimClip();
}
