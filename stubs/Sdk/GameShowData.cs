// Stand-in for the GMG push SDK's promotion item (GameShowData); its fields match ValbeVo.PromotionDataVO.
using System;

public class GameShowData
{
    public int id;
    public string title;
    public string description;
    public string downloadUrl;
    public string icon;
    public string img;
    public string banner;
    public Action<int> clickEvt;
}
