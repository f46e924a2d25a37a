/*
 * Base for UI panels that UIManager drives through OnCreate, OnResume, OnPause and OnClose, with
 * per-panel parameters kept in a Bundle that is created on first use. StartPanelForResult writes a
 * request code, a reference to this panel and the target name into the target's bundle, then asks
 * UIManager to show the target. The target reads these back in OnResume. When the target later
 * pauses with a positive request code, it passes its resultCode to the opener's OnPanelResult.
 * finish and StartPanelForResult choose an exit animation, either a reversed entry animation or
 * the configured exit one, and hide or destroy the panel through UIManager once that animation
 * reports back.
 */
using UnityEngine;
using System;

/// 页面基类
/// 1、页面中大量创建了ui控件时 容易引起重新创建该面板 导致获取到的ui控件null 所以这样的面板暂时不要设置销毁条件
public abstract class BaseLTPanel : BaseLTMonoBehaviour
{
	// ！！！bool 是否需要记录页面浏览日志
	public bool needSendPageLog = false;
	// ！！！int 记录该界面某个状态显示的次数
	public int panelShownTimes = 0;
	
	private const string requestCodeParamKey = "BASIC_REQ_CODE";
	private const string fromPanelParamKey = "BASIC_FROM_PANEL";
	private const string panelNameParamKey = "BASIC_PANEL_NAME";
	
	// ！！！以下接口方便面板管理接口的调用
	internal const string isEnablePanelParamKey = "BASIC_IS_ENABLE";
	internal const string panelZOrderParamKey = "BASIC_Z_ORDER";


	/// <summary>
	/// Null until OnCreate, SetBundle or GetBundle assigns it, and GetBundle creates an empty one
	/// on demand.
	/// </summary>
	private Bundle mBundle = null; //私有字段，不暴露出来
	
	public AudioClip mShowClip;
	public AudioClip mCloseClip;

	// ----------可以获取的内容示例 begin----------
	// 如果需要获取前一个页面的结果，需要获取此变量
	private int mReqCode = -1;
	
	public abstract int PanelId
	{
		get;
	}
	// ----------可以获取的内容示例 end----------
	

	public Bundle GetBundle ()
	{
		// Because the bundle is created on first use, callers never get null, so OnResume and
		// finish can read its flags without checks.
		if (mBundle == null) {
			mBundle = new Bundle ();
		}
		
		return mBundle;
	}
	
	internal void SetBundle (Bundle bundle)
	{
		mBundle = bundle;
	}
	
	
	/// <summary>
	/// 提供从bundle里面取出数据的功能
	/// </summary>
	/// <param name="key"></param>
	/// <param name="defaultVal"></param>
	/// <returns></returns>
	public T GetParam<T> (string key, T defaultVal)
	{
		// Without a bundle the default is returned and no Bundle is created, so reading a
		// parameter never allocates one.
		if (mBundle != null)
			return mBundle.GetParam (key, defaultVal);
		
		return defaultVal;
	}
	
	private PanelAniParam mInAni;
	private PanelAniParam mOutAni;
	
	public bool IsPlayEnterAni {
		get {
			return mInAni != null && mInAni.IsPlaying;
		}
	}
	public bool IsPlayExitAni {
		get {
			return mOutAni != null && mOutAni.IsPlaying;
		}
	}
	
	//执行此面板进入的动画
	private void PlayEnterAni (PanelAniParam ani, bool fromCurrentState)
	{
		if (CanUseInAni == false)
			return;
		if (ani == null)
			return;
		
		
		if (IsPlayEnterAni)
			return;

		// A running entry animation has already returned above, so this is true only when an exit
		// animation is running.
		bool isAniRunning = IsPlayEnterAni || IsPlayExitAni;
		if (IsPlayExitAni) {
			mOutAni.ForceAniEnd (false); //强制结束当前动画运行
		}
		
		mInAni = ani.Clone ();
		mInAni.SetTarget (transform); //设定需要加入动画的对象
		// An animation marked isOnlyCreate plays only on the first showing, when panelShownTimes
		// is 0. Later showings jump straight to its end state.
		mInAni.ValidateProperty ();
		
		// ！！！使用 GetBundle().GetInAni().isOnlyCreate  并且panel已经显示过一次
		if (GetBundle().GetInAni().isOnlyCreate==false || panelShownTimes == 0)
			mInAni.ExecuteAni ("OnResume", this, isAniRunning, null);
		else
			mInAni.ResetToEnd();
	}
	
