/*
 * Pulses an Image's alpha while enabled, fading linearly to 0.2 over 0.6 seconds, then back to 1
 * over 1.2 seconds, in a loop. Disabling kills the loop and restores opaque white.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ImageFadeInOut : MonoBehaviour {
    public Image pic;
    Tweener mTween;
    Sequence mSeq;
    float mDuration = 0.6f;
    float mOutDuration = 1.2f;
	// Use this for initialization
	void Start () {
	
	}
    public void OnEnable()
    {
        DoAni();
    }
    public void OnDisable()
    {
        KillAni();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void DoAni()
    {
        // Falls back to the Image on this object when none is assigned.
        if (pic == null)
            pic = GetComponent<Image>();
        mSeq = DOTween.Sequence();
        mTween = pic.DOFade(0.2f, mDuration).SetEase(Ease.Linear);
        mSeq.Append(mTween);
        mTween = pic.DOFade(1, mOutDuration);
        mSeq.Append(mTween);
        mSeq.SetLoops(-1);
    }
    public void KillAni()
    {
        mSeq.Kill(false);
        mSeq = null;
        mTween = null;
        pic.color = Color.white;
    }
}
