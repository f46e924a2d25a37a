/*
 * Holds the key-value parameters passed between panels, each panel's entry and exit animation
 * settings, and the operator applied to the current panel on a jump. GetInAni and GetOutAni fall
 * back to the project-wide defaults when the bundle's own animation cannot execute.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 封装页面传入及当前页面属性的变量
/// </summary>
public class Bundle {
	private Dictionary<string, object> param = null;

	private PanelAniParam mOutAniParam = null;

	public bool useInAni = false;

    /// <summary>
    /// 进入动画播放过程中的过渡状态是否允许修改面板状态
    /// </summary>
	public bool allowVisiableChangeAtAniState = true;
	/// <summary>
	/// 面板关闭时是否使用反向动画退出
	/// true:  按进入时的动画反向执行的动画退出
	/// false: 使用退出动画
	/// </summary>
	public bool isRevertAniOnClose = false;
	private PanelAniParam mInAniParam = null;

	public bool useOutAni = false;

	/// <summary>
	/// 未定义 and 无 sit below 隐藏, 销毁 and 动画_重置, which the panel tests with greater-than comparisons,
	/// so reordering the enum changes that behaviour.
	/// </summary>
	public PanelOperator panelOperator = PanelOperator.未定义;

    public enum PanelOperator {
        未定义,
        无,
        隐藏,
        销毁,
        动画_重置,
    }

	public Bundle() {
		param = new Dictionary<string, object>();
        mInAniParam = new PanelAniParam(true);
        mOutAniParam = new PanelAniParam(false);
    }
	
	public PanelAniParam AnimationIn {
		get {
			return mInAniParam;
		}
		
		internal set {
			mInAniParam = value;
		}
	}
	
	public PanelAniParam AnimationOut {
		get {
			return mOutAniParam;
		}
		
		internal set {
			mOutAniParam = value;
		}
	}
	
	/**
	 * 只能在程序集内访问，用于判断，并取得展示动画参数
	 */
	internal PanelAniParam GetInAni() {
		
		if (AnimationIn.CanExecute()) {
			return AnimationIn;
		}
		
		return ProjectUISettings.Param.AnimationIn;
	}
	
	/**
	 * 只能在程序集内访问，用于判断，并取得退出动画参数
	 */
	internal PanelAniParam GetOutAni() {
		
		if (AnimationOut.CanExecute()) {
			return AnimationOut;
		}
		
		return ProjectUISettings.Param.AnimationOut;
	}
	
	//-------------------------------------------------------------
	
	public bool HasParam(string key) {
		return param != null && param.ContainsKey(key);
	}

	public T GetParam<T>(string key, T defaultVal) {
		if (HasParam(key)) {
			// The cast throws when the stored value is not a T, and a missing key returns
			// defaultVal.
			return (T) param[key];
		}
		return defaultVal;
	}

	public void AddParam<T>(string key, T value) {
		param[key] = value;
	}
}
