// Stand-in for UnityEngine.Animator (engine stand-in): parameters are kept, Play records the state and its
// start on the frame clock; there are no transitions and nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animator : Behaviour
    {
        static readonly Dictionary<int, string> hashedNames = new Dictionary<int, string>();
        [System.NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "";
        float stateStart;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>A stable hash of the name (FNV-1a); the stand-in remembers the names it hashed.</summary>
        internal static int Hash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            hashedNames[(int)h] = name;
            return (int)h;
        }

        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateStart = Time.time - normalizedTime; }
        public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            Play(hashedNames.TryGetValue(stateNameHash, out string n) ? n : stateNameHash.ToString(), layer, normalizedTime);
        }
        public bool IsInTransition(int layerIndex) { return false; }
        /// <summary>Moves the animator's clock on by deltaTime (the state's time runs on the frame clock already).</summary>
        public void Update(float deltaTime) { stateStart -= deltaTime * speed; }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }

        /// <summary>The state last played; with no clips, a state lasts one second, so normalizedTime is its seconds.</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, (Time.time - stateStart) * speed); }
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;
        readonly float elapsed;
        internal AnimatorStateInfo(string stateName, float elapsed) { this.stateName = stateName ?? ""; this.elapsed = elapsed; }
        public bool IsName(string name) { return stateName == name || stateName.EndsWith("." + name) || name.EndsWith("." + stateName); }
        public int fullPathHash { get { return Animator.Hash(stateName); } }
        public float normalizedTime { get { return elapsed; } }
    }
}
