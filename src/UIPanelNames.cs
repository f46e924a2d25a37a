/// <summary>
/// Builds panel path strings by joining a folder prefix to a fixed panel name, with the prefix
/// chosen on every read from DataController.is_IPTV: "IPTV/" when true, "currentUI/" otherwise.
/// Nothing is cached, so a change to the flag shows up on the next read of any property. The
/// if/else getters and the ternary getters produce identical results. DiamondShopUI adds an iOS
/// no-charge branch ahead of the prefix choice, while LightBearUI and RotateTableUI ignore the flag
/// entirely.
/// </summary>
public class UIPanelNames {
	/// <summary>
	/// Both prefixes end in a slash, so each getter can append a bare panel name and get a
	/// folder-style path. Dropping the slash would fuse folder and name, giving "currentUIMainUI"
	/// instead of "currentUI/MainUI".
	/// </summary>
	public const string currentUI = "currentUI/";
	/// <summary>
	/// Picked only when is_IPTV is true, and even then never by LightBearUI, RotateTableUI or
	/// DiamondShopUI's iOS no-charge branch.
	/// </summary>
	public const string iptv = "IPTV/";

	public static string MainUI{
		get
		{
			// Example: is_IPTV true gives "IPTV/MainUI" and false gives "currentUI/MainUI". The
			// flag is read each time, so two reads on either side of a flag change can differ.
			if(DataController.is_IPTV){
				return iptv + "MainUI";
			}else{
				return currentUI + "MainUI";
			}
		}
	}

