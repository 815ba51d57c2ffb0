// Stand-in for the CRIWARE ADX2 player: no sound device; it keeps its state and a playback clock and plays nothing.
using System.Diagnostics;

public static class CriAtomEx
{
	public enum Format { HCA }
	public enum ResumeMode { PausedPlayback }
}

/// <summary>Handle of one started playback.</summary>
public struct CriAtomExPlayback
{
}

public class CriAtomExPlayer
{
	public enum Status { Stop, Playing }

	private readonly Stopwatch m_Clock = new Stopwatch();
	private Status m_Status = Status.Stop;
	private bool m_Paused;
	private string m_Path;
	private float m_Volume = 1.0f;
	private bool m_Loop;
	private bool m_Fader;
	private int m_FadeOutTime;
	private int m_SamplingRate;
	private CriAtomEx.Format m_Format;

	public CriAtomExPlayer(int max_path, int max_path_strings)
	{
	}

	public void SetFormat(CriAtomEx.Format format) { m_Format = format; }
	public void SetSamplingRate(int rate) { m_SamplingRate = rate; }
	public void AttachFader() { m_Fader = true; }
	public void SetFadeOutTime(int ms) { m_FadeOutTime = ms; }
	public void Loop(bool sw) { m_Loop = sw; }
	public void SetFile(object binder, string path) { m_Path = path; }
	public void SetVolume(float volume) { m_Volume = volume; }

	/// <summary>There is no device to hand the parameters on to.</summary>
	public void Update(CriAtomExPlayback playback)
	{
	}

	public CriAtomExPlayback Start()
	{
		m_Status = Status.Playing;
		m_Paused = false;
		m_Clock.Restart();
		return new CriAtomExPlayback();
	}

	public void Stop()
	{
		m_Status = Status.Stop;
		m_Paused = false;
		m_Clock.Reset();
	}

	public void Pause()
	{
		m_Paused = true;
		m_Clock.Stop();
	}

	public void Resume(CriAtomEx.ResumeMode mode)
	{
		m_Paused = false;
		if (m_Status == Status.Playing) m_Clock.Start();
	}

	public bool IsPaused() { return m_Paused; }
	public Status GetStatus() { return m_Status; }

	/// <summary>Milliseconds played since Start, paused time left out.</summary>
	public long GetTime() { return m_Clock.ElapsedMilliseconds; }

	public void Dispose() { Stop(); }
}
