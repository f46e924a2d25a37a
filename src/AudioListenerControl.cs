/*
 * Keeps a static reference to the last instance that woke, so other code can switch the assigned
 * AudioListener on or off.
 */
using UnityEngine;

public class AudioListenerControl : MonoBehaviour {

    public static AudioListenerControl instnace;

    public AudioListener m_AudioListener;
	// Use this for initialization
	void Awake () {

        instnace = this;
	
	}

    public void EnableAudioListener()
    {
        m_AudioListener.enabled = true;
    }
    public void DisableAudioListener()
    {
        m_AudioListener.enabled = false;
    }
}
