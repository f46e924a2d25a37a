/*
 * Loads one game promotion on iOS and spreads its icon or banner over every RawImage in imgList.
 * Init asks GMGSDK for promotion data, copies the first entry into a PromotionDataVO and starts a
 * coroutine that downloads the icon, banner and detail image in that order. After each texture
 * arrives, a callback updates imgList and hasPromotion according to btnType and logs a display.
 * Awake sets the static instance and caches PromotionManager, which OnBtnClick uses on iOS to open
 * the detail UI or the promotion link.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace ValbeVo
{
    /// <summary>
    /// 推广按钮
    /// PromotionBtns.instance(静态实例)
    /// Init() (初始化加载)
    /// OnBtnClick(按钮事件)
    /// </summary>
    public class PromotionBtns : MonoBehaviour
    {
        /// <summary>
        /// Only chooses what a click opens; hasPromotion ignores it.
        /// </summary>
        [HowinInspectorLabel("拥有详情")] public bool hasDetail = false;
        /// <summary>
        /// When false, imgList is left untouched.
        /// </summary>
        [HowinInspectorLabel("是否使用推送Texture")] public bool usePromotionTex = true;
        [HowinInspectorLabel("位置")] public PromotionPos pos;

        /// <summary>
        /// ICON uses the icon texture; every other value uses the banner.
        /// </summary>
        [HowinInspectorLabel("类型")] public PromotionType btnType;
        public PromotionUIItem[] uiItems;
        /// <summary>
        /// Null until Init's SDK callback builds it, so off iOS it stays null.
        /// </summary>
        PromotionDataVO data = null;
        /// <summary>
        /// Recomputed after each texture download.
        /// </summary>
        public bool hasPromotion = false;

        PromotionManager mgr;

        const int ERROR_COUNT = 3;
        //最多重试拿数据次数
        PromotionDataVO[] datas;

        /// <summary>
        /// Each entry gets the same texture and is activated; an empty list shows nothing.
        /// </summary>
        public List<RawImage> imgList;

        static PromotionBtns _instance;

        /// <summary>
        /// Returns the last PromotionBtns whose Awake ran, or null before any has.
        /// </summary>
        public static PromotionBtns instance
        {
            get { return _instance; }
        }

        public void Init()
        {
            // Promotion is loaded only on iOS; OnBtnClick checks the same so data is never used
            // when it was never loaded.
            if (!DataController.Is_IOS)
            {
                return;
            }

            // A null or empty list, or CheckIsPromotion returning false, returns without touching
            // data or hasPromotion.
            GMGSDK.GetGamePromotionData(true, 0, (_list) =>
            {
                if(_list==null)
                {
                    return;
                }
                
                Debug.LogError("PromotionBtn Init _list.Count :"+_list.Count);
                if (_list.Count > 0)
                {
                    if (!PromotionManager.instance.CheckIsPromotion())
                        return;
                    Debug.LogError("id:" + _list[0].id);
                    Debug.LogError("data:" + _list[0]);
                    var gamePromotionData = _list[0];
                    //下载资源
                    data = new PromotionDataVO {
                        id = gamePromotionData.id,
                        title = gamePromotionData.title,
                        description = gamePromotionData.description,
                        download_link = gamePromotionData.downloadUrl,
                        icon = gamePromotionData.icon,
                        img = gamePromotionData.img,
                        banner = gamePromotionData.banner,
                        clickEvent = gamePromotionData.clickEvt
                    };
                    var tempData = data;
                    // The coroutine fills textures on tempData, the same object as data, so the
                    // callback sees them through data.
                    StartDownImg(tempData, () =>
                    {
                        Debug.LogError("Down Image Complete");
                        if (btnType == PromotionType.ICON)
                        {
                            // Every image in imgList gets the same texture; a null list entry
                            // would throw.
                            if (data.iconTexture != null && usePromotionTex)
                            {
                                // The count is read on each callback run, so images added to
                                // imgList before a later download are filled as well.
                                var count = imgList.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    imgList[i].texture = data.iconTexture;
                                    imgList[i].gameObject.SetActive(true);
                                }
                            }
                            // hasPromotion depends only on the texture, not on usePromotionTex or
                            // hasDetail.
                            if (data.iconTexture == null)
                            {
                                hasPromotion = false;
                            }
                            else
                            {
                                hasPromotion = true;
                            }
                        }
                        else
                        {
                            // Worked case: the first callback follows the icon, so a banner button
                            // sets false; the one after the banner sets true, and the img callback
                            // keeps it true.
                            if (data.bannerTexture != null && usePromotionTex)
                            {
                                var count = imgList.Count;
                                for (int i = 0; i < count; i++)
                                {
                                    imgList[i].texture = data.bannerTexture;
                                    imgList[i].gameObject.SetActive(true);
                                }
                            }
                            if (data.bannerTexture == null)
                            {
                                hasPromotion = false;
                            }
                            else
                            {
                                hasPromotion = true;
                            }
                        }
                        // A display log is sent on each callback run, so up to three times per
                        // Init.
                        GMGSDK.SendGamePromotionLog((int)pos, data.id);
                    });
                }
            });
        }

        /// <summary>
        /// Each PromotionBtns that wakes overwrites _instance; mgr is cached for OnBtnClick.
        /// </summary>
        void Awake()
        {
            _instance = this;
            mgr = PromotionManager.instance;
        }

        /// <summary>
        /// On iOS, data can still be null if the button is clicked before the SDK callback has run.
        /// </summary>
        public void OnBtnClick()
        {
            if (!DataController.Is_IOS)
            {
                return;
            }
            if (hasDetail)
            {
                PromotionDetailUI.OpenUI(pos, data);
            }
            else
            {
                mgr.OpenUrl(pos, data);
            }
        }

        /// <summary>
        /// The coroutine belongs to this component, so Unity stops it if the GameObject is
        /// deactivated or destroyed.
        /// </summary>
        public void StartDownImg(PromotionDataVO tempData, Action call = null)
        {
            StartCoroutine(DownImgLater(tempData, call));
        }

        /// <summary>
        /// An image that fails every attempt leaves its texture field null and skips call, so the
        /// next image starts right away.
        /// </summary>
        public IEnumerator DownImgLater(PromotionDataVO tempData, Action call = null)
        {
            var data = tempData;

            // count-- > 0 runs the body for 3, 2 and 1, which gives three attempts when every one
            // fails.
            int count = ERROR_COUNT;

            // Each image gets up to ERROR_COUNT tries; a texture 32 pixels wide or narrower counts
            // as a failure and is retried.
            while (count-- > 0)
            {
                var icon = new WWW(data.icon);
                // Yielding the WWW suspends the coroutine until the request finishes, successful
                // or not.
                yield return icon;
                Debug.LogError(" error " + icon.error + "icon " + data.icon);
                if (string.IsNullOrEmpty(icon.error))
                {
                    if (icon.texture != null && icon.texture.width > 32)
                    {
                        data.iconTexture = icon.texture;
                        if (call != null)
                        {
                            call();
                        }
                        Debug.LogError("获取到贴图：" + data.icon);

                        break;
                    }
                }
                // A failed or rejected attempt disposes its request before the next try.
                icon.Dispose();
                icon = null;
            }


            // The counter is reset, so the banner gets its own three attempts.
            count = ERROR_COUNT;
            while (count-- > 0)
            {
                var banner = new WWW(data.banner);
                yield return banner;
                Debug.LogError(" error " + banner.error + "Banner " + data.banner);
                if (string.IsNullOrEmpty(banner.error))
                {
                    if (banner.texture != null && banner.texture.width > 32)
                    {
                        data.bannerTexture = banner.texture;
                        if (call != null)
                        {
                            call();
                        }
                        Debug.LogError("获取到banner" + data.banner);
                        break;
                    }
                }
                banner.Dispose();
                banner = null;
            }

             // The img texture is loaded even though this class shows only icon or banner.
             count = ERROR_COUNT;
            while (count-- > 0)
            {
                // The variable is named banner, but this loop loads the detail image into
                // imgTexture.
                var banner = new WWW(data.img);
                yield return banner;
                Debug.LogError(" error " + banner.error + "Banner " + data.img);
                if (string.IsNullOrEmpty(banner.error))
                {
                    if (banner.texture != null && banner.texture.width > 32)
                    {
                        data.imgTexture = banner.texture;
                        if (call != null)
                        {
                            call();
                        }
                        Debug.LogError("获取到img" + data.img);
                        break;
                    }
                }
                banner.Dispose();
                banner = null;
            }

            // Set once all three loops have ended, whether or not any texture was stored.
            data.isDone = true;
        }

    }
}
