using System;

public class OnekeyUpgradPush
{
	public int itemid;
	/// <summary>
	/// Random is the default whenever no type is set.
	/// </summary>
	public PushType pushType = PushType.Random;
}

/// <summary>
/// Values serialize by position, so new members belong at the end.
/// </summary>
[System.Serializable]
public enum PushType
{
	Random,//随机
	Role,//强行建议人物
	Pet,//强行建议宠物
	Rider,//强行建议坐骑
	Weapon,//强行建议武器
	RoleGift,//强行建议人物礼包
	PetGift,//强行建议宠物礼包
	RiderGift,//强行建议坐骑礼包
	WeaponGift,//强行建议武器礼包
	TimeLimitedGift,//强行建议限时礼包
	ADS,
}
