using UnityEngine.Events;

namespace ValbeVo
{
    //获得礼包的回调
    //参数1：itemID，
    //参数2：bool值，true=限时礼包，false=普通礼包
    public class OnGetPacakageEvent : UnityEvent<int,bool>
    {
    }
}
