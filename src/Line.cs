/*
 * Holds a polyline's points and color, builds a point-pair segment array for output, and carries a
 * flag that marks the line for deletion.
 */
using UnityEngine;

public class Line{
	
	private Color m_BaseColor;
	private Vector2[] m_BaseVtx;
	private Vector2[] m_OutputVtx;
	
	private bool m_IsDelete;
	
	public Line()
	{
		m_BaseColor = Color.white;
		m_BaseVtx = null;
		m_OutputVtx = null;
	}
	
	public void Delete()
	{
		m_IsDelete = true;
	}
	
	public void SetBaseVtx( Vector2[] vtx )
	{
		// 元座標をセットし、アウトプット用に変換する
		m_BaseVtx = vtx;
		
		// Each consecutive pair of points becomes one segment: 3 points fill slots 0-3 with
		// (v0,v1) and (v1,v2). An empty array gives an empty output.
		m_OutputVtx = new Vector2[vtx.Length*2];
		
		for( int i=0; i<vtx.Length-1; i++ )
		{
			m_OutputVtx[i*2+0] = m_BaseVtx[i];
			m_OutputVtx[i*2+1] = m_BaseVtx[i+1];
		}
	}
	
	public void SetBaseColor( Color hColor ){ m_BaseColor = hColor; }
	public Color GetBaseColor(){ return m_BaseColor; }
	
	public Vector2[] GetBaseVertex() { return m_BaseVtx; }
	public Vector2[] GetOutputVertex() { return m_OutputVtx; }

	public bool IsDelete { get{ return m_IsDelete; } }
}
