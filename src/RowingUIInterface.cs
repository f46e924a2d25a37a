/*
 * Contract for store purchases by id or Item, and main-camera access.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public interface RowingUIInterface
{
	void PayBuyStoreGoods(int goodsId);
	void PayBuyStoreGoods(Item goodsId);
	Camera GetMainCamera();
}
