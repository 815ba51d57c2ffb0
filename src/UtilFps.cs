using UnityEngine;

public class UtilFps
{
	private float m_Accum = 0; // FPS accumulated over the interval
	private float m_TimeLeft; // Left time for current interval
	private float m_Fps;
	private int m_Frames; // Frames drawn over the interval
	/// <summary>
	/// The FPS value is refreshed every 0.5 seconds of game time.
	/// </summary>
	private float m_Interval = 0.5f; // FPS is calculate over this interval

	public UtilFps()
	{
	}

	public float Fps
	{
		get
		{
			return m_Fps;
		}
	}

	public void Init()
	{
		// 変数初期化
		m_TimeLeft = m_Interval;
	}

	public void Update()
	{
		m_TimeLeft -= Time.deltaTime;
		// Averages timeScale/deltaTime over the frames in the interval; a zero deltaTime gives
		// infinity.
		m_Accum += Time.timeScale / Time.deltaTime;
		++m_Frames;
 
		// Interval ended - update the FPS value
		if (m_TimeLeft <= 0.0)
		{
			m_Fps = m_Accum / m_Frames;
			m_TimeLeft = m_Interval;
			m_Accum = 0;
			m_Frames = 0;
		}
	}
}
