using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One marquee light of the guess game. PaoMaDengsBegin gives it a colour index and a start phase
/// (odd lights start lit); once that start-up has finished, each light toggles every flashInterval
/// seconds, so neighbours alternate.
/// </summary>
public class PaoMaDeng : MonoBehaviour
{
    public static string altasname_flash = "daxiao_paomadeng_flash";
    public static string altasname_unflash = "daxiao_paomadeng_unflash";

    public int mStartColorId;
    public bool mStartFlash;
    public float flashInterval = 0.5f;

    private bool mIsFlash;
    private float mTime;

    public bool getStartFlash()
    {
        return mStartFlash;
    }

    /// <summary>
    /// Sets the Point child's sprite to lit or unlit and tints it with this light's colour.
    /// </summary>
    public void ChangeFlash(bool isFlash)
    {
        mIsFlash = isFlash;
        Image point = transform.FindChild("Point").GetComponent<Image>();
        ImageUtil.SetSprite(point, isFlash ? altasname_flash : altasname_unflash);
        point.color = UIGuessManager.SharedUIGuessManager().pmdColorsConfigList[mStartColorId];
    }

    void Update()
    {
        if (PaoMaDengsBegin.instance == null || PaoMaDengsBegin.instance.doingPaoMaDengsBegin)
        {
            mIsFlash = mStartFlash;
            return;
        }
        mTime += Time.deltaTime;
        if (mTime >= flashInterval)
        {
            mTime = 0;
            ChangeFlash(!mIsFlash);
        }
    }
}
