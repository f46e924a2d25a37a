/*
 * Decides which purchase to push to the player in a dialog and packages the choice for the UI.
 * calcType asks the item, role, pet, rider and weapon managers about ownership, server visibility
 * and level state, and builds a list of candidate ids for each family. It then gathers candidate
 * push types from fixed ids, gift flags and random picks, according to the screen position, and
 * draws one. It writes the chosen ids back into roleId, petId, riderId and weaponId and sets
 * isPushOneKeyUpgrade, so the PushMessage instance changes with each call. getPushResult calls
 * calcType first, then reads those fields to fill a new PushResult with the item id, its pay data
 * and the dialog text.
 */
using UnityEngine;
using System.Collections.Generic;
using ValbeVo;
/// <summary>
/// Serializable lets Unity store the public fields below, so each push entry's ids and flags come
/// in as data; the private isPushOneKeyUpgrade is runtime state only.
/// </summary>
[System.Serializable]
public class PushMessage {
    public int id = 0;
    public int levelId = 0;
    /// <summary>
    /// A positive id makes calcType offer that fixed item while the player doesn't own it. calcType
    /// may overwrite this field with a random pick, so after such a call it no longer holds the
    /// configured value. The same holds for petId, riderId and weaponId.
    /// </summary>
    public int roleId = 0;
    public int petId = 0;
    public int riderId = 0;
    public int weaponId = 0;
    /// <summary>
    /// Each flag field is an int that counts as on when above 0; 0 or a negative value means off.
    /// </summary>
    public int isRoleGift = 0;
    public int isPetGift = 0;
    public int isRiderGift = 0;
    public int isWeaponGift = 0;
    public int isTimeLimitedGift = 0;
    /// <summary>
    /// The isRandom flags matter only outside the level success and level detail screens; on those
    /// two, calcType makes random picks for every family regardless of these flags.
    /// </summary>
    public int isRandomRole = 0;
    public int isRandomPet = 0;
    public int isRandomRider = 0;
    public int isRandomWeapon = 0;
    public int pushTime = 0;
    public float pushRate = 0;
    public string PushDialogString = "";//推送给玩家看的文字
    public string PushToFunctionUIStrings = "";//推送到最后购买跳转的UI为Role／Pet／Rider／Weapon.装备的UI为Role／Pet／Rider／Weapon,
    /// <summary>
    /// Rewritten on each calcType call and copied into PushResult by getPushResult, so it reflects
    /// only the latest call.
    /// </summary>
    private bool isPushOneKeyUpgrade = false;//标识被推送的内容是否是一键升级所需的

