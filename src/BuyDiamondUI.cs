/*
 * Runs a singleton popup that offers to buy an item when diamonds are short. Show opens the panel,
 * stores the listener, pauses the game if it was running, and looks up the price and diamond cost
 * for the item tied to the chosen type. On confirm, a supplied listener takes over; otherwise
 * PaymentManager runs the purchase and calls PayResult. On success, PayResult spends the diamonds,
 * grants the items and tells GameRunPanel to use the prop. Closing either notifies the listener or
 * restores the paused game.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BuyDiamondUI : MonoBehaviour
{
    private const string Name = "BuyDiamondAlertView";
    public static BuyDiamondUI instance;
    public BuyDiamondType type = default(BuyDiamondType);
    private int nums = 0;
    public Text info;
    private OnConfirmPaymentListener mListener;
    public int requestCode;
    private int m_costNumber;
    /// <summary>
    /// Records whether ShowPage found the game running and paused it, so OnClose resumes only a
    /// game this panel paused.
    /// </summary>
    private bool flag = false;

    void Awake()
    {
        instance = this;
    }

    public static void Show(int requestCode, BuyDiamondType type, OnConfirmPaymentListener listener = null, int depth = 500)
    {
        // The later lines dereference instance, which is set only in Awake, so the panel must have
        // been created by the time ShowPanel returns.
        UIManager.instance.ShowPanel(Name, depth);
        instance.mListener = listener;
        instance.ShowPage(requestCode, type);
    }

    public static void Hide()
    {
        if (instance != null && instance.gameObject.activeSelf)
            UIManager.instance.HidePanel(Name, false);
    }

    private void ShowPage(int requestCode, BuyDiamondType type)
    {
        // This is an assignment, not a comparison: flag takes the running state, and the pause
        // runs only when that state is true.
        if (flag = BRAREDORInterface.instance.IsGameRunState())
        {
            BRAREDORInterface.instance.SaveGameStateAndPause();
        }
        this.requestCode = requestCode;
        this.type = type;
        Refresh();
    }

    private void Refresh()
    {
        switch (type)
        {
            case BuyDiamondType.Type_d20_magnet4:
                info.text = "钻石不足，是否立即购买？";
                // nums is the amount passed to StartBuyItem, and m_costNumber is the diamond count
                // PayResult deducts; both come from the same pay config entry.
                nums = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.Magnet).price).priceInLess;
                m_costNumber = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.Magnet).price).priceInDiamond;
                break;
            case BuyDiamondType.Type_d20_shield4:
                info.text = "钻石不足，是否立即购买？";
                nums = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.Shield).price).priceInLess;
                m_costNumber = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.Shield).price).priceInDiamond;
                break;
            case BuyDiamondType.Type_DoubleCoin:
                info.text = "钻石不足，是否立即购买？";
                nums = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.DoubleCoin).price).priceInLess;
                m_costNumber = PayConfigManager.getPayConfig(ItemManager.instance.GetItem(ItemID.DoubleCoin).price).priceInDiamond;
                break;
            // The default case sets only the text, so nums and m_costNumber keep the values from
            // the previous Show.
            default:
                info.text = "钻石不足，是否立即购买？";
                break;
        }

    }

    public void OnClose()
    {
        // A listener takes precedence: when one is set, it gets OnCancel and the game state is
        // left to it, even if flag is true.
        if (instance != null && instance.gameObject.activeSelf)
        {
            UIManager.instance.HidePanel(Name, false);
            if (instance.mListener != null)
            {
                instance.mListener.OnCancel();
            }
            else
            {
                if (flag)
                {
                    BRAREDORInterface.instance.ReverseGameState();
                }
            }
        }
    }

    public void OKButtonClick()
    {
        // The panel is not hidden here in either branch; with a listener, closing it is up to that
        // listener.
        if (mListener != null)
        {
            mListener.OnConfirm();
        }
        else
        {
			PaymentManager.instance.StartBuyItem(
	            requestCode, 
	            1, 
	            nums, 
	            new CallBack_Void_BII(PayResult)
			);
        }
    }

    /// <summary>
    /// cid and param2 are not read; the outcome depends only on isPayOk and on the diamond
    /// deduction succeeding.
    /// </summary>
    public void PayResult(bool isPayOk, int cid, int param2)
    {
        if (isPayOk)
        {
            // Items are granted only if the deduction succeeds; otherwise the panel stays open.
            // The game state is not restored on this path.
            if (ItemManager.instance.UseItem(ItemID.Diamond, m_costNumber))
            {
                switch (type)
                {
                    case BuyDiamondType.Type_d20_magnet4:
                        // The purchase grants 5 magnets, 5 shields or 3 double coins, and
                        // GameRunPanel is asked to use one of them at once.
                        ItemManager.instance.AddItem(ItemID.Magnet, 5);
                        UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.Magnet);
                        break;
                    case BuyDiamondType.Type_d20_shield4:
                        ItemManager.instance.AddItem(ItemID.Shield, 5);
                        UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.Shield);
                        break;
                    case BuyDiamondType.Type_DoubleCoin:
                        ItemManager.instance.AddItem(ItemID.DoubleCoin, 3);
                        UIManager.instance.GetPanel("GameRunPanel").SendMessage("UseProp", PropType.DoubleCoin);
                        break;
                }
                
                UIManager.instance.HidePanel(Name, false);
            }
        }
    }
}
