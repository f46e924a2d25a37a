// Stand-in for DOTween's DOTweenAnimation component: no scene or prefab here sets up its tween (its inspector fields are
// all unset), so it holds none and DOPlay and the like do nothing.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DOPlay() { }
        public void DOPause() { }
        public void DORewind() { }
        public void DORestart() { }
        public void DOComplete() { }
        public void DOPlayById(string id) { }
        public void DORestartById(string id) { }
    }
}
