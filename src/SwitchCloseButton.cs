/*
 * On Start, rearranges a dialog's buttons by switchType and flags from DataController. Type 0
 * always hides the confirm button and moves cancel into its place, with an optional delayed
 * fade-in. Type 1 either shows ButtonConfirm as a proxy that invokes TargetButtonConfirm's click
 * and hides the target, or keeps the target and hides the proxy.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 用于自动切换普通的logo，手指logo（可用于普通按钮消失，手指logo按钮出现等情况）
/// </summary>
public class SwitchCloseButton : MonoBehaviour {
    public Button ButtonConfirm;
    public Button ButtonCancel;

    public Button TargetButtonConfirm;


    public int switchType = 0;

    void Start () 
    {
        if (switchType == 0)
        {
            if (DataController.instance.isAdvancedSwitchClose())
            {
                ButtonConfirm.gameObject.SetActive(false);
                ButtonCancel.transform.position = ButtonConfirm.transform.position;
                // Cancel stays unclickable and fully transparent until the one-second fade begins
                // after a two-second delay, when OnStart makes it clickable.
                ButtonCancel.interactable = false;
                ButtonCancel.image.color = new Color(1,1,1,0);
                ButtonCancel.image.DOFade(1, 1).SetDelay(2).OnStart(() =>
                {
                    ButtonCancel.interactable = true;
                });
            }
            else
            {
                ButtonCancel.transform.position = ButtonConfirm.transform.position;
                ButtonConfirm.gameObject.SetActive(false);
            }
        }
        if (switchType == 1)
        {
            if (DataController.instance.isAdvancedSwitchClose_LevelResult())
            {
                ButtonConfirm.gameObject.SetActive(true);
                ButtonConfirm.onClick.AddListener(()=> 
                    {
                        TargetButtonConfirm.onClick.Invoke();
                    });
                TargetButtonConfirm.gameObject.SetActive(false);
            }
            else
            {
                TargetButtonConfirm.gameObject.SetActive(true);
                ButtonConfirm.gameObject.SetActive(false);
            }
        }
	}
}
