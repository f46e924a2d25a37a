/*
 * Holds one promotion entry: id, text, download link and image names, plus Texture2D slots and a
 * click callback. isDone starts false, and ToString prints the link and id.
 */
using System;
using UnityEngine;

namespace ValbeVo
{
    public class PromotionDataVO
    {
        public int id;
        public string title;
        public string description;
        public string download_link;
        public string icon;
        public string img;
        public string banner;

        public Texture2D iconTexture;
        public Texture2D imgTexture;
        public Texture2D bannerTexture;

        public bool isDone;
        public Action<int> clickEvent;
        public PromotionDataVO()
        {
            isDone = false;
        }

        public override string ToString()
        {
            return string.Format("link:{0} id:{1}", download_link, id);
        }
    }
}
