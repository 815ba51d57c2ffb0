/*
 * Serializable settings for one effect, filled in through the inspector and read through get-only
 * properties.
 */
using System;
using UnityEngine;

[Serializable]
class EffectData
{
	[SerializeField]
	public GameObject	m_effectPrefab;

	[SerializeField]
	public GameObject	m_warpPrefab;
	
	[SerializeField]
	public int			m_nodeNo;
	
	[SerializeField]
	public int			m_rangeNo;
	
	[SerializeField]
	public float		m_offset;

	[SerializeField]
	public bool			m_tracking;
	
	[SerializeField]
	public bool			m_trackingRot;
	
	[SerializeField]
	public int			m_makeNum;			// 召喚エフェクト数

	[SerializeField]
	public int			m_makeDelay;		// 次の召喚までのフレーム数
	
	[SerializeField]
	public float		m_makeZ;			// 召喚時のオフセット

	[SerializeField]
	public float		m_makeY;			// 召喚時のオフセット
	
	[SerializeField]
	public bool			m_makeRandom;		// ランダムフラグ

	/// <summary>
	/// Defaults to true. Unlike the other fields, it has no property and is read directly.
	/// </summary>
	[SerializeField]
	public bool			m_autoDestruct = true;

	public string Name {
		// Name reads the prefab's name, so m_effectPrefab must be assigned before it is read.
		get{ return m_effectPrefab.name; }
	}
	public int NodeNo {
		get{ return m_nodeNo; }
	}
	public int RangeNo {
		get{ return m_rangeNo; }
	}
	public float Offset {
		get{ return m_offset; }
	}
	public bool Tracking {
		get{ return m_tracking; }
	}
	public bool TrackingRot {
		get{ return m_trackingRot; }
	}
    public int MakeNum {
		get{ return m_makeNum; }
	}
	public int MakeDelay {
		get{ return m_makeDelay; }
	}
	public float MakeZ {
		get{ return m_makeZ; }
	}
	public float MakeY {
		get{ return m_makeY; }
	}
	public bool MakeRandom {
		get{ return m_makeRandom; }
	}
}