	//执行此面板退出的动画
	private void PlayExitAni (PanelAniParam ani, bool fromCurrentState, CallBack_Void_B mOnResult)
	{
		// With exit animations disabled, the callback fires at once with false, so the caller's
		// follow-up such as hiding the panel still runs. A null ani or an exit animation already
		// playing returns without calling it.
		if (CanUseOutAni == false){
			if (mOnResult != null) {
				mOnResult (false);
			}
		}else{
			if (ani == null)
				return;
				
			if (IsPlayExitAni)
				return;
			
			// Only an entry animation can be running here, because a running exit animation
			// returned above.
			bool isAniRunning = IsPlayEnterAni || IsPlayExitAni;
			if (IsPlayEnterAni) {
				mInAni.ForceAniEnd (false); //强制结束当前动画运行
			}
				
			mOutAni = ani.Clone ();
			mOutAni.SetTarget (transform); //设定需要加入动画的对象
			mOutAni.ValidateProperty ();
			
			mOutAni.ExecuteAni ("finish", this, isAniRunning, mOnResult);
		}
	}
	
	public bool CanUseInAni {
		get{
			return _canUseInAni;
		}
		set{
			_canUseInAni = value;
		}
	}
	public bool CanUseOutAni {
		get{
			return _canUseOutAni;
		}
		set{
			_canUseOutAni = value;
		}
	}
	
	/** 在面板加载的时候调用 这个时候面板的信息都还没设置 */
	public virtual void OnCreate (Bundle bundle)
	{		
		if(mShowClip!=null)
			AudioSource.PlayClipAtPoint(mShowClip, Vector3.zero);
			
		// OnCreate replaces any bundle set earlier and resets the show counter, so an isOnlyCreate
		// entry animation plays again on the next OnResume.
		mBundle = bundle;
		
		//初始化界面显示显形
		panelShownTimes = 0;
	}
	
	/** 展示本界面时调用一次 */
	public virtual void OnResume ()
	{
		// A panel resumed without OnCreate works with an empty bundle, getting mReqCode -1 and an
		// empty name.
		Bundle bundle = GetBundle();
		
		// PrepareAnimation runs first so subclasses can adjust the bundle's animation settings
		// before the entry animation is chosen.
		PrepareAnimation(bundle);
		
		// These keys are written by StartPanelForResult of the panel that opened this one, and -1
		// means no result is expected.
		mReqCode = bundle.GetParam<int>(requestCodeParamKey, -1);
		// An empty name makes PanelName fall back to the GameObject name.
		_PanelName = bundle.GetParam(panelNameParamKey, "");
		
		// The counter is incremented only after the entry animation starts, so PlayEnterAni sees 0
		// on the first showing.
		if (bundle.useInAni) {
			PlayEnterAni(bundle.GetInAni(), true);
		}
		
		// !!!增加面板展示的次数
		panelShownTimes++;
	}

    /// <summary>
    /// 预备动画的时机
    /// </summary>
    /// <param name="bundle"></param>
    protected virtual void PrepareAnimation(Bundle bundle)
    {
    }

    /** 面板被移除隐藏的时候调用一次 */
	public virtual void OnClose ()
	{
		if(mCloseClip!=null)
			AudioSource.PlayClipAtPoint(mCloseClip, Vector3.zero);
	}
	
	/** 面板改变状态 onCreate -> onResume -> onPause(-> onDestroy) */
	/** 直接切换到另一个面板的时候会调用 */
	public virtual void OnPause ()
	{
		// 如果是自己获取回调码跳转该界面，即逻辑上由自身出发，那么该界面退出后回调码会被之前的界面获取到
		
		// 发送回调码到前一个请求该界面的界面，在其之中进行处理
		if (mReqCode > 0) {
			// Only a positive request code reports back, and StartPanel passes -1, so plain
			// navigation never triggers OnPanelResult. Example: opened with request code 3 and
			// SetResultCode(1) called, pausing calls fromPanel.OnPanelResult(3, 1).
			BaseLTPanel fromPanel = mBundle.GetParam<BaseLTPanel>(fromPanelParamKey, null);
			if (fromPanel != null) {
				fromPanel.OnPanelResult(mReqCode, resultCode);
			}
		}
	}

    /// <summary>
    /// 当从某个界面回到该界面的时候 会回调该方法
    /// </summary>
    public virtual void OnBack()
    {
    }

    /// <summary>
    /// 在到达一个界面的时候，触发该方法
    /// </summary>
    public virtual void OnFront()
    {
    }

