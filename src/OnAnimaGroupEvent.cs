/*
 * Declares a callback carrying an LTAnimation target, the intended visibility and four counts.
 */
using DG.Tweening;
using UnityEngine;

public delegate void OnAnimaGroupEvent(LTAnimation target, bool intentToShow, int intros, int outros, int show, int hide); 
