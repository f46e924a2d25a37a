// Stand-in for PlayMaker's Fsm, FsmStateAction and ComponentAction<T> (HutongGames.PlayMaker): runs one state's actions
// through OnEnter, OnUpdate each frame and OnExit, and keeps the events they send. The states and transitions were drawn
// in scenes that do not ship, so every sent event leaves the state, and a state whose actions all finish sends FINISHED.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

namespace HutongGames.PlayMaker
{
    public class Fsm
    {
        static readonly List<Fsm> running = new List<Fsm>();
        static readonly FsmStateAction[] none = new FsmStateAction[0];

        static Fsm()
        {
            Engine.Updated += () =>
            {
                foreach (Fsm fsm in running.ToArray())
                {
                    // An FSM on an object stops with it: skipped while inactive, dropped once destroyed.
                    GameObject go = fsm.GameObject;
                    if ((object)go == null || go && go.activeInHierarchy) fsm.Update();
                    else if (!go) running.Remove(fsm);
                }
            };
            Engine.Resetting += running.Clear;
        }

        public GameObject GameObject { get; private set; }
        public FsmStateAction[] ActiveActions { get; private set; } = none;
        /// <summary>Every event sent, in order (FINISHED included).</summary>
        public readonly List<FsmEvent> SentEvents = new List<FsmEvent>();

        public Fsm(GameObject owner) { GameObject = owner; }

        /// <summary>Leaves the current state and enters one made of these actions, calling OnEnter on each in turn.</summary>
        public void EnterState(params FsmStateAction[] actions)
        {
            ExitState();
            ActiveActions = actions;
            running.Add(this);
            foreach (FsmStateAction action in actions) action.Init(this);
            foreach (FsmStateAction action in actions)
            {
                if (ActiveActions != actions) return;
                Run(action.OnEnter);
            }
            CheckFinished(actions);
        }

        /// <summary>OnUpdate on each action of the state not yet finished; the frame loop calls it once a frame.</summary>
        public void Update()
        {
            FsmStateAction[] actions = ActiveActions;
            foreach (FsmStateAction action in actions)
            {
                if (ActiveActions != actions) return;
                if (!action.Finished) Run(action.OnUpdate);
            }
            CheckFinished(actions);
        }

        public void Event(FsmEvent fsmEvent)
        {
            if (fsmEvent == null) return;
            SentEvents.Add(fsmEvent);
            ExitState();
        }

        public void ExitState()
        {
            FsmStateAction[] actions = ActiveActions;
            ActiveActions = none;
            running.Remove(this);
            foreach (FsmStateAction action in actions) Run(action.OnExit);
        }

        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            if (ownerDefault == null) return null;
            return ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? GameObject : ownerDefault.GameObject.Value;
        }

        void CheckFinished(FsmStateAction[] actions)
        {
            if (ActiveActions != actions || running.IndexOf(this) < 0) return;
            foreach (FsmStateAction action in actions) if (!action.Finished) return;
            Event(FsmEvent.Finished);
        }

        static void Run(Action step)
        {
            try { step(); }
            catch (Exception e) { Debug.LogException(e); }
        }
    }

    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; private set; }
        public GameObject Owner { get { return Fsm != null ? Fsm.GameObject : null; } }
        public bool Finished { get; private set; }

        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }
        public virtual void OnExit() { }
        public void Finish() { Finished = true; }
        public void LogWarning(string text) { Debug.LogWarning(GetType().Name + ": " + text); }

        /// <summary>As the saved FSM gave them: variable fields left unset are blank variables (events stay null).</summary>
        internal void Init(Fsm fsm)
        {
            Fsm = fsm;
            Finished = false;
            foreach (FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(this) == null && (typeof(NamedVariable).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(FsmOwnerDefault)) && !f.FieldType.IsAbstract)
                    f.SetValue(this, Activator.CreateInstance(f.FieldType));
        }
    }

    /// <summary>An action on one component of a target object, cached until the target changes.</summary>
    public abstract class ComponentAction<T> : FsmStateAction where T : Component
    {
        protected GameObject cachedGameObject;
        protected T cachedComponent;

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
