namespace CarrotBoss
{
    /// <summary>
    /// 敌人死亡时的回调
    /// </summary>
    public delegate void EnemyCallBack(Enemy enemy);
}
