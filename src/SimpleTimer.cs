// -----------------------------------------------
// 簡易Timer
// -----------------------------------------------
using UnityEngine;

/// <summary>
/// Interval timer on realtimeSinceStartup, so it runs on real time regardless of time scale.
/// </summary>
class SimpleTimer
{
    // コールバック型
    public delegate void SimpleTimerCallback();

    private float m_Elapsed;
    private float m_Prev;
    private float m_Interval;
    private bool m_Start;
    public bool IsActive { get { return m_Start; } }
    public float Elapsed { get { return m_Elapsed;} }

    // コールバック
    event SimpleTimerCallback m_Callback;

    /// <summary>
    /// 動作開始
    /// </summary>
    public void Start(bool reset=true)
    {
        // Start(false) resumes from the previous reference time, so time spent stopped counts
        // toward the next interval.
        if (reset)
        {
            m_Prev = UnityEngine.Time.realtimeSinceStartup;
        }
        m_Start = true;
    }

    /// <summary>
    /// 動作停止
    /// </summary>
    public void Stop()
    {
        m_Start = false;
    }

    /// <summary>
    /// 時間を更新
    /// </summary>
    public void Update()
    {
        if (!m_Start)
            return;


        float now = UnityEngine.Time.realtimeSinceStartup;
        m_Elapsed = now - m_Prev;
        // With an interval of 0 the callback fires on every Update while running.
        if (m_Elapsed >= m_Interval)
        {
            if (m_Callback != null)
                m_Callback();

            // Reset to now, not to m_Prev plus the interval, so lateness is not carried over; 1.0s
            // interval hit at 1.2s next waits until 2.2s.
            m_Prev = now;
        }
    }

    /// <summary>
    /// コールバック追加
    /// </summary>
    public void AddCallback(SimpleTimerCallback cb)
    {
        m_Callback += cb;
    }

    /// <summary>
    /// コールバック削除
    /// </summary>
    public void SubCallback(SimpleTimerCallback cb)
    {
        m_Callback -= cb;
    }

    /// <summary>
    /// ミリ秒単位でインターバル設定
    /// </summary>
    public void SetIntervalFromMilliSec(float msec)
    {
        // Example: 250 ms gives 0.25 seconds.
        m_Interval = msec * 0.001f;
    }

    /// <summary>
    /// 秒単位でインターバル設定
    /// </summary>
    public void SetIntervalFromSec(float sec)
    {
        m_Interval = sec;
    }

    /// <summary>
    /// 分単位でインターバル設定
    /// </summary>
    public void SetIntervalFromMin(float min)
    {
        m_Interval = min * 60.0f;
    }

}
