/*
 * A clickable gift icon that, on each enable, picks a random package among those not yet owned
 * whose category still has something to collect, and hides itself if none qualify. The very first
 * click ever grants 500 gold and hides the icon; later clicks open PackagePushUI from the icon's
 * screen position. It also hides when PackageManager reports the offered package as obtained.
 * Float mode plays DOTween animations, while Pingpong mode bounces the icon inside the box spanned
 * by PingpongArea.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ValbeVo;

public class RandomPackageItem : MonoBehaviour
{
    public enum RandomPackageAniType
    {
        Float,
        Pingpong
    }

    public RandomPackageAniType aniType = RandomPackageAniType.Float;

    public Canvas canvas;
    public DOTweenAnimation MoveAni;
    public DOTweenAnimation RotateAni;
    public DOTweenAnimation FloatAni;
    public RectTransform[] PingpongArea;
    public float speed;
    /// <summary>
    /// Bounce limits in world space: x is min x, y max x, z min y, w max y.
    /// </summary>
    private Vector4 Box;
    private Vector2 direction;

    private RectTransform thisTrans;

    /// <summary>
    /// Also used as scratch while RandomPush checks each candidate; holds the pick afterwards.
    /// </summary>
    int PackageID;
    public PayPosCustom FromPage;
    public string prePage;
    public void Awake()
    {
        thisTrans = transform as RectTransform;
    }

    public void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so repeated enables do not add duplicate
        // handlers.
        PackageManager.instance.OnGetPackage.AddListener(OnGetPackage);
        GetComponent<Button>().onClick.AddListener(OnClicked);
        // A new package is drawn on every enable.
        RandomPush();
        if(aniType == RandomPackageAniType.Float)
        {
            RotateAni.DOPlay();
            FloatAni.DOPlay();
        }
        if (aniType == RandomPackageAniType.Pingpong)
        {
            // Box is not reset first, so it keeps its earlier values (all zero the first time) and
            // only widens.
            for(int i=0;i < PingpongArea.Length;i++)
            {
                if(Box.x > PingpongArea[i].position.x)
                {
                    Box.x = PingpongArea[i].position.x;
                }   
                if(Box.y < PingpongArea[i].position.x)
                {
                    Box.y = PingpongArea[i].position.x;
                }  
                if(Box.z > PingpongArea[i].position.y)
                {
                    Box.z = PingpongArea[i].position.y;
                }
                if(Box.w < PingpongArea[i].position.y)
                {
                    Box.w = PingpongArea[i].position.y;
                }
            }
        }
    }
    public void Start()
    {
        if (aniType == RandomPackageAniType.Pingpong)
        {
            // Starts at a random point within half the box range, e.g. Box.x -400 and Box.y 400
            // give an x between -200 and 200; z is set to -2000.
            thisTrans.position = new Vector3(UnityEngine.Random.Range(Box.x * 0.5f, Box.y * 0.5f), UnityEngine.Random.Range(Box.z * 0.5f, Box.w * 0.5f), -2000);
            // Each axis direction is +1 or -1 with equal chance, since the int Range(0, 2) returns
            // 0 or 1.
            direction = new Vector2(UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1, UnityEngine.Random.Range(0, 2) == 1 ? 1 : -1);
        }
    }
    public void OnDisable()
    {
        PackageManager.instance.OnGetPackage.RemoveListener(OnGetPackage);
        GetComponent<Button>().onClick.RemoveListener(OnClicked);
        if (aniType == RandomPackageAniType.Float)
        {
            // Finishes the move tween and pauses the loops; OnEnable plays them again.
            MoveAni.DOComplete();
            RotateAni.DOPause();
            FloatAni.DOPause();
        }
    }

    public void Update()
    {
        if (aniType == RandomPackageAniType.Pingpong)
        {
            // Edges are the rect's offsets from the pivot times world scale: position x 100, rect
            // -50..50 and scale 1 give edges 50..150, so a Box.y of 140 flips direction.x.
            if (thisTrans.position.x + thisTrans.rect.x * thisTrans.lossyScale.x < Box.x ||
                thisTrans.position.x + thisTrans.rect.xMax * thisTrans.lossyScale.x > Box.y)
            {
                direction.x *= -1;
            }
            if (thisTrans.position.y + thisTrans.rect.y * thisTrans.lossyScale.y < Box.z ||
                thisTrans.position.y + thisTrans.rect.yMax * thisTrans.lossyScale.y > Box.w)
            {
                direction.y *= -1;
            }
            // Moves speed units each frame, not scaled by frame time.
            thisTrans.position = thisTrans.position + new Vector3(direction.x * speed, direction.y * speed, 0);
        }
    }

    void OnClicked()
    {
        // isFirstTime writes 0 whenever it is read, so this branch runs only on the first click
        // ever recorded in PlayerUtils.
        if (isFirstTime)
        {
            ItemManager.instance.AddItem(ItemManager.ItemID_Gold, 500);
            UIManager.instance.showAlertTip("恭喜获得金币x500!");
            gameObject.SetActive(false);
        }
        else
        {
           
            // The icon's world position is converted to viewport coordinates, which PackagePushUI
            // uses as the start point of its animations.
            PackagePushUI.showPackagePushUI(PackageID, canvas.worldCamera.WorldToViewportPoint(gameObject.transform.position), FromPage);
            var itemName = ItemManager.instance.GetItem(PackageID).name;
            AldeniaManager.instance.logSender.SendPageLog(false, prePage, "随机礼包_" + itemName, "");
        }
    }

    void RandomPush()
    {
        List<int> list = new List<int>();

        PackageID = ItemManager.ItemID_First_Recharge;
        bool isOn = false;
        if (ItemManager.instance.GetItem(PackageID).Count > 0)
        {
            isOn = false;
        }
        else
        {
            isOn = false;
            if (GameDataManager.getCurrentChannel() != GameChannel.TanSuo)
            {
                List<int> giftlist = PackageManager.instance.getPackageConfig(PackageID).getGiftItemID();
                foreach (int id in giftlist)
                {
                    if (ItemManager.instance.GetItem(id).Count <= 0)
                    {
                        isOn = true;
                        break;
                    }
                }
            }
        }
        // Each candidate below joins the list only when its package item count is zero and its
        // collection of roles, pets, riders or weapons is not complete.
        PackageID = ItemManager.ItemID_JueSeChaoShiLi_Bear;
        if (ItemManager.instance.GetItem(PackageID).Count > 0)
        {
            isOn = false;
        }
        else
        {
            isOn = !RoleManager.instance.isAllRoleGot();
        }
        if (isOn)
        {
            list.Add(PackageID);
        }

        PackageID = 123;
        if (ItemManager.instance.GetItem(PackageID).Count > 0)
        {
            isOn = false;
        }
        else
        {
            isOn = !PetManager.instance.IsAllPetGot();
        }
        if (isOn)
        {
            list.Add(PackageID);
        }

        PackageID = ItemManager.ItemID_WuQiChaoShiLi_Rider;
        if (ItemManager.instance.GetItem(PackageID).Count > 0)
        {
            isOn = false;
        }
        else
        {
            isOn = !RiderManager.instance.isAllRiderGot();
        }
        if (isOn)
        {
            list.Add(PackageID);
        }

        PackageID = 131;
        if (ItemManager.instance.GetItem(PackageID).Count > 0)
        {
            isOn = false;
        }
        else
        {
            isOn = !WeaponManager.instance.isAllWeaponGot();
        }
        if (isOn)
        {
            list.Add(PackageID);
        }

        if (list.Count <= 0)
        {
            gameObject.SetActive(false);
            return;
        }
        // Uniform pick; the int Range excludes list.Count.
        PackageID = list[UnityEngine.Random.Range(0, list.Count)];
    }

    public bool isFirstTime
    {
        get
        {
            // Defaults to 1 when the key has never been saved.
            bool isFirst = PlayerUtils.GetInt("FistTimeGetRandomPackage", 1) == 1 ? true : false;
            // Saving 0 on every read makes the getter one-shot: the first read returns true, every
            // later read false.
            PlayerUtils.Save("FistTimeGetRandomPackage", 0);
            return isFirst;
        }
    }

    private void OnGetPackage(int packageId, bool isTimeLimited)
    {
        // Hides the icon when the package just obtained is the one it currently offers.
        if (packageId == PackageID)
        {
            gameObject.SetActive(false);
        }
    }
}
