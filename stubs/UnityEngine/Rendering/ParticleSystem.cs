// Stand-in for UnityEngine.ParticleSystem (engine stand-in): play state and settings are kept; no particles are made.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool playing;
        public float duration { get; set; } = 5f;
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Play(bool withChildren) { foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.playing = true; }
        public void Stop() { playing = false; }
        public void Clear() { }
    }
}
