// Stand-in for PlayMaker's action attributes (HutongGames.PlayMaker): inspector hints that keep their values.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>The actions name their category by number only ((ActionCategory)46), so no value is named here.</summary>
    public enum ActionCategory { }

    public enum UIHint { Variable }

    public sealed class ActionCategoryAttribute : Attribute
    {
        public readonly ActionCategory Category;
        public ActionCategoryAttribute(ActionCategory category) { Category = category; }
    }

    /// <summary>PlayMaker's own Tooltip; actions whose `using UnityEngine;` sits inside their namespace get Unity's.</summary>
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string Text;
        public TooltipAttribute(string text) { Text = text; }
    }

    public sealed class RequiredFieldAttribute : Attribute { }

    public sealed class CheckForComponentAttribute : Attribute
    {
        public readonly Type Type0;
        public CheckForComponentAttribute(Type type0) { Type0 = type0; }
    }

    public sealed class UIHintAttribute : Attribute
    {
        public readonly UIHint Hint;
        public UIHintAttribute(UIHint hint) { Hint = hint; }
    }

    public sealed class HasFloatSliderAttribute : Attribute
    {
        public readonly float MinValue, MaxValue;
        public HasFloatSliderAttribute(float minValue, float maxValue) { MinValue = minValue; MaxValue = maxValue; }
    }
}
