/*
 * Keeps a static, process-wide name-to-sprite cache built from every AtlasMap asset under the
 * Resources path "UI/Atals/". Loading is lazy: a name lookup tries the cache first, runs LoadAll
 * on a miss and retries once. Folder and prefix queries load up front. Sprite names act as global
 * keys across all atlases.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图片管理工具类
/// </summary>
public static class ImageUtil
{
    static List<AtlasMap> atlasMapCache = new List<AtlasMap>();
    /// <summary>
    /// When two atlases hold sprites with the same name, the atlas loaded later overwrites the
    /// earlier entry.
    /// </summary>
    static Dictionary<string, __ImageCache> imageCache = new Dictionary<string, __ImageCache>();
    static bool HasLoaded = false;

    internal static void LoadAll()
    {
        // After one successful load with a non-empty cache, this returns at once, so a name
        // missing then stays missing on retry. No atlases are rescanned.
        if (HasLoaded && imageCache.Count > 0)
            return;
        float t1 = Time.realtimeSinceStartup;
        //读取UI/Atals路径下的所有图集
        AtlasMap[] files = Resources.LoadAll<AtlasMap>("UI/Atals/");
        if (files == null || files.Length == 0)
        {
            Log.w("在Images下面没有找到图片资源");
            return;
        }
        //清理之前图集里的所有图片信息，更新到新的图集里图片
        if (files.Length > 0)
        {
            // Only the atlas list is cleared; imageCache keeps older entries and has them
            // overwritten by name.
            atlasMapCache.Clear();
        }
        //将图集里的图片存在Dictionary中
        foreach (var file in files)
        {
            atlasMapCache.Add(file);
            foreach (var sprite in file.Sprites)
            {
                if (sprite == null)
                    continue;
                imageCache[sprite.name] =
                    new __ImageCache() { spriteName = sprite.name, sprite = sprite };
            }
        }
        float t2 = Time.realtimeSinceStartup;
        Log.d("加载图片资源，使用了 " + (t2 - t1) + "s");
        HasLoaded = true;
    }

    // 根据参数Image name替换Image的图片
    public static void SetSprite(this Image image, string spriteName)
    {
        __ImageCache img = null;
        imageCache.TryGetValue(spriteName, out img);
        if (img == null)
        {
            LoadAll();
            imageCache.TryGetValue(spriteName, out img);
        }
        if (img == null)
        {
            Log.w("在Images文件夹下面没有找到:" + spriteName + "的图片资源,尝试更新图片资源或者检查是否资源丢失");
            // A missing name clears the image rather than leaving its previous sprite.
            image.sprite = null;
        }
        else
        {
            image.sprite = img.sprite;
        }
    }

    public static bool HasImage(string imageName)
    {
        // Can trigger a full LoadAll on a cache miss.
        return GetSprite(imageName) != null;
    }

    /// <summary>
    /// 根据图片名获取图片
    /// </summary>
    /// <param name="imageName">图片名称</param>
    /// <returns>指定图片名的Sprite</returns>
    public static Sprite GetSprite(string imageName)
    {
        __ImageCache img = null;
        imageCache.TryGetValue(imageName, out img);
        if (img == null)
        {
            LoadAll();
            imageCache.TryGetValue(imageName, out img);
        }
        if (img != null)
        {
            return img.sprite;
        }
        return null;
    }

    public static List<Sprite> GetSpritesAt(string folderName)
    {
        LoadAll();
        foreach (var atlas in atlasMapCache)
        {
            // Returns the first atlas whose mAtalsName matches exactly, or null when none does.
            if (atlas.mAtalsName == folderName)
            {
                return atlas.Sprites;
            }
        }
        return null;
    }

    public static List<Sprite> GetSpriteWithPrefix(string prefix)
    {
        List<Sprite> tempList = new List<Sprite>();
        LoadAll();
        using (var e = imageCache.Keys.GetEnumerator())
        {
            while (e.MoveNext())
            {
                // Result order follows dictionary key enumeration, not atlas order.
                if (e.Current.StartsWith(prefix))
                {
                    tempList.Add(imageCache[e.Current].sprite);
                }
            }
        }
        return tempList;
    }
}

internal class __ImageCache
{
    public string spriteName;
    public Sprite sprite;
}
