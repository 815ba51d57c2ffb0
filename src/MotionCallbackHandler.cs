/*
 * Receives string-named callbacks on a model's GameObject and forwards them to the sound, effect,
 * action-timing and camera handlers, passing the sibling Model's Label so receivers can tell which
 * model fired. The sound and effect callbacks return early while ComUpdate.Instance.LowTextureFg
 * is set.
 */
using UnityEngine;

class MotionCallbackHandler: MonoBehaviour
{
	public float root_z = 0;//モーション用の座標

	public void CallbackSePlay( string name )
	{
		Model playerModel = null;

		string work = name;
		if(Sound.Instance == null){ return; }
		// Names beginning with "cv" become a voice name looked up with the Label parsed as a long,
		// so the Label must hold a number here; other names play unchanged as sound effects.
		if(work.Substring(0, 2) == "cv") {
			playerModel = gameObject.GetComponent<Model>();
			work = BattleSound.GetCharaVoiceName(work, long.Parse(playerModel.Label), BattleSound.eCharaVoice.NONE) ;
			if( work == null ){ return; }//まず音がなければ処理は止める

			if( ComUpdate.Instance.LowTextureFg ){ return; }//次に万が一の負荷対処
			if( ComSound.BattleVoiceOffReq ){ return; }//最後に声
			Sound.Instance.PlayVoice( gameObject, work );
		}else {
			if( ComUpdate.Instance.LowTextureFg ){ return; }//最後に効果音
			Sound.Instance.PlaySe( gameObject, work );
		}
	}

	public void CallbackEffectPlay( string name )
	{
		Model playerModel = null;

		if( ComUpdate.Instance.LowTextureFg ){ return; }

		playerModel = gameObject.GetComponent<Model>();
		BattleEffect.CallbackEffectPlay( name, playerModel.Label );
	}

	public void CallbackEffectStop( string name )
	{
		Model playerModel = null;

		if( ComUpdate.Instance.LowTextureFg ){ return; }

		playerModel = gameObject.GetComponent<Model>();
		BattleEffect.CallbackEffectStop( name, playerModel.Label );
	}

	public void CallbackActionTiming( string name )
	{
		Model playerModel = null;

		playerModel = gameObject.GetComponent<Model>();
		BattleMotion.CallbackActionTiming( name, playerModel.CurrentMotionName, playerModel.Label );	
	}

	public void CallbackCameraAction( string name )
	{
		Model playerModel = null;
		playerModel = gameObject.GetComponent<Model>();
		BattleCamera.CallbackCameraAction( name, playerModel.Label);		
	}
}
