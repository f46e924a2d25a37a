// Stand-in for PlayMaker's FSM variables and events (HutongGames.PlayMaker), written from the actions' calls: values that
// actions read and write, set as the inspector would.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        /// <summary>Set where the inspector left the field at "None".</summary>
        public bool IsNone;
    }

    public class FsmFloat : NamedVariable
    {
        public float Value;
        public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
    }

    public class FsmInt : NamedVariable
    {
        public int Value;
        public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
    }

    public class FsmString : NamedVariable
    {
        public string Value = "";
        public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
    }

    public class FsmGameObject : NamedVariable
    {
        public GameObject Value;
        public static implicit operator FsmGameObject(GameObject value) { return new FsmGameObject { Value = value }; }
    }

    public class FsmObject : NamedVariable
    {
        public Object Value;
    }

    public class FsmMaterial : FsmObject { }

    /// <summary>The FSM's owner as the target of an action.</summary>
    public class FsmOwnerDefault { }

    public class FsmEvent
    {
        public string Name { get; private set; }
        public FsmEvent(string name) { Name = name; }
    }
}
