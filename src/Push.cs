using System;
using System.Collections.Generic;
using UnityEngine;
using UCommonModule;

/// <summary>
/// Holds no state: every method fetches the implementation from
/// JALDELIXControl.QUARORIOControl.getPushImpl() at call time and forwards its arguments unchanged.
/// </summary>
internal class Push
{

    /** 
	 * 推广接口：返回一个游戏推广列表;该方法首次调用会触发单例的初始化
	 * param: isOnlyOne 是否只显示推广一条组图;
	 * param: positioin 给予该位置回传日志统计;
	 * param:_onGotDatas回调参数数组中数据类型GameShowData,如果isOnlyOne=true数组size大于1为单图详情，其他类型详情请参考接入文档
	 */
    public void GetGamePromotionData(Boolean isOnlyOne, int positioin, Action<List<GameShowData>> _onGotDatas)
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().GetGamePromotionData(isOnlyOne, positioin, _onGotDatas);
    }

    /** 推广接口：发送游戏推广日志 所有点击事件统一回调*/
    public void SendGamePromotionLog(int position, int adId)
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().SendGamePromotionLog(position, adId);
    }

    /**
	 * 推广接口：调用跳转游戏
	 * param:data 运营资源对象，可以直接调用GetGamePromotionData获取
	 * param:position 统计位置回传,传入广告位置请参考文档最上面广告位置表
	 */
    public void CallPushEvent(GameShowData data, int position)
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().CallPushEvent(data, position);
    }

    /** 推广接口：设置是否为会员 会员不会显示广告*/
    public void SetIsVIP(Boolean isVIP)
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().SetIsVIP(isVIP);
    }


    /** 广告接口：显示插屏或者积分墙*/
    internal void ShowAdAndVideo(int position, Action<Boolean, PushType, AdPlayResultCode, int> _callback)
    {
        // Every call logs the position at error level before forwarding, so this shows up in
        // error-filtered logs.
        Debug.LogError("ShowAdAndVideo>>>" + position);
        JALDELIXControl.QUARORIOControl.getPushImpl().ShowAdAndVideo(position, _callback);
    }

    /** 广告接口：显示Banner,切记显示banner需要退出应用则关掉*/
    public void ShowBanner(int position, String bgColor_argb, bool bottom, Action<bool> _callback)
    {//bottom 底 Banner底部显示,上 Banner顶部显示
        JALDELIXControl.QUARORIOControl.getPushImpl().ShowBanner(position, bgColor_argb, bottom, _callback);
    }

    /**
	 * 广告接口：获取Banner高度
	 * 预留适配接口 方便调整 UI布局适配
	 */
	public int GetBannerHeight(){
		return JALDELIXControl.QUARORIOControl.getPushImpl().GetBannerHeight ();
	}

	/**
	 * 广告接口：检查是否拥有某种广告方式
	 * param type : 需要检查的广告类型
	 * return : true : 如果可以播放的广告类型，并且可以播放
	 */
	public Boolean hasAdType(PushType type){
		return JALDELIXControl.QUARORIOControl.getPushImpl ().hasAdType (type);
	}

	/**
	 * 广告接口：检查当天是否能播放某种类型的广告
	 * param pos : 广告类型
	 * param type : 显示方式
	 */
	public Boolean canPlayToday(int pos, PushType type){
		return JALDELIXControl.QUARORIOControl.getPushImpl ().canPlayToday(pos,type);
	}


	/**
	 * 广告接口：检查奖励视频是否能视频
	 * callback 返回检查结果
	 * 
	 * 注意： 在平台有接口的设备上返回true不代表是实际的结果，需要观察视频播放方法返回值来作为最后的结果
	 */
	internal void isVideoReady(Action<Boolean> callback){
		// The answer arrives through the callback rather than a return value, so callers must not
		// rely on it being set when this method returns.
		JALDELIXControl.QUARORIOControl.getPushImpl().isVideoReady(callback);
	}

	/**
	 * 广告接口：检查该广告是否加载完成
	 * position : 广告位
	 * callback ： 加载结果回调
	 */
	internal void isAdReady(int position, Action<Boolean> callback){
		JALDELIXControl.QUARORIOControl.getPushImpl ().isAdReady (position,callback);
	}


    /// <summary>
    /// Arguments, including bgColor (default 0), are passed through unchanged to the
    /// implementation.
    /// </summary>
    public void ShowNative(int position, int x, int y, int height, Action<bool> _callback, int bgColor = 0)// bgColor=0x00000000
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().ShowNative(position, x, y, height, _callback, bgColor);
    }
    public void HideNative()
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().HideNative();
    }

    //隐藏banner 广告主动调取 用于退出游戏等无界面操作 需要隐藏banner操作；
    public void HideBanner()
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().HideBanner();
    }

    //判断banner广告是否在显示
    public bool HasBannerShow()
    {
        return JALDELIXControl.QUARORIOControl.getPushImpl().HasBannerShow();
    }

    /**
	 * 更多游戏接口：检查是否能进行更多游戏
	 */
    public bool canShowMoreGame()
    {
        return JALDELIXControl.QUARORIOControl.getPushImpl().canShowMoreGame();
    }
    /**
	 * 更多游戏接口：开始进行更多游戏
	 */
    public void startMoreGame()
    {
        JALDELIXControl.QUARORIOControl.getPushImpl().startMoreGame();
    }
    /**
	 * 视频接口：获取视频信息
	 */
    public string getVideoPosInfo()
    {
        // This error is logged on every call, but the implementation's value is still returned, so
        // callers keep working.
        Debug.LogError("由于该方法在不同平台的实现不一样，请改用checkCanDisplayVideoEnter方法调用");
        return JALDELIXControl.QUARORIOControl.getPushImpl().getVideoPosInfo();
    }
    /**
* 视频接口：检查视频入口显示数据
*/
    public Boolean checkCanDisplayVideoEnter(int position)
    {
        // The implementation method has a different name, checkCanVideoShow; keep the two in step
        // when renaming either.
        return JALDELIXControl.QUARORIOControl.getPushImpl().checkCanVideoShow(position);
    }
}
