/*
 * Pairs a bottom button state with its Item; as a struct, it is copied on assignment.
 */
using UnityEngine;

public struct UIMainBottomButtonData
{
    public UIMainBottomButtonType type;
    public Item item;
}
