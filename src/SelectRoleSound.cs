/*
 * Serializable wrapper holding an array of audio clips as one inspector field.
 */
using System;
using UnityEngine;

[Serializable]
public class SelectRoleSound {
	public AudioClip[] selectSound;
}
