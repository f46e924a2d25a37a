// Stand-in for PlayMaker's FSM variables and events (HutongGames.PlayMaker): values that actions read and write.
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public abstract class NamedVariable
    {
        public string Name = "";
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

    public class FsmMaterial : FsmObject
    {
        public new Material Value { get { return base.Value as Material; } set { base.Value = value; } }
    }

    public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

    /// <summary>The FSM's owner, or another object where OwnerOption says so.</summary>
    public class FsmOwnerDefault
    {
        public OwnerDefaultOption OwnerOption;
        public FsmGameObject GameObject = new FsmGameObject();
    }

    public class FsmEvent
    {
        public static readonly FsmEvent Finished = new FsmEvent("FINISHED");
        public string Name { get; private set; }
        public FsmEvent(string name) { Name = name; }
        public override string ToString() { return Name; }
    }
}
