/*
 * At Start, greys out a button when AwlaysGray is set or DataController asks for grey buttons. It
 * swaps the image material for DataController's grey material, optionally destroys the text's
 * Outline, and recolours the text. It checks once only.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetButtonToGray : MonoBehaviour
{
    public bool AwlaysGray = false;
    public Image images;
    public Text texts;
    public bool isRemoveTextOutlineEffct = true;

    void Start()
    {
        if (AwlaysGray || DataController.instance.isChangeButtonGray())
        {
            // images must be assigned; texts may be left empty.
            images.material = DataController.instance.grayMaterial;
            if (texts != null)
            {
                if (isRemoveTextOutlineEffct)
                {
                    if (texts.GetComponent<Outline>() != null)
                    {
                        Destroy(texts.GetComponent<Outline>());
                    }
                }

                texts.color = DataController.instance.grayTextColor;
            }
        }
    }
}
