// Stand-in for PlayMaker's Fsm, FsmStateAction and ComponentAction<T> (HutongGames.PlayMaker), written from the calls of
// the game's FSM actions and their tests, not the plug-in. A state is a list of actions: entering it calls OnEnter on each,
// then each frame OnUpdate on each not finished. Every event sent is kept; one that Transitions names enters that next
// state once the action that sent it returns. The states were drawn in scenes that do not ship: the caller gives them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        static readonly List<Fsm> running = new List<Fsm>();

        static Fsm()
        {
            Engine.Updated += () =>
            {
                foreach (Fsm fsm in running.ToArray())
                {
                    try { fsm.Run(fsm.state, a => { if (!a.Finished) a.OnUpdate(); }); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            };
            Engine.Resetting += running.Clear;
        }

        readonly GameObject owner;
        FsmStateAction[] state, next;
        /// <summary>Every event sent, in order.</summary>
        public readonly List<FsmEvent> SentEvents = new List<FsmEvent>();
        /// <summary>The state (its actions) that an event leads to; an event not named here leaves the state as it is.</summary>
        public readonly Dictionary<FsmEvent, FsmStateAction[]> Transitions = new Dictionary<FsmEvent, FsmStateAction[]>();

        public Fsm(GameObject owner) { this.owner = owner; }

        public void EnterState(params FsmStateAction[] actions)
        {
            if (!running.Contains(this)) running.Add(this);
            state = actions;
            foreach (FsmStateAction action in actions) { action.Fsm = this; action.Finished = false; }
            Run(actions, a => a.OnEnter());
        }

        /// <summary>The step on each action in turn, until one sends an event that leads to another state.</summary>
        void Run(FsmStateAction[] actions, Action<FsmStateAction> step)
        {
            foreach (FsmStateAction action in actions)
            {
                step(action);
                if (next == null) continue;
                FsmStateAction[] to = next;
                next = null;
                EnterState(to);
                return;
            }
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent == null) return;
            SentEvents.Add(fsmEvent);
            Transitions.TryGetValue(fsmEvent, out next);
        }

        /// <summary>The owner: no FSM here names another object.</summary>
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault) { return ownerDefault != null ? owner : null; }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        public bool Finished { get; internal set; }

        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public void Finish() { Finished = true; }
        public void LogWarning(string text) { Debug.LogWarning(GetType().Name + ": " + text); }
    }

    /// <summary>An action on one component of a target object, cached until the target changes.</summary>
    public abstract class ComponentAction<T> : FsmStateAction where T : Component
    {
        GameObject cachedGameObject;
        T cachedComponent;

        /// <summary>The cached component under the names the actions use it by (ComponentAction of Animation, of Renderer).</summary>
        protected T animation { get { return cachedComponent; } }
        protected T renderer { get { return cachedComponent; } }

        protected bool UpdateCache(GameObject go)
        {
            if (go == null) return false;
            if (cachedComponent == null || cachedGameObject != go)
            {
                cachedComponent = go.GetComponent<T>();
                cachedGameObject = go;
                if (cachedComponent == null) LogWarning("Missing component: " + typeof(T).FullName + " on: " + go.name);
            }
            return cachedComponent != null;
        }
    }
}
