using UnityEngine;

/// <summary>
/// 敌人的一组动画，依次播放 anims 中的动画
/// </summary>
public class EnemyAnimSc : MonoBehaviour
{
    public Animation ani;
    public string[] anims = new string[0];

    private int animIndex = 0;

    public void PlayAnims()
    {
        if (ani == null)
            ani = GetComponentInChildren<Animation>();
        if (ani == null || anims.Length == 0)
            return;
        AnimationExpend.PlayAnimation(ani, anims[animIndex], false);
        animIndex = (animIndex + 1) % anims.Length;
    }
}
