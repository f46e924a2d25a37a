/*
 * Three player states, Player_01 to Player_03, valued 0 to 2 in declaration order.
 */
using UnityEngine;

[AddComponentMenu("UrbanReignSystem/Animation/Animations")]
public enum playerStates
{
    Player_01,
    Player_02,
    Player_03
}
