/*
 * Builds a label from one Image per character, each showing the sprite named spriteName plus that
 * character, laid out in a row. CreateLabel rebuilds it from scratch and is reached from the
 * context menu, ShowContent and OnWizardUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class UI_SpriteLabel : MonoBehaviour {

    public string spriteName;

    public string mText = "";

    public enum AlignmentType
    {
        left = 0,
        center = 1,
        right = 2,
    }

    public AlignmentType alignment = AlignmentType.left;

    public GameObject imagePrefab;

    public int xSpace;

    [ExecuteInEditMode]
    public void CreateLabel()
    {
        // A null text returns before clearing, so the glyphs already built stay.
        if (mText == null)
        { 
            return;
        }

        // Clears the previous glyphs first so each rebuild starts from an empty parent.
        transform.DeleteAllChild();
        char[] CharArray = mText.ToCharArray();

        for (int i = 0; i < CharArray.Length; i++)
        {
            string c = CharArray[i].ToString();
            if (c == "")
            {
                continue;
            }

            GameObject copy = GameObject.Instantiate<GameObject>(imagePrefab);
            copy.transform.parent = transform;
            copy.transform.localPosition = Vector3.zero;
            copy.transform.localScale = Vector3.one;
            copy.transform.localRotation = Quaternion.identity;

            Image comp = copy.GetComponent<Image>();
            // For example spriteName "num_" with text "12" loads sprites "num_1" and "num_2".
            ImageUtil.SetSprite(comp, spriteName + c);

            // Children are named by their index in the text.
            comp.gameObject.name = i + "";

            if (alignment == AlignmentType.left)
            {
                // One step is xSpace plus the glyph's own width; left alignment puts the first
                // glyph at 0 and grows to the right.
                comp.transform.localPosition = new Vector3(i * (xSpace + comp.rectTransform.rect.width), 0, 0);
            }
            else if (alignment == AlignmentType.center)
            {
                // Centre offset: with 3 characters the first glyph sits at (0 - 1) step widths,
                // the last at 1.
                comp.transform.localPosition = new Vector3(((i - (CharArray.Length - 1) / 2f)) * (xSpace + comp.rectTransform.rect.width), 0, 0);
                
            }
            else if (alignment == AlignmentType.right)
            {
                // Right alignment puts the last glyph at 0: with 3 characters the positions are
                // -2, -1 and 0 steps.
                comp.transform.localPosition = new Vector3(((i - CharArray.Length + 1 )) * (xSpace + comp.rectTransform.rect.width), 0, 0);
            }
        }
    }

    void OnWizardUpdate()
    {
        CreateLabel();
    }

    [ContextMenu("显示文字")]
    public void ShowLabel()
    {
        CreateLabel();
    }

    //设置一个通用的显示内容接口
    public void ShowContent(string content)
    {
        // Storing the text means later context-menu rebuilds show the same content.
        mText = content;
        
        CreateLabel();
    }
}
