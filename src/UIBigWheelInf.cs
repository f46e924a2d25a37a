/*
 * Interface through which a big wheel UI opens the shop for an item ID.
 */
using UnityEngine;

public interface UIBigWheelInf {

    void OpenShop(int itemId);
}
