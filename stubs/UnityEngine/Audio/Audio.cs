// Stand-in for UnityEngine.AudioSource and AudioListener (engine stand-in): play state, clip, volume, mute and position
// are kept; a clip that does not loop plays for its length on the frame clock; no sound is made.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool playing;
        float started, pausedTime;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float pitch { get; set; } = 1f;
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;

        float Rate { get { return Mathf.Max(Mathf.Abs(pitch), 1e-5f); } }
        float Length { get { return clip != null ? clip.length : 0f; } }
        public bool isPlaying { get { return playing && clip != null && (loop || (Time.time - started) * Rate < Length); } }
        /// <summary>Seconds into the clip (wrapping when it loops).</summary>
        public float time
        {
            get
            {
                if (!playing) return pausedTime;
                float t = (Time.time - started) * Rate;
                return Length <= 0f ? 0f : loop ? t % Length : Mathf.Min(t, Length);
            }
            set { if (playing) started = Time.time - value / Rate; else pausedTime = value; }
        }
        public void Play() { playing = true; started = Time.time - pausedTime / Rate; pausedTime = 0f; }
        public void Stop() { playing = false; pausedTime = 0f; }
        public void Pause() { if (playing) { pausedTime = time; playing = false; } }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        /// <summary>As Unity: a "One shot audio" object plays the clip there and is destroyed after its length.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip != null ? clip.length : 0f);
        }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}
