using UnityEngine;

/// ビルボードモデルクラス
public class BillboardModel {

#region メンバ変数
	
	/*!
	*  @brief	付加番号 BillboardMeshリストの位置
	*/
	protected int			m_addNo;
	
	/*!
	*  @brief	座標
	*/
	protected Vector3		m_position;

	/*!
	*  @brief	回転
	*/
	protected Quaternion	m_rotation;

	/*!
	*  @brief	拡大縮小
	*/
	protected Vector2		m_scale;

	/*!
	*  @brief	UV Min
	*/
	protected Vector2		m_uv0;
	
	/*!
	*  @brief	UV Max
	*/
	protected Vector2		m_uv1;
	
	/*!
	*  @brief	乗算カラー
	*/
	protected Color			m_color;
	
	/*!
	*  @brief	描画するかどうか
	*/
	protected bool			m_visible;

#endregion

	/*!
	*  @brief	付加番号 BillboardMeshリストの位置
	*/
	public int AddNo
	{
		get { return m_addNo; }
		set { m_addNo = value; }
	}

	/*!
	*  @brief	座標
	*/
	public Vector3 Position
	{
		get { return m_position; }
		set { m_position = value; }
	}

	/*!
	*  @brief	回転
	*/
	public Quaternion Rotation
	{
		get { return m_rotation; }
		set { m_rotation = value; }
	}

	/*!
	*  @brief	拡大縮小
	*/
	public Vector2 Size
	{
		get { return m_scale; }
		set { m_scale = value; }
	}

	/*!
	*  @brief	UV Min
	*/
	public Vector2 UV0
	{
		get { return m_uv0; }
		set { m_uv0 = value; }
	}

	/*!
	*  @brief	UV Max
	*/
	public Vector2 UV1
	{
		get { return m_uv1; }
		set { m_uv1 = value; }
	}
	
	/*!
	*  @brief	カラー
	*/
	public Color ModurationColor
	{
		get { return m_color; }
		set { m_color = value; }
	}

	/*!
	*  @brief	描画するかどうか
	*/
	public bool Visible
	{
		get { return m_visible; }
		set { m_visible = value; }
	}

	/// 初期化
	public virtual void Initialize()
	{
		// -1 marks the model as not added to any mesh; BillboardModelRenderer.Delete ignores it.
		m_addNo = -1;
		m_position = Vector3.zero;
		m_scale = Vector2.one;
		m_uv0 = Vector2.zero;
		m_uv1 = Vector2.one;
		// Starts with UV0 at (0,1) and UV1 at (1,0) after the flip.
		m_uv0.y = 1.0f - m_uv0.y;
		m_uv1.y = 1.0f - m_uv1.y;
		
		m_color = Color.white;
		m_visible = true;
	}

	/// 更新
	public virtual void Update()
	{
	}

	/// セグメントを算出
	protected int CalcSegmentNo( float time, int divX, int divY, float length )
	{
		// Frame index in a divX by divY sheet. For time 0.5, length 1 and a 4x2 sheet, 0.5 of 8
		// frames gives frame 4, wrapping each length. A non-positive grid or length returns 0.
		int del = divX * divY;
		if( del <= 0 || length <= 0.0f ){ return 0; }
		return (int)(time / length * del) % del;
	}
	
	/// UVを算出
	protected void CalcSegmentUV( int segmentNo, int divX, int divY )
	{
		// Frames go left to right, then row by row. Frame 5 in a 4x2 sheet gives UV0 (0.25, 0.5)
		// and UV1 (0.5, 1.0). divX and divY must be non-zero.
		m_uv0.x = (float)(segmentNo % divX)/ (float)divX;
		m_uv0.y = (float)(segmentNo / divX)/ (float)divY;
		m_uv1.x = m_uv0.x + 1.0f / divX;
		m_uv1.y = m_uv0.y + 1.0f / divY;
	}
}
