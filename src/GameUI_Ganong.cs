/*
 * Runs a tap-to-fill minigame. While it is active, each new touch on Android or each left mouse
 * press in the Windows editor spawns a copy of a particle effect and adds addValuePerClick to the
 * progress bar, until the bar reaches 1. Every frame, Update pulses the fire icon between unit
 * scale and a target scale. Both the target scale and the pulse period are interpolated from the
 * current progress, so the icon swells larger and throbs faster as the bar fills. StartGanong
 * shows the game and resets its state. isFull ends the game: it plays a scale-up before hiding if
 * the bar filled, hides at once otherwise, and returns whether the bar filled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameUI_Ganong : MonoBehaviour
{
    public Image FireIcon;
    public ProgressBar progress;
    public Button button;
    public ParticleSystem particle;
    /// <summary>
    /// With the default of 0.15, six clicks reach 0.9 and the seventh reaches 1.05, which marks the
    /// bar full.
    /// </summary>
    public float addValuePerClick = 0.15f;

    public float Scale_MaxScale;
    public float Scale_InitScale;
    public float Scale_MinDuration;
    public float Scale_InitDuration;
    Vector3 scaleValue;
    float scaleDuration;
    float passedScaleDuration;
    bool direction;
    private bool _isFull;
    private bool _isEnd;

    public void OnEnable()
    {

    }

    public void OnDisable()
    {

    }

    public void StartGanong()
    {
        gameObject.SetActive(true);
        init();
    }

    void init()
    {
        progress.CurrentValue = 0;
        direction = true;
        FireIcon.transform.localScale = Vector3.one;
        passedScaleDuration = 0;
        _isFull = false;
        _isEnd = false;
    }

    void OnButtonClicked()
    {
        // Once the bar is full, further clicks neither spawn effects nor add progress.
        if (_isFull) return;

        var newEffect = Instantiate<GameObject>(particle.gameObject);
        newEffect.SetActive(true);
        // The copy is parented beside the template before its world position and rotation are
        // copied, so it appears exactly where the template sits.
        newEffect.transform.parent = particle.transform.parent;
        newEffect.transform.position = particle.transform.position;
        newEffect.transform.rotation = particle.transform.rotation;
        newEffect.transform.localScale = Vector3.one;

        progress.CurrentValue += addValuePerClick;
    }

    void Update()
    {
        if (Application.platform == RuntimePlatform.Android )
        {
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    OnButtonClicked();
                }
            }
        }else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                OnButtonClicked();
            }
        }

        // After isFull sets _isEnd, the pulse stops writing localScale, so the end DOScale tween
        // on FireIcon is not overwritten each frame.
        if (_isEnd)
        {
            return;
        }

        if (!_isFull)
        {

            if (progress.CurrentValue >= 1.0f)
            {
                _isFull = true;
            }
        }

        passedScaleDuration += Time.deltaTime;

        scaleValue = Vector3.one * Mathf.Lerp(Scale_InitScale, Scale_MaxScale, (progress.CurrentValue));
        scaleDuration = Mathf.Lerp(Scale_InitDuration, Scale_MinDuration, progress.CurrentValue);
        // This reduces to passedScaleDuration / scaleDuration; for example, 0.25 seconds into a
        // 0.5 second pulse gives 0.5, the midpoint of the current swing.
        float percent = 1.0f - (scaleDuration - passedScaleDuration) / scaleDuration;

        FireIcon.transform.localScale = Vector3.Lerp(direction ? Vector3.one : scaleValue, direction ? scaleValue : Vector3.one, percent);

        // Each time a swing completes, the direction flips and the timer restarts, so the icon
        // alternates between growing and shrinking.
        if ((percent >= 1.0f) || (percent <= 0))
        {
            direction = direction ? false : true;
            passedScaleDuration = 0f;
        }
    }

    public bool isFull()
    {
        // _isEnd is set before anything else so the pulse freezes immediately; closeUI clears both
        // flags when the UI hides.
        _isEnd = true;
        if (_isFull)
        {
            var playerBuff = DG.Tweening.DOTween.Sequence();

            playerBuff.Append(FireIcon.transform.DOScale(3, 0.2f).SetEase<Tweener>(Ease.Linear).OnComplete(() =>
            {
                closeUI();
            }));
        }
        else
        {
            closeUI();
        }
        return _isFull;
    }

    void closeUI()
    {
        _isEnd = false;
        _isFull = false;
        this.gameObject.SetActive(false);
    }

}
