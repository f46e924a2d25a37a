/*
 * Loads images by URL for RawImages or callbacks, and caches downloads as PNG files named by the
 * URL's hash code under the persistent data path. Each request joins a per-URL list. A coroutine
 * then downloads the URL or reads the cached file. When it finishes, every waiting RawImage gets
 * the texture, every waiting callback is invoked, and that URL's list is removed. Awake must run
 * first because it sets the path, the static instance and both dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class FileLoader : MonoBehaviour {

    private String path = "";
    /// <summary>
    /// Pending RawImages per URL; repeat requests for one URL are appended to the same list.
    /// </summary>
    private Dictionary<String, List<RawImage>> textureList = null;
    private Dictionary<String, List<LoadImgCallback>> methodList = null;

    //单例
    public static FileLoader instance = null;

    /// <summary>
    /// 时机加载完毕后回调
    /// </summary>
    public delegate void LoadImgCallback(Texture tex);

    private LoadImgCallback callback;

    private RawImage imgTexture;

    /// <summary>
    /// 设置显示资源的方式 1：设置图片，2：执行回调函数
    /// </summary>
    private LoadOverResault loadOverResault;

    /// <summary>
    /// Each call starts its own load even when the URL is already pending; the first load to finish
    /// serves and clears the whole list, so later completions find no entry.
    /// </summary>
    public void loadAsyncImage(String url, RawImage _imgTexture)
    {
        loadOverResault = LoadOverResault.SET;
        imgTexture = _imgTexture;
        if (!textureList.ContainsKey(url))
        {
            List<RawImage> imgList = new List<RawImage>();
            imgList.Add(_imgTexture);
            textureList.Add(url, imgList);
        }
        else
        {
            textureList[url].Add(_imgTexture);
        }
        loadImg(url);
    }

    public void loadAsyncImage(String url, LoadImgCallback _callback)
    {
        loadOverResault = LoadOverResault.CALLBACK;
        callback = _callback;
        if (!methodList.ContainsKey(url))
        {
            List<LoadImgCallback> tmpList = new List<LoadImgCallback>();
            tmpList.Add(_callback);
            methodList.Add(url, tmpList);
        }
        else
        {
            methodList[url].Add(_callback);
        }
        loadImg(url);
    }

    private void loadImg(String url)
    {
        // The cache check relies on string.GetHashCode returning the same value for a URL across
        // runs.
        if (!File.Exists(path + url.GetHashCode()))
        {
            StartCoroutine(downloadImg(url));
        }
        else
        {
            StartCoroutine(loadLocalImg(url));
        }
    }

    private IEnumerator downloadImg(String url)
    {
        WWW www = new WWW(url);
        yield return www;
        Texture2D img = www.texture;
        if (string.IsNullOrEmpty(www.error) && img.LoadImage(www.bytes))
        {
            byte[] data = img.EncodeToPNG();
            File.WriteAllBytes(path + url.GetHashCode(), data);
        }
        onImgLoadComplete(img, url);
    }

    private IEnumerator loadLocalImg(String url)
    {
        // The cached file is read back through WWW using a file URL.
        string localFile = "file:///" + path + url.GetHashCode();
        WWW www = new WWW(localFile);
        yield return www;
        onImgLoadComplete(www.texture, url);
    }

    private void onImgLoadComplete(Texture img, String url)
    {
        if (textureList.ContainsKey(url))
        {
            List<RawImage> rawImgList = null;
            // Keys are copied first because entries are removed during the loop, which would break
            // enumeration of the dictionary itself.
            List<string> keys = new List<string>(textureList.Keys);
            foreach (var itemKey in keys)
            {
                string key = itemKey.ToString();
                if (key == url)
                {
                    if (textureList[key] != null)
                    {
                        rawImgList = textureList[key];
                        foreach (RawImage item in rawImgList)
                        {
                            if (item != null)
                                item.texture = img;
                        }
                    }
                    textureList.Remove(key);
                }
            }
        }
        if (methodList.ContainsKey(url))
        {
            List<LoadImgCallback> callList = null;
            List<string> callKeys = new List<string>(methodList.Keys);
            foreach (var itemKey in callKeys)
            {
                string key = itemKey.ToString();
                if (key == url)
                {
                    if (methodList[key] != null)
                    {
                        if (methodList[key] != null)
                        {
                            callList = methodList[key];

                            foreach (LoadImgCallback item in callList)
                            {
                                if (item != null)
                                    item.Invoke(img);
                            }
                        }
                        methodList.Remove(key);
                    }
                }
            }
        }
    }

    void Awake()
    {
        path = Application.persistentDataPath + "/ImageCache/";
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        // Calls through FileLoader.instance before this Awake runs find null.
        instance = this;
        textureList = new Dictionary<String, List<RawImage>>();
        methodList = new Dictionary<string, List<LoadImgCallback>>();
    }
}
