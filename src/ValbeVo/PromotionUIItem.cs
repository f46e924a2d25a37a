/*
 * Pairs a UI Transform with a Vector2, serializable for Unity.
 */
using System;
using UnityEngine;

namespace ValbeVo
{
    [Serializable]
    public class PromotionUIItem
    {
        public Transform rectTrans;
        public Vector2 nonePos;
    }
}
