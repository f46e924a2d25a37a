// Stand-in for PlayMaker's action attributes (HutongGames.PlayMaker), written from the actions' uses: inspector hints
// that the stand-in does not read.
using System;

namespace HutongGames.PlayMaker
{
    /// <summary>The actions name their category by number only ((ActionCategory)46), so no value is named here.</summary>
    public enum ActionCategory { }

    public enum UIHint { Variable }

    public sealed class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(ActionCategory category) { } }

    /// <summary>PlayMaker's own Tooltip; actions whose `using UnityEngine;` sits inside their namespace get Unity's.</summary>
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string text) { } }

    public sealed class RequiredFieldAttribute : Attribute { }

    public sealed class CheckForComponentAttribute : Attribute { public CheckForComponentAttribute(Type type0) { } }

    public sealed class UIHintAttribute : Attribute { public UIHintAttribute(UIHint hint) { } }

    public sealed class HasFloatSliderAttribute : Attribute { public HasFloatSliderAttribute(float minValue, float maxValue) { } }
}
