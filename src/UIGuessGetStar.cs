/*
 * Unity component with one private method whose body is empty.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGuessGetStar : MonoBehaviour
{
    private void CallShakeScreen()
    {
    }
}
