/*
 * Callback contract with one call made when an enemy item is locked and one when it is unlocked.
 */
using UnityEngine;

public interface IShootLockEnemy {
    void LockEnemy(LockedEnemyItem enemy);
    void UnLockEnemy(LockedEnemyItem enemy);
}
