/*
 * Makes the attached Image pulse like a "breath" by looping its scale forever. Each loop shrinks
 * from maxScale to minScale over InDuration, then grows back over OutDuration. The sequence is
 * rebuilt each time the component is enabled and killed on disable, and disabling also leaves the
 * scale at one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ButtonBreathEffect : MonoBehaviour {
    private Image image;
    public float minScale = 0.9f;
    public float maxScale = 1f;
    public float InDuration;
    public float OutDuration;
    private Sequence s;
    private Tweener twn;

    void Awake()
    {
        image = GetComponent<Image>();
    }
    public void OnEnable()
    {
        if (s != null)
        {
            s.Kill(false);
            s = null;
        }
        s = DOTween.Sequence();
        // Setting the scale to maxScale first makes the first shrink start from the top of the
        // range, which is where each loop ends.
        image.transform.localScale = new Vector3(maxScale, maxScale, maxScale);

        twn = image.transform.DOScale(new Vector3(minScale, minScale, minScale), InDuration).OnComplete(() =>
        {
            image.transform.localScale = new Vector3(minScale, minScale, minScale);
        });
        s.Append(twn);
        twn = image.transform.DOScale(new Vector3(maxScale, maxScale, maxScale), OutDuration).OnComplete(() =>
        {
            image.transform.localScale = new Vector3(maxScale, maxScale, maxScale);
        });
        s.Append(twn);
        s.SetLoops(-1);
    }
    public void OnDisable()
    {
        image.transform.localScale = Vector3.one;
        s.Kill(false);
        s = null;
    }


    [ContextMenu("刷新")]
    void reSet()
    {
        OnEnable();
    }

    // Update is called once per frame
    void Update () 
    {
	
	}
}