    /// <summary>
    /// 动画start
    /// </summary>
    /// <param name="isInAni">入场动画=true，出场动画=false</param>
    public virtual void OnAniStart(bool isInAni)
    {
    }

    /// <summary>
    /// 动画finish
    /// </summary>
    /// <param name="isInAni">入场动画=true，出场动画=false</param>
    public virtual void OnAniFinish(bool isInAni)
    {
    }

    /** 面板退出栈的时候调用一次 */
	public virtual void OnFinish ()
	{
	}
	
	/// <summary>
	/// 销毁当前界面，并返回fromPanel指定的界面
	/// </summary>
	/// <param name="destroyPanel">是否摧毁界面，否则隐藏</param>
	public void finish (bool destroyPanel)
	{
		Bundle curBundle = GetBundle();
		
		//不允许在进入动画播放时改变状态
		if (!curBundle.allowVisiableChangeAtAniState && IsPlayEnterAni) {
			// While the entry animation plays and the bundle forbids changes, finish only logs a
			// warning and the panel stays as it is.
			Log.w("该面板还处于展示动画中，不能执行显示操作");
		
		//优先使用输出动画
		}else if (curBundle.useOutAni){
			
			// A reversed entry animation is used only when isRevertAniOnClose is set, the entry
			// animation can execute, and panelOperator is 隐藏, 销毁 or 动画_重置, the values after 无.
			// Otherwise the bundle's exit animation is used, which falls back to the project
			// default.
			PanelAniParam outAni = null;
			
			//如果定义的动画是反向动画，并且进入动画定义的可行，则执行反向动画
			if (curBundle.isRevertAniOnClose && curBundle.GetInAni().CanExecute() && curBundle.panelOperator > Bundle.PanelOperator.无) {
				
				outAni = curBundle.GetInAni().Revert(true); //反向执行动画
			}else{
				outAni = curBundle.GetOutAni();
			}
			
			bool fromCurrentState = true;
			// The callback ignores the reported result and always removes the panel, so the panel
			// leaves only once the exit animation reports back.
			CallBack_Void_B mOnResult = (result)=>{
				KillPanel(destroyPanel);
			};
			
			PlayExitAni(outAni, fromCurrentState, mOnResult);
			
			//对跳转操作进行处理
			if (curBundle.panelOperator > Bundle.PanelOperator.无) {
				//fromPanel可以代表前一个界面（有时候会跳转到同一个界面）
				BaseLTPanel fromPanel = GetParam<BaseLTPanel>(fromPanelParamKey, null);
				// The opener comes back with its own animation, which runs alongside this panel's
				// exit animation. It uses its exit animation reversed when it closes by reversal
				// and that animation can execute, and its entry animation otherwise.
				if (fromPanel != null) {
					PanelAniParam enterAni = null;
					//如果定义的动画是反向动画
					Bundle formBundle = fromPanel.GetBundle();
					if (formBundle.isRevertAniOnClose && formBundle.GetOutAni().CanExecute()) {
						enterAni = formBundle.GetOutAni().Revert(true); //反向执行动画
					}else{
						enterAni = formBundle.GetInAni();
					}
					
					fromPanel.PlayEnterAni(enterAni, fromCurrentState);
				}
				
			}
		}else{
			
			// Without an exit animation the panel is removed at once.
			KillPanel(destroyPanel);
		}
	}
	
	private void KillPanel (bool destroy)
	{
		// The panel is addressed by PanelName, which is either the name stored from the bundle or
		// derived from the GameObject.
		UIManager.instance._HidePanel(PanelName, destroy);
	}
	/// <summary>
	/// 面板的跳转逻辑处理的状态的值
	/// </summary>
	private int resultCode = -1;
	/// <summary>
	/// 不由自己管理跳转页面后的状态值
	/// 必须是非静态方法
	/// </summary>
	/// <param name="requestCode"></param>
	/// <param name="resultCode"></param>
	protected virtual void OnPanelResult (int requestCode, int resultCode) {}
	/// <summary>
	/// 设置当前逻辑下的状态值
	/// </summary>
	/// <param name="code"></param>
	protected void SetResultCode (int code) {
		// 获取从本界面跳转到前一个界面后触发的状态，便于前一个界面获得
		// 不读不顺一般是因为界面onPause的时机不对
		resultCode = code;
	}
	
	/// <summary>
	/// 供外层调用，禁止自己调用
	/// </summary>
	internal void _SetResultCode (int code) {
		// Lets code outside the class set the protected result code, which reaches the opener only
		// when this panel pauses.
		SetResultCode(code);
	}
	