    /// <summary>
    /// 根据策划填写的属性计算出推送的类型
    /// </summary>
    /// <returns>返回计算满足条件的推送类型</returns>
    public PushGiftType calcType(PushPos pos = PushPos.NONE) {
        // Each type enters at most once: fixed and gift types are distinct, random picks check
        // Contains first, and the fallback runs only when the list is empty. The final uniform
        // draw therefore weighs each listed type equally.
        var pgts = new List<PushGiftType>();
        // Starts true and turns false once an unowned, server-visible role is found. A false value
        // therefore guarantees the roles list is non-empty, which the random picks below rely on.
        bool isRoleMax = true;

        // Ids are treated as contiguous from each family base, so a count of 5 covers Role to Role
        // + 4; the other three families follow the same pattern.
        var roleCount = RoleManager.instance.getRoleCount();
        List<int> roles = new List<int>();
        for (int i = 0; i < roleCount; i++) {
            // Role ids start at 100, pet ids at 31, rider ids at 930 and weapon ids at 1100. Each
            // list keeps unowned items the server allows to be shown.
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Role + i)).Count <= 0 && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.角色, (int)ItemIDCustom.Role + i)) {
                isRoleMax = false;
                roles.Add((int)ItemIDCustom.Role + i);
            }
        }
        int petCount = PetManager.SharedPetManager().PetCount;
        List<int> pets = new List<int>();

        // isPetMax turns false only for a pet that also passes the hatch and model checks below,
        // so an unowned pet without its model never counts as a candidate.
        bool isPetMax = true;
        for (int i = 0; i < petCount; i++) {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Pet + i)).Count <= 0 && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.宠物, (int)ItemIDCustom.Pet + i)) {
                //如果宠物孵化状态为已孵化，并且宠物模型已经下载
                if (PetManager.instance.getPetAttributeByItemID((int)ItemIDCustom.Pet + i).m_Config.getPetEggState() == EggState.Hatched) {
                    if (PetManager.instance.IsPetHasModel((int)ItemIDCustom.Pet + i)) {
                        isPetMax = false;
                        pets.Add((int)ItemIDCustom.Pet + i);
                    }
                }
            }
        }

        int riderCount = RiderManager.instance.RiderCount;
        List<int> riders = new List<int>();
        bool isRiderMax = true;
        for (int i = 0; i < riderCount; i++) {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Rider + i)).Count <= 0 && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.坐骑, (int)ItemIDCustom.Rider + i)) {
                isRiderMax = false;
                riders.Add((int)ItemIDCustom.Rider + i);
            }
        }
        int weaponCount = WeaponManager.instance.getWeaponCount();
        List<int> weapons = new List<int>();
        bool isWeaponMax = true;
        for (int i = 0; i < weaponCount; i++) {
            if (ItemManager.instance.GetItem((ItemID)((int)ItemIDCustom.Weapon + i)).Count <= 0 && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.武器, (int)ItemIDCustom.Weapon + i)) {
                isWeaponMax = false;
                weapons.Add((int)ItemIDCustom.Weapon + i);
            }
        }

        //单个推送逻辑
        if (petId > 0) {
            // Fixed ids are checked only for ownership, with no server visibility or hatch check,
            // unlike the candidate lists above.
            if (ItemManager.instance.GetItem(petId).Count <= 0) {
                pgts.Add(PushGiftType.Pet);
            }
        }
        if (riderId > 0) {
            if (ItemManager.instance.GetItem(riderId).Count <= 0) {
                pgts.Add(PushGiftType.Rider);
            }
        }
        if (weaponId > 0) {
            if (ItemManager.instance.GetItem(weaponId).Count <= 0) {
                pgts.Add(PushGiftType.Weapon);
            }
        }
        if (roleId > 0) {
            if (ItemManager.instance.GetItem(roleId).Count <= 0) {
                pgts.Add(PushGiftType.Role);
            }
        }

        //礼包推送逻辑
        if (pos != PushPos.LEVELSUCCESSUI) {
            // A family gift is offered only when its flag is on, the family still has an unowned
            // visible item, and the server shows the gift package.
            if (isRiderGift > 0) {
                // 130, 123, 122, 131 and 132 are used both for the visibility check and as package
                // ids in getPushResult, so each pair must stay matched.
                if (!isRiderMax && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.礼包, 130)) {
                    pgts.Add(PushGiftType.RiderGift);
                }
            }

            if (isPetGift > 0) {
                if (!isPetMax && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.礼包, 123)) {
                    pgts.Add(PushGiftType.PetGift);
                }
            }

            if (isRoleGift > 0) {
                if (!isRoleMax && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.礼包, 122)) {
                    pgts.Add(PushGiftType.RoleGift);
                }
            }

            if (isWeaponGift > 0) {
                if (!isWeaponMax && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.礼包, 131)) {
                    pgts.Add(PushGiftType.WeaponGift);
                }
            }

            // The time-limited gift uses no family list; it needs only its flag, server
            // visibility, and that item 132 is not owned.
            if (isTimeLimitedGift > 0 && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.礼包, 132)) {
                if (ItemManager.instance.GetItem(132).Count <= 0) {
                    pgts.Add(PushGiftType.TimeLimitedGift);
                }
            }
        }

        //随机推送玩家未解锁的内容
        if ((pos != PushPos.LEVELSUCCESSUI && pos != PushPos.LEVELDETAILUI)) {
            if (isRandomPet > 0) {
                // A type already added by the fixed-id step blocks the random pick, so a
                // configured unowned id wins. For example, with petId 35 unowned, Pet is added
                // above and 35 is kept; with pet 35 owned, Pet is absent and petId is overwritten
                // by a random unowned pet.
                if (!isPetMax && !pgts.Contains(PushGiftType.Pet)) {
                    // The !isPetMax check guarantees pets is non-empty. The int overload of
                    // Random.Range excludes its upper bound, so the index stays in range.
                    petId = pets[Random.Range(0, pets.Count)];
                    pgts.Add(PushGiftType.Pet);
                }
            }
            if (isRandomRider > 0) {
                if (!isRiderMax && !pgts.Contains(PushGiftType.Rider)) {
                    riderId = riders[Random.Range(0, riders.Count)];
                    pgts.Add(PushGiftType.Rider);
                }
            }
            if (isRandomRole > 0) {
                if (!isRoleMax && !pgts.Contains(PushGiftType.Role)) {
                    roleId = roles[Random.Range(0, roles.Count)];
                    pgts.Add(PushGiftType.Role);
                }
            }
            if (isRandomWeapon > 0) {
                if (!isWeaponMax && !pgts.Contains(PushGiftType.Weapon)) {
                    weaponId = weapons[Random.Range(0, weapons.Count)];
                    pgts.Add(PushGiftType.Weapon);
                }
            }
        } else {
            // On the level success and level detail screens, every family with a candidate gets a
            // random pick, whatever the isRandom flags say.
            if (!isPetMax && !pgts.Contains(PushGiftType.Pet)) {
                petId = pets[Random.Range(0, pets.Count)];
                pgts.Add(PushGiftType.Pet);
            }
            if (!isRiderMax && !pgts.Contains(PushGiftType.Rider)) {
                riderId = riders[Random.Range(0, riders.Count)];
                pgts.Add(PushGiftType.Rider);
            }
            if (!isRoleMax && !pgts.Contains(PushGiftType.Role)) {
                roleId = roles[Random.Range(0, roles.Count)];
                pgts.Add(PushGiftType.Role);
            }
            if (!isWeaponMax && !pgts.Contains(PushGiftType.Weapon)) {
                weaponId = weapons[Random.Range(0, weapons.Count)];
                pgts.Add(PushGiftType.Weapon);
            }
        }

        // When nothing is locked or offered, the two level screens fall back to a one-key upgrade
        // of any item not at max level.
        if (pgts.Count == 0) {
            if (pos == PushPos.LEVELSUCCESSUI || pos == PushPos.LEVELDETAILUI) {
                // This stays true even if no candidate is found and Random is returned.
                this.isPushOneKeyUpgrade = true;

                // Here candidates are roles below max level that the server shows, owned or not,
                // unlike the unowned lists used above.
                List<int> roleIds = new List<int>();
                for (int i = 0; i < roleCount; i++) {
                    if (!RoleManager.instance.getRoleAttr((int)ItemIDCustom.Role + i).isMaxLevel() && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.角色, (int)ItemIDCustom.Role + i)) {
                        roleIds.Add((int)ItemIDCustom.Role + i);
                    }
                }
                // Role 100 is never offered for one-key upgrade.
                if (roleIds.Count > 0 && roleIds.Contains(100)) {
                    roleIds.Remove(100);
                }

                // Each family with a candidate adds its type and sets its id, so the draw below is
                // first uniform over families and then uniform within the chosen family.
                if (roleIds.Count > 0) {
                    pgts.Add(PushGiftType.Role);
                    roleId = roleIds[Random.Range(0, roleIds.Count)];
                }
                List<int> petIds = new List<int>();
                for (int i = 0; i < petCount; i++) {
                    // Pets use isMaxExp rather than a level check, and still need the hatched
                    // state and a present model.
                    if (!PetManager.instance.GetPetAttribute((int)ItemIDCustom.Pet + i).m_Config.isMaxExp && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.宠物, (int)ItemIDCustom.Pet + i)) {
                        if (PetManager.instance.getPetAttributeByItemID((int)ItemIDCustom.Pet + i).m_Config.getPetEggState() == EggState.Hatched) {
                            if (PetManager.instance.IsPetHasModel((int)ItemIDCustom.Pet + i)) {
                                petIds.Add((int)ItemIDCustom.Pet + i);
                            }
                        }
                    }
                }
                if (petIds.Count > 0) {
                    pgts.Add(PushGiftType.Pet);
                    petId = petIds[Random.Range(0, petIds.Count)];
                }

                List<int> riderIds = new List<int>();
                for (int i = 0; i < riderCount; i++) {
                    if (!RiderManager.instance.getRider((int)ItemIDCustom.Rider + i).isMaxExp && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.坐骑, (int)ItemIDCustom.Rider + i)) {
                        riderIds.Add((int)ItemIDCustom.Rider + i);
                    }
                }
                if (riderIds.Count > 0) {
                    pgts.Add(PushGiftType.Rider);
                    riderId = riderIds[Random.Range(0, riderIds.Count)];
                }
                List<int> weaponIds = new List<int>();
                for (int i = 0; i < weaponCount; i++) {
                    if (!WeaponManager.instance.getWeapon((int)ItemIDCustom.Weapon + i).isMaxExp && ServerSpecialControlManager.instance.IsCanShow(ServerSpecialControlType.武器, (int)ItemIDCustom.Weapon + i)) {
                        weaponIds.Add((int)ItemIDCustom.Weapon + i);
                    }
                }
                if (weaponIds.Count > 0) {
                    pgts.Add(PushGiftType.Weapon);
                    weaponId = weaponIds[Random.Range(0, weaponIds.Count)];
                }
                if (pgts.Count > 0) {
                    return pgts[Random.Range(0, pgts.Count)];
                } else {

                    return PushGiftType.Random;
                }
            } else {//如果是任意（补足七个）情况是平台任何一个界面假如推送都为空的话，推送随机的一类（礼包）
                // Other positions with no candidates also return Random, and the one-key flag is
                // cleared.
                this.isPushOneKeyUpgrade = false;
                return PushGiftType.Random;
            }
        } else {//如果不为空，则按照比例来推送相应的内容
            this.isPushOneKeyUpgrade = false;
            // Only the level detail screen biases toward Rider and Role; every other position
            // draws uniformly.
            if (pos == PushPos.LEVELDETAILUI) {
                // The int overload gives 0 to 99, so pro < 12.5 is true for 13 of 100 values. The
                // role check below uses a fresh roll, and > 87.5 is true for 12 of 100 values.
                float pro = Random.Range(0, 100);
                // Worked example with Rider, Role and Pet listed: Rider returns directly with
                // 0.13, and Role returns with 0.87 × 0.12 ≈ 0.104. The remaining 0.766 is split
                // three ways, about 0.255 each. Totals are about 0.385 Rider, 0.360 Role and 0.255
                // Pet.
                if (pgts.Contains(PushGiftType.Rider) && pro < 12.5f) {
                    return PushGiftType.Rider;
                } else if ((pgts.Contains(PushGiftType.Role)) && Random.Range(0, 100) > 87.5f) {
                    return PushGiftType.Role;
                }
            }
            this.isPushOneKeyUpgrade = false;
            // pgts is non-empty in this branch, so the drawn index is valid.
            return pgts[Random.Range(0, pgts.Count)];
        }
    }

    /// <summary>
    /// 返回推送的各各信息
    /// </summary>
    public PushResult getPushResult(PushPos pos = PushPos.NONE) {
        // For Random, itemId stays -1 and payData stays null.
        var restult = new PushResult();
        // Only the five gift cases set this to true; item and Random pushes keep false.
        restult.isPackageGift = false;
        // calcType must run before the switch, because it writes the roleId, petId, riderId and
        // weaponId fields read below and sets the isPushOneKeyUpgrade value copied afterwards.
        restult.pushType = calcType(pos);
        switch (restult.pushType) {
            case PushGiftType.Random:
                break;
            case PushGiftType.Role:
                // roleId now holds either the configured id or the one calcType drew; the other
                // three family cases work the same way.
                restult.itemId = roleId;
                // Each case fetches a different object from its manager, all stored through the
                // IPayData interface so callers can treat them alike.
                restult.payData = RoleManager.instance.getRoleAttr(restult.itemId);
                break;
            case PushGiftType.Pet:
                restult.itemId = petId;
                restult.payData = PetManager.instance.GetPetAttribute(restult.itemId).m_Config;
                break;
            case PushGiftType.Rider:
                restult.itemId = riderId;
                restult.payData = RiderManager.instance.getRider(restult.itemId);
                break;
            case PushGiftType.Weapon:
                restult.itemId = weaponId;
                restult.payData = WeaponManager.instance.getWeapon(restult.itemId);
                break;
            case PushGiftType.RoleGift:
                restult.isPackageGift = true;
                // In gift cases itemId is a package id looked up in PackageManager, not a role,
                // pet, rider or weapon id.
                restult.itemId = 122;
                restult.payData = PackageManager.instance.getPackageConfig(restult.itemId);
                break;
            case PushGiftType.PetGift:
                restult.isPackageGift = true;
                restult.itemId = 123;
                restult.payData = PackageManager.instance.getPackageConfig(restult.itemId);
                break;
            case PushGiftType.RiderGift:
                restult.isPackageGift = true;
                restult.itemId = 130;
                restult.payData = PackageManager.instance.getPackageConfig(restult.itemId);
                break;
            case PushGiftType.WeaponGift:
                restult.isPackageGift = true;
                restult.itemId = 131;
                restult.payData = PackageManager.instance.getPackageConfig(restult.itemId);
                break;
            case PushGiftType.TimeLimitedGift:
                restult.isPackageGift = true;
                restult.itemId = 132;
                restult.payData = PackageManager.instance.getPackageConfig(restult.itemId);
                break;
        }
        // Copied only after calcType has set it for this call.
        restult.isPushOneKeyUpgrade = this.isPushOneKeyUpgrade;
        // Each '#'-separated segment becomes one dialog line.
        restult.PushDialogStrings = this.PushDialogString.Split('#');
        // Passed through unsplit, unlike the dialog text.
        restult.PushToUIStrings = this.PushToFunctionUIStrings;
        return restult;
    }

}
/// <summary>
/// Built fresh by each getPushResult call; its defaults describe a Random push with no item.
/// </summary>
[System.Serializable]
public class PushResult {
    public IPayData payData;
    /// <summary>
    /// Holds one entry per '#'-separated segment of PushDialogString.
    /// </summary>
    public string[] PushDialogStrings;
    public string PushToUIStrings;
    public bool isPackageGift = false;//标识被推送的东西是否是礼包
    public int itemId = -1;//礼包Id，走原为购买的逻辑，购买角色宠物等走原为购买角色的逻辑
    public PushGiftType pushType = PushGiftType.Random;//推送所的类型
    public bool isPushOneKeyUpgrade = false;//标识被推送的东西是否是一键升级服务
}
