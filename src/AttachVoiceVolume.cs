/*
 * Turns each listed AudioSource on and sets it to the voice volume from Sound.Instance, or turns
 * it off when that volume is zero or less. Awake and OnEnable run the same pass, so the setting is
 * applied again each time the object is re-enabled.
 */
using UnityEngine;

public class AttachVoiceVolume : MonoBehaviour {
	
	// ボイスのON/OFFに応じてAudioSourceコンポーネントの有効/無効を切りかえるやつ
	public AudioSource[] voice_audiosource;// ボイスソースを設定する
	
	void Awake()
	{
		float voice_volume = 0.0f;
		// Without a Sound instance the volume stays 0, so every listed source ends up disabled.
		if(Sound.Instance != null)
		{
			voice_volume = Sound.Instance.GetVoiceVolume(1.0f);	// ボイスのボリュームを取得
		}
		
		if(voice_audiosource != null)
		{
			for(int i = 0;i < voice_audiosource.Length;++i)
			{
				// ボイスのON/OFFで制御する
				if(voice_volume > 0.0f)
				{ 	// ON
					voice_audiosource[i].enabled = true;
					voice_audiosource[i].volume = voice_volume;
				}
				else
				{	// OFF
					voice_audiosource[i].enabled = false;
				}
			}
		}
	}
	
	void OnEnable()
	{
		float voice_volume = 0.0f;
		if(Sound.Instance != null)
		{
			voice_volume = Sound.Instance.GetVoiceVolume(1.0f);	// ボイスのボリュームを取得
		}
		
		if(voice_audiosource != null)
		{
			for(int i = 0;i < voice_audiosource.Length;++i)
			{
				// ボイスのON/OFFで制御する
				if(voice_volume > 0.0f)
				{ 	// ON
					voice_audiosource[i].enabled = true;
					voice_audiosource[i].volume = voice_volume;
				}
				else
				{	// OFF
					voice_audiosource[i].enabled = false;
				}
			}
		}
	}
}
