/*
 * Marks a mode as selected or not by setting the alpha of all child graphics, inactive ones
 * included, and the object's scale. Selected means alpha 1 and scale 1; otherwise the alpha and
 * scale fields are used.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetModeSelectedEffect : MonoBehaviour {

    public bool DefaultSelect;
    public float alpha;
    public float scale;

    MaskableGraphic[] graphics;

    void Start()
    {
        graphics = gameObject.GetComponentsInChildren<MaskableGraphic>(true);
        setEffect(DefaultSelect);
    }

    void setAlpha(float alphaValue)
    {
        foreach (var item in graphics)
        {
            // Only alpha changes; each graphic keeps its own RGB.
            item.color = new Color(item.color.r, item.color.g, item.color.b,alphaValue);
        }
    }

    public void setEffect(bool isSelect)
    {
        setAlpha(isSelect?1:alpha);
        this.transform.localScale = Vector3.one * (isSelect ? 1 : scale);
    }
}
