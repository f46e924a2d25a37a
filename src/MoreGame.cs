/*
 * Shows a more-games button only when the payment SDK exists and reports more games; otherwise the
 * object deactivates itself in Awake. IsShow, when assigned, displays that flag. Clicks reach the
 * SDK only between OnEnable and OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;


public class MoreGame : MonoBehaviour
{
    public Button MoreGameButton;
    public Text IsShow;
    public void Awake()
    {
        if (PaymentManager.instance.paymentSdk != null)
        {
            this.gameObject.SetActive(PaymentManager.instance.paymentSdk.haveMoreGame());
            if(IsShow != null)
            {
            IsShow.text = PaymentManager.instance.paymentSdk.haveMoreGame().ToString();
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
     
    }

    public void OnEnable()
    {
        MoreGameButton.onClick.AddListener(StartMore);
    }

    public void OnDisable()
    {
        MoreGameButton.onClick.RemoveListener(StartMore);
    }
    public void StartMore()
    {
        PaymentManager.instance.paymentSdk.startMoreGame();
    }
}
