using UnityEngine.Events;

namespace Howin
{
    /// <summary>
    /// 倒计时：RestTime 开始计时，Update 传入经过的时间，到时调用一次所有回调
    /// </summary>
    public class HowinCountdown
    {
        private float time;
        private float timeCurr;
        private bool isRun = false;
        private UnityAction[] actions;

        public HowinCountdown(float time, UnityAction[] actions)
        {
            this.time = time;
            this.actions = actions;
        }

        public bool IsRun
        {
            get { return isRun; }
        }

        public float TimeCurr
        {
            get { return timeCurr; }
        }

        public void RestTime()
        {
            timeCurr = time;
            isRun = true;
        }

        public void Stop()
        {
            isRun = false;
        }

        public void Update(float deltaTime)
        {
            if (!isRun) return;
            timeCurr -= deltaTime;
            if (timeCurr <= 0)
            {
                isRun = false;
                if (actions == null) return;
                for (int i = 0; i < actions.Length; i++)
                {
                    if (actions[i] != null) actions[i]();
                }
            }
        }
    }
}
