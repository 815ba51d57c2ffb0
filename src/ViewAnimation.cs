/*
 * Interpolates a ViewTransformData linearly from a start value to a target over a set time. The
 * usual order is SetBase, which also copies into the target so nothing moves, then writing into
 * Target, then AnimStart. After that, each frame calls Update with the elapsed time and then
 * GetAnimTransform to read the blend. Update clamps the elapsed count to the duration, so the
 * final read lands exactly on the target.
 */
using UnityEngine;

/// <summary>
/// Viewの変化アニメーション
/// Base（開始値）から Target（目標値）へ時間で補間する
/// </summary>
public class ViewAnimation
{
	//補間方法
	public enum InterpolationType
	{
		Linear,
	}

	public InterpolationType	interpolationType	= InterpolationType.Linear;

	private ViewTransformData	m_Base				= new ViewTransformData();	//開始値
	private ViewTransformData	m_Target			= new ViewTransformData();	//目標値
	private float				m_Time				= 0.0f;						//アニメーション時間
	private float				m_Count				= 0.0f;						//経過時間
	/// <summary>
	/// Starts true, so Update does nothing until AnimStart.
	/// </summary>
	private bool				m_IsAnimEnd			= true;

	public ViewTransformData Base
	{
		get { return m_Base; }
	}

	public ViewTransformData Target
	{
		get { return m_Target; }
	}

	public bool IsAnimEnd
	{
		get { return m_IsAnimEnd; }
	}

	public void CopyTo( ViewAnimation anim )
	{
		anim.interpolationType = interpolationType;
		m_Base.CopyTo( anim.m_Base );
		m_Target.CopyTo( anim.m_Target );
		anim.m_Time = m_Time;
		anim.m_Count = m_Count;
		anim.m_IsAnimEnd = m_IsAnimEnd;
	}

	/// <summary>
	/// 開始値をセットする。目標値も同じにするので、目標をセットするまでは動かない
	/// </summary>
	public void SetBase( ViewTransformData data )
	{
		data.CopyTo( m_Base );
		data.CopyTo( m_Target );
	}

	//アニメーション開始
	public void AnimStart( float time )
	{
		m_Time = time;
		m_Count = 0.0f;
		m_IsAnimEnd = false;
	}

	//アニメーション停止
	public void AnimStop()
	{
		m_IsAnimEnd = true;
	}

	public void Update( float dt )
	{
		if( m_IsAnimEnd )
		{
			return;
		}

		m_Count += dt;
		if( m_Count >= m_Time )
		{
			// Clamping keeps t at most 1, so an overshooting frame never blends past the target.
			m_Count = m_Time;
			m_IsAnimEnd = true;
		}
	}

	/// <summary>
	/// 現在の補間値を data に書き込む
	/// </summary>
	public void GetAnimTransform( ViewTransformData data )
	{
		// A zero or negative duration gives t = 1, which jumps straight to the target. Example: a
		// count of 0.25 with a time of 1.0 gives t = 0.25, a quarter of the way.
		float t = ( m_Time > 0.0f ) ? ( m_Count / m_Time ) : 1.0f;

		data.X		= Mathf.Lerp( m_Base.X, m_Target.X, t );
		data.Y		= Mathf.Lerp( m_Base.Y, m_Target.Y, t );
		data.Width	= Mathf.Lerp( m_Base.Width, m_Target.Width, t );
		data.Height	= Mathf.Lerp( m_Base.Height, m_Target.Height, t );
		data.ScaleX	= Mathf.Lerp( m_Base.ScaleX, m_Target.ScaleX, t );
		data.ScaleY	= Mathf.Lerp( m_Base.ScaleY, m_Target.ScaleY, t );
		data.Rot	= Mathf.Lerp( m_Base.Rot, m_Target.Rot, t );
		data.Col	= Color.Lerp( m_Base.Col, m_Target.Col, t );
	}
}