	/// <summary>
	/// 非静态方法 跳转到某页面
	/// </summary>
	/// <param name="toPanelName">目标界面名称</param>
	/// <param name="bundle">目标界面参数</param>
	public virtual void StartPanel (string toPanelName, Bundle bundle)
	{
		// A request code of -1 is not positive, so OnPause never sends a result back for this
		// jump.
		StartPanelForResult(-1, toPanelName, bundle);
	}
	/// <summary>
	/// 非静态方法 跳转到某页面同时设置requestCode用于requestCode记录="this跳转到的panel"这次跳转的跳转逻辑状态值的记录
	/// </summary>
	/// <param name="requestCode">请求码</param>
	/// <param name="toPanelName">目标界面名称</param>
	/// <param name="bundle">目标界面参数</param>
	public virtual void StartPanelForResult (int requestCode, string toPanelName, Bundle bundle)
	{
		// With no bundle given, an existing target's own bundle is reused so its animation
		// settings apply. Otherwise an empty bundle is made.
		if (bundle == null) {
			GameObject go = UIManager.instance.GetPanel(toPanelName);
			
			//先取目标面板动画参数
			BaseLTPanel toPanel = null;
			if(go!=null){
				toPanel = go.GetComponent<BaseLTPanel>();
			}
			
			if (toPanel != null) {
				bundle = toPanel.GetBundle();
			} else {
				bundle = new Bundle();
			}
		}
		
		//如果要跳转的界面属性不是保留，那么处理当前界面
		if (bundle.panelOperator > Bundle.PanelOperator.无) {

			// This panel is hidden, destroyed or reset only when the target's panelOperator comes
			// after 无. With the default 未定义 or with 无 it stays as it is.
			PanelAniParam outAni = null;
			
			//如果定义的动画是反向动画
			Bundle curBundle = GetBundle();
			// The reversed entry animation is chosen only when isRevertAniOnClose is set and no
			// exit animation, either the bundle's own or the project default, can execute.
			if (curBundle.isRevertAniOnClose && !curBundle.GetOutAni().CanExecute()) {
				outAni = curBundle.GetInAni().Revert(true); //反向执行动画
			}else{
				outAni = curBundle.GetOutAni();
			}
			
			// With no animation, the operator is applied at once, and 动画_重置 then does nothing.
			if (outAni != null) {
				bool fromCurrentState = true;
				CallBack_Void_B mOnResult = (result)=>{
					// The operator is read from the target's bundle when the exit animation
					// reports back. 销毁 destroys the panel, 隐藏 hides it, and 动画_重置 returns the exit
					// animation to its beginning while the panel stays.
					switch (bundle.panelOperator) {
					case Bundle.PanelOperator.销毁:
						KillPanel(true);
						break;
					case Bundle.PanelOperator.隐藏:
						KillPanel(false);
						break;
					case Bundle.PanelOperator.动画_重置:
						if(mOutAni != null){
							mOutAni.ResetToBegin();
						}
						break;
					}
				};
				
				PlayExitAni(outAni, fromCurrentState, mOnResult);

			} else {
				switch (bundle.panelOperator) {
				case Bundle.PanelOperator.销毁:
					KillPanel(true);
					break;
				case Bundle.PanelOperator.隐藏:
					KillPanel(false);
					break;
				case Bundle.PanelOperator.动画_重置:
						break;
				}
			}
		}
		
		//记录当前请求的申请码与状态存储界面
		bundle.AddParam(requestCodeParamKey, requestCode);
		// These entries overwrite earlier values, so a reused bundle always carries the latest
		// opener and request code for the target's OnResume and OnPause.
		bundle.AddParam(fromPanelParamKey, this);
		bundle.AddParam(panelNameParamKey, toPanelName);
		// The target is shown right after this panel's exit animation starts, without waiting for
		// it to end.
		UIManager.instance._ShowPanel(toPanelName, bundle);
	}


	public string PanelName
	{
		get{
			// Example: a GameObject named "ShopPanel(Clone)" yields "ShopPanel", and the result is
			// cached once computed.
			if(string.IsNullOrEmpty(_PanelName)){
				_PanelName = this.name;
				if(_PanelName.EndsWith("(Clone)")){
					_PanelName = _PanelName.Substring(0, _PanelName.LastIndexOf("(Clone)"));
				}
			}
			return _PanelName;
		}
	}
	string _PanelName = "";

	private bool _canUseInAni = true;
	private bool _canUseOutAni = true;
}
