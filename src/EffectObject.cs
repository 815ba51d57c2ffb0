/*
 * Handle for one spawned effect that holds up to two GameObjects, a main instance and a warp-ring
 * instance, and treats them as a unit. Getters read from the main instance and fall back to the
 * warp one, while setters apply to whichever exist. EffectManager fills the two slots, counts
 * deadTime down each frame while deadTimeFlag is set, and uses IsEmpty and Destroy when removing
 * entries.
 */
using UnityEngine;

/// エフェクトオブジェクトクラス
/// エフェクト情報クラス
public class EffectObject
{
	/// エフェクトの実体を返す
	/// <returns>エフェクトの実体</returns>
	public GameObject gameobject{
		// The main instance takes priority; null when both slots are empty.
		get{
			if( m_effect != null ) {
				return m_effect;
			}
			if( m_warpObject != null ) {
				return m_warpObject;
			}
			
			return null;
		}
	}
	/// エフェクトのトランスフォームを取得
	/// <return>エフェクトのトランスフォーム</return>
	public Transform transform{
		get{
			if( m_effect != null ) {
				return m_effect.transform;
			}
			if( m_warpObject != null ) {
				return m_warpObject.transform;
			}
			return null;
		}
	}
	/// エフェクトのエフェクト位置
	/// <return>エフェクトの位置</return>
	public Vector3 Position{
		get{
			// These getters go through transform, so at least one instance must be set or they
			// throw NullReferenceException.
			return transform.position;
		}
		set{
			if( m_effect != null ) {
				m_effect.transform.position		= value;
			}
			if( m_warpObject != null ) {
				m_warpObject.transform.position	= value;
			}
		}
	}
	/// エフェクトのエフェクトローカル位置
	/// <return>エフェクトのエフェクトローカル位置</return>
	public Vector3 LocalPosition{
		get{
			return transform.localPosition;
		}
		set{
			if( m_effect != null ) {
				m_effect.transform.localPosition		= value;
			}
			if( m_warpObject != null ) {
				m_warpObject.transform.localPosition	= value;
			}
		}
	}
	/// エフェクトの回転を取得または設定
	/// <return>エフェクトの回転</return>
	public Quaternion Rotation{
		get{
			return transform.rotation;
		}
		set{
			if( m_effect != null ) {
				m_effect.transform.rotation		= value;
			}
			if( m_warpObject != null ) {
				m_warpObject.transform.rotation	= value;
			}
		}
	}
	/// エフェクトのローカル回転を取得または設定
	/// <return>エフェクトのローカル回転</return>
	public Quaternion LocalRotation{
		get{
			return transform.localRotation;
		}
		set{
			if( m_effect != null ) {
				m_effect.transform.localRotation	= value;
			}
			if( m_warpObject != null ) {
				m_warpObject.transform.localRotation	= value;
			}
		}
	}
	/// エフェクトのスケールを取得または設定
	/// <return>エフェクトのスケール</return>
	public Vector3 Scale{
		get{
			return transform.localScale;
		}
		set{
			if( m_effect != null ) {
				m_effect.transform.localScale		= value;
			}
			if( m_warpObject != null ) {
				m_warpObject.transform.localScale	= value;
			}
		}
	}
	/// エフェクトの親のトランスフォームを取得または設定します
	/// <return>親のトランスフォーム</return>
	public Transform Parent{
		get{
			return transform.parent;
		}
		set{
			if( m_effect != null ) {
				m_effect.transform.parent		= value;
			}
			if( m_warpObject != null ) {
				m_warpObject.transform.parent	= value;
			}
		}
	}
	/// エフェクトの生存チェック
	/// <returns>生存していたらtrueを返す</returns>
	public bool IsAlive{
		get{
			if( Check( m_effect ) ) {
				return true;
			}
			if( Check( m_warpObject ) ) {
				return true;
			}
			return false;
		}
	}
	// このインスタンスが空に成りました
	internal bool IsEmpty{
		get{
			// True once both slots have been cleared, which is when EffectManager drops the entry
			// from its list.
			return m_effect == null && m_warpObject == null;
		}
	}
	// 物理削除
	internal void Destroy()
	{
		// Unity's object check also skips objects already destroyed elsewhere; both slots are
		// nulled so IsEmpty becomes true.
		if( m_effect ) {
			UnityEngine.Object.Destroy( m_effect );
			m_effect	= null;
		}
		if( m_warpObject ) {
			UnityEngine.Object.Destroy( m_warpObject );
			m_warpObject	= null;
		}
	}
	
	/// エフェクトの一時停止
	/// ・アニメーションの一時停止
	/// ・パーティクルの一時停止
	internal void Stop()
	{
		// Only components on the two root objects are stopped; children keep running.
		if( m_effect ) {
			if( m_effect.GetComponent<Animation>() ) {
				m_effect.GetComponent<Animation>().Stop();
			}
			if( m_effect.GetComponent<ParticleSystem>() ) {
				m_effect.GetComponent<ParticleSystem>().Stop();
			}
		}
		if( m_warpObject ) {
			if( m_warpObject.GetComponent<Animation>() ) {
				m_warpObject.GetComponent<Animation>().Stop();
			}
			if( m_warpObject.GetComponent<ParticleSystem>() ) {
				m_warpObject.GetComponent<ParticleSystem>().Stop();
			}
		}
	}

	/// エフェクトゲームオブジェクトを格納
	// ゲームオブジェクト
	public GameObject m_effect		= null;
	// ワープ用エフェクト
	public GameObject m_warpObject	= null;
	// エフェクトの死にまでの時間、１秒で30進みます
	public int deadTime		= 7*30;	//--寿命設定
	/// <summary>
	/// When false, EffectManager.Update skips this entry's countdown and holds its remaining time;
	/// deadTime starts at 210 and drops by one per Update.
	/// </summary>
	public bool deadTimeFlag = true;

	//=========================================================================
	// private
	//=========================================================================
	/// エフェクトの生存チェック
	/// <param name="obj">エフェクトゲームオブジェクト</param>
	/// <returns>生存していたらtrueを返す</returns>
	private bool Check( GameObject obj )
	{
		// エフェクトが生存している
		bool aliveFlag	= false;
		
		// An object is alive when it, or any descendant reached by recursion, has a playing
		// Animation or a particle system that is still alive; null counts as dead.
		if( obj == null ){
			return false;
		}
		if( obj.GetComponent<Animation>() ) {
			if( obj.GetComponent<Animation>().isPlaying ) {
				return true;
			}
		}
		if( obj.GetComponent<ParticleSystem>() ) {
			if( obj.GetComponent<ParticleSystem>().IsAlive() ) {
				return true;
			}
		}
		for( int i = 0; i < obj.transform.childCount; i++ ){
			if( Check( obj.transform.GetChild( i ).gameObject ) ) {
				return true;
			}
		}

		return aliveFlag;
	}
}
