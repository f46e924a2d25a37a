/*
 * Marker attribute with no data, allowed once on a field or property and not inherited.
 */
using System;

[AttributeUsage(
    AttributeTargets.Field | AttributeTargets.Property,
    AllowMultiple = false,
    Inherited = false)]
sealed class SkipRenderAttribute : Attribute
{

    public SkipRenderAttribute()
        : base()
    {

    }

}