	public static string RoleUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "RoleUI";
			}else{
				return currentUI + "RoleUI";
			}
		}
	}

	public static string RoleUpgradeUI{
		get
		{
			// The suffix literal is written out in both branches and only the prefix differs, so
			// renaming this panel means editing both return lines.
			if(DataController.is_IPTV){
				return iptv + "RoleUpgradeUI";
			}else{
				return currentUI + "RoleUpgradeUI";
			}
		}
	}

	public static string RoleStrengthUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "RoleStrengthUI";
			}else{
				return currentUI + "RoleStrengthUI";
			}
		}
	}

	public static string PetUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "PetUI";
			}else{
				return currentUI + "PetUI";
			}
		}
	}

	public static string VIPUI{
		get
		{
			// Equivalent to the if/else form used by MainUI and others. biasUIPath holds the
			// chosen prefix, so the panel name appears once and a rename touches one literal.
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "VIPUI";
		}
	}

	public static string VIPRewardUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "VIPRewardUI";
		}
	}

	public static string PetUpgradeUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "PetUpgradeUI";
			}else{
				return currentUI + "PetUpgradeUI";
			}
		}
	}

	public static string ModeChooseUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "ModeChooseUI";
			}else{
				return currentUI + "ModeChooseUI";
			}
		}
	}

	public static string NeedBuyRoleDialogUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "NeedBuyRoleDialogUI";
		}
	}

	public static string BuyPackageDialogUI
	{
		get
		{
			// With is_IPTV false this yields "currentUI/BuyPackageDialogUI".
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "BuyPackageDialogUI";
		}
	}

	public static string GameUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "GameUI";
			}else{
				return currentUI + "GameUI";
			}
		}
	}

	public static string GamePauseUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "GamePauseUI";
			}else{
				return currentUI + "GamePauseUI";
			}
		}
	}

	public static string LevelChooseUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "LevelChooseUI";
			}else{
				return currentUI + "LevelChooseUI";
			}
		}
	}

	
	public static string LevelDetailUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "LevelDetailUI";
			}else{
				return currentUI + "LevelDetailUI";
			}
		}
	}

	public static string ShopModeUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "ShopModeUI";
			}else{
				return currentUI + "ShopModeUI";
			}
		}
	}

	public static string SkillPreviewUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "SkillPreviewUI";
			}else{
				return currentUI + "SkillPreviewUI";
			}
		}
	}

	public static string LevelSuccessUI{
		get
		{
			// Paired with LevelFailedUI below. Both use the same prefix rule, so for a given
			// is_IPTV value they resolve under the same folder.
			if(DataController.is_IPTV){
				return iptv + "LevelSuccessUI";
			}else{
				return currentUI + "LevelSuccessUI";
			}
		}
	}

	public static string LevelFailedUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "LevelFailedUI";
			}else{
				return currentUI + "LevelFailedUI";
			}
		}
	}

	public static string LoadingUI{
		get
		{
			if(DataController.is_IPTV){
				return iptv + "LoadingUI";
			}else{
				return currentUI + "LoadingUI";
			}
		}
	}

	public static string PreviewSkillUI{
		get
		{
			// Not the same string as SkillPreviewUI. The suffixes differ in word order, so the two
			// properties give different paths, for example "IPTV/PreviewSkillUI" versus
			// "IPTV/SkillPreviewUI".
			if(DataController.is_IPTV){
				return iptv + "PreviewSkillUI";
			}else{
				return currentUI + "PreviewSkillUI";
			}
		}
	}

	public static string ResurrectionUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "ResurrectionUI";
		}
	}

	public static string HandBookUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "HandBookUI";
		}
	}

	public static string Activity_LotteryUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "Activity_LotteryUI";
		}
	}

	public static string Activity_SavePartnerUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "Activity_SavePartnerUI";
		}
	}

	public static string RiderUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "RiderUI";
		}
	}

	public static string RiderUpgradeUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "RiderUpgradeUI";
		}
	}

	public static string WeaponUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "WeaponUI";
		}
	}

	public static string WeaponUpgradeUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "WeaponUpgradeUI";
		}
	}

	public static string LevelStarRewardUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "LevelStarRewardUI";
		}
	}

	public static string DownloadModelUI{
		get
		{
			// With is_IPTV true this yields "IPTV/DownloadModelUI".
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "DownloadModelUI";
		}
	}

	public static string AboutUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "AboutUI";
		}
	}

	public static string HelpUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "HelpUI";
		}
	}

	public static string ComicUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "ComicUI";
		}
	}

	public static string PushUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PushUI";
		}
	}

	public static string PackagePushUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PackagePushUI";
		}
	}

	public static string PushDialogUI{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PushDialogUI";
		}
	}

	public static string RoleDialogUI_PushUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "RoleDialogUI_PushUI";
		}
	}

	public static string RoleDialogUI_Guid
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			// The suffix is used verbatim, underscore included, giving for example
			// "currentUI/RoleDialogUI_Guid".
			return biasUIPath + "RoleDialogUI_Guid";
		}
	}

	public static string LotteryRewardUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "LotteryRewardUI";
		}
	}

	public static string CustomRewardItemUI
	{
		get
		{
			// With is_IPTV false this yields "currentUI/CustomRewardItemUI".
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "CustomRewardItemUI";
		}
	}

	public static string SavePartner_failUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "SavePartner_failUI";
		}
	}

	public static string SavePartner_SuccessUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "SavePartner_SuccessUI";
		}
	}

	public static string GameUI_BossWarBkgEffect
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			// Built by the same rule as the panels even though its suffix does not end in UI. With
			// is_IPTV true it is "IPTV/GameUI_BossWarBkgEffect".
			return biasUIPath + "GameUI_BossWarBkgEffect";
		}
	}

	public static string InputStringUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "InputStringUI";
		}
	}

	public static string OnLinePackage
	{
		get
		{
			// Spelled with a capital L, unlike OnlineGiftUI below. The literals are used exactly
			// as written, so the two strings differ in case as well as in name.
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "OnLinePackage";
		}
	}

	public static string DialogUI
	{
		get
		{
			// DialogUI, DialogUISpecial and DialogUI_NoCharge are three separate suffixes, each
			// with its own property and the same prefix rule.
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "DialogUI";
		}
	}

	public static string ItemLackTipDialog
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "ItemLackTipDialog";
		}
	}

	public static string ShowModelUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "ShowModelUI";
		}
	}

	public static string EquipIconsListUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "EquipIconsListUI";
		}
	}

	public static string UnLockItemHintUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "UnLockItemHintUI";
		}
	}

	public static string OnlineGiftUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "OnlineGiftUI";
		}
	}

	public static string SkillMessageShowUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "SkillMessageShowUI";
		}
	}

	public static string SmallChargeUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "SmallChargeUI";
		}
	}

	public static string DoublePushGiftUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "DoublePushGiftUI";
		}
	}

	public static string PayBtnExaminationUI
	{
		get
		{
			// With is_IPTV true this yields "IPTV/PayBtnExaminationUI".
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PayBtnExaminationUI";
		}
	}

	public static string BigWheelUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "BigWheelUI";
		}
	}

	public static string BetAddRewardUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "BetAddRewardUI";
		}
	}

	public static string PushShowUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PushShowUI";
		}
	}

	public static string FightPrepareUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "FightPrepareUI";
		}
	}

	public static string PushRoleUpgradeUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PushRoleUpgradeUI";
		}
	}

	public static string PushMechaBear
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PushMechaBear";
		}
	}

	public static string SevenDayRewardUI
	{
		get
		{
			// With is_IPTV false this yields "currentUI/SevenDayRewardUI".
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "SevenDayRewardUI";
		}
	}

	public static string FlyEquipmentUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "FlyEquipmentUI";
		}
	}

	public static string DialogUISpecial
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "DialogUISpecial";
		}
	}

	public static string IosVedioGiftUI
	{
		get
		{
			// The prefix here follows is_IPTV alone, and Is_IOS is not consulted, whatever the
			// property name suggests.
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "IosVedioGiftUI";
		}
	}

	public static string PromotionDetailUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "PromotionDetailUI";
		}
	}

	public static string DiamondShopUI
	{
		get
		{
			// This test runs before the prefix choice, so on iOS with Is_NoCharge set the result
			// is "currentUI/DiamondShopUI_NoCharge" even when is_IPTV is true. The &&
			// short-circuits, so DataController.instance is touched only when Is_IOS is true, and
			// off iOS its value does not matter.
			if (DataController.Is_IOS && DataController.instance.Is_NoCharge)
				return currentUI + "DiamondShopUI_NoCharge";
			
			// Reached off iOS, or on iOS while Is_NoCharge is false. For example, iOS with
			// charging allowed and is_IPTV false gives "currentUI/DiamondShopUI", and any IPTV
			// case outside the no-charge branch gives "IPTV/DiamondShopUI".
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "DiamondShopUI";
		}
	}

	public static string LightBearUI
	{
		get
		{
			// Ignores is_IPTV and always returns "currentUI/LightenBearInterface". The suffix does
			// not match the property name, so searching by the property name will not find the
			// string.
			return currentUI + "LightenBearInterface";
		}
	}

	public static string RotateTableUI
	{
		get
		{
			// Also fixed to the currentUI prefix whatever is_IPTV holds, returning
			// "currentUI/RotaryTableInterface".
			return currentUI + "RotaryTableInterface";
		}
	}

	public static string DialogUI_NoCharge
	{
		get
		{
			// Unlike DiamondShopUI's no-charge branch, which is forced to currentUI, this
			// no-charge dialog follows is_IPTV, so on IPTV it gives "IPTV/DialogUI_NoCharge".
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			return biasUIPath + "DialogUI_NoCharge";
		}
	}

	public static string HitMonsterUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			// With is_IPTV false this yields "currentUI/HitMonsterUI".
			return biasUIPath + "HitMonsterUI";
		}
	}

	public static string HitMonsterRewardUI
	{
		get
		{
			string biasUIPath = DataController.is_IPTV ? iptv : currentUI;
			// Pairs with HitMonsterUI above under the same prefix, for example
			// "IPTV/HitMonsterRewardUI" when is_IPTV is true.
			return biasUIPath + "HitMonsterRewardUI";
		}
	}

}
