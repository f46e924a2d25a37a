/*
 * Every Duration seconds, replays one particle system picked at random from pars, including its
 * children; the countdown restarts from Duration each time it reaches zero.
 */
using UnityEngine;

/*
 * @Description  角色界面装饰品粒子控制类
 */
public class RoleUIFuntionButtonParticleControl : MonoBehaviour
{
    //奖杯粒子特效持续时间
    public float Duration = 2;
    public ParticleSystem[] pars;
    float _curDuration;
    void Start()
    {
        _curDuration = Duration;
    }

    // Update is called once per frame
    void Update()
    {
        _curDuration -= Time.deltaTime;
        if (_curDuration <= 0)
        {
            _curDuration = Duration;
            randomOnePar();
        }
    }

    //随机设置一个粒子特效
    private void randomOnePar()
    {
        int par_index = Random.Range(0, pars.Length);
        pars[par_index].Play(true);
    }
}
