/*
 * Shows a floating damage number: a static helper creates the prefab from Resources once,
 * instantiates it under a parent at a world position, and sets the text. On enable, a DOTween
 * sequence drifts the text up with a random sideways offset, pops its scale up and back, and fades
 * the group. Update destroys the object after destroyDelay seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowDamageAmount : MonoBehaviour
{
    public Text text;
    public CanvasGroup group;
    public Color color;
    public float randomOffset;

    public float destroyDelay = 0.3f;
    public float MoveY = 20f;
    public float offsetY = 0f;
    public float formalScaleSize = 0.7f;
    public float maxScaleSize = 1.5f;
    /// <summary>
    /// These four fractions are parts of destroyDelay; with 0.3 s, the scale rises over 0 to 0.06
    /// s, settles over 0.06 to 0.15 s, and the fade runs from 0.15 to 0.3 s.
    /// </summary>
    [Range(0f, 1f)]
    public float scaleStartTime = 0f;
    [Range(0f, 1f)]
    public float scaleResumeTime = 0.2f;
    [Range(0f, 1f)]
    public float scaleResumeEndTime = 0.5f;
    [Range(0f, 1f)]
    public float fadeStartTime = 0.5f;

    private static GameObject Damage;
    private float destroyTime;
    private Vector3 targetPosition;
    private float aniOffsetX;
    private Color clearColor;

    public void Awake()
    {
        clearColor = color;
        clearColor.a = 0f;
    }

    void OnEnable()
    {
        // The sideways drift is a random value in [-MoveY, MoveY] scaled by randomOffset; e.g.
        // MoveY 20 and randomOffset 0.5 give at most ten units either way.
        aniOffsetX = Random.Range(-MoveY, MoveY) * randomOffset;
        destroyTime = Time.time + destroyDelay;
        DOTween.Sequence()
            .Append(text.transform.DOLocalMove(new Vector3(aniOffsetX, MoveY, 0f), destroyDelay))
            .Insert(scaleStartTime * destroyDelay, DOTween.Sequence()
                .Append(text.transform.DOScale(maxScaleSize, (scaleResumeTime - scaleStartTime) * destroyDelay))
                .Append(text.transform.DOScale(formalScaleSize, (scaleResumeEndTime - scaleResumeTime) * destroyDelay)))
            .Insert(fadeStartTime * destroyDelay, DOTween.To(() => group.alpha, x => group.alpha = x, 0f, destroyDelay * (1f - fadeStartTime)));
    }

    void Update()
    {
        // The timer lasts as long as the move tween, so the object is removed when the animation
        // ends.
        if (Time.time >= destroyTime)
        {
            Destroy(gameObject);
        }
    }

    public static void createShowDamageAmount(Transform ParentTra, Vector3 pos, float damage)
    {
        // The prefab is loaded once and reused across all later calls.
        if (Damage == null)
        {
            Damage = Resources.Load("UI/currentUI/Items/DamageCount") as GameObject;
        }
        GameObject damageObj = Instantiate(Damage);
        damageObj.transform.parent = ParentTra;
        damageObj.transform.position = pos;
        // Init runs after Instantiate, so the tween started in OnEnable is already running when
        // the text is set; damage is cut to an int, so 12.9 shows as 12.
        damageObj.GetComponent<ShowDamageAmount>().Init(pos, (int)damage);
    }

    void Init(Vector3 pos, int damage)
    {
        targetPosition = pos + Vector3.up * offsetY;
        text.text = damage.ToString();
    }
}
