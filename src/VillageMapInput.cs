/*
 * Holds village map input state in static fields that callers set and read through properties; the
 * class itself reads no device. Chip coordinates and selection values default to -1. Initialize
 * restores those to -1 and the chip touch type to NONE, but leaves the touch state, count, frame,
 * and the enable and release flags unchanged.
 */
using UnityEngine;

//村マップ上の入力すべてを処理する

public static class VillageMapInput{
	
// MEMBER
	public static bool m_InitFg = false;
	
// VAL
	public enum eChipTouchType {
		NONE = 0,
		RELEASE,
		LONG,
		//
		NUM,
	}
	
	/// <summary>
	/// Selection values start at -1, and within this class only Initialize sets them back to -1.
	/// </summary>
	public static int SelGroupNo{
		get{ return m_SelGroupNo; }
		set{ m_SelGroupNo = value; }
	}
	public static int SelDevPosX{
		get{ return m_SelDevPosX; }
		set{ m_SelDevPosX = value; }
	}
	public static int SelDevPosY{
		get{ return m_SelDevPosY; }
		set{ m_SelDevPosY = value; }
	}
	
	//チップタッチタイプ
	public static eChipTouchType MapChipTouchType{
		get{ return m_MapChipTouchType; }
		set{ m_MapChipTouchType = value; }
	}
	
	//ロング
	public static bool IsMapChipTouchLong{
		get{
			// This check and the release check below read the same field, so at most one of them
			// is true at a time.
			if( m_MapChipTouchType == eChipTouchType.LONG ){
				return true;
			}
			return false;
		}
	}
	
	//リリース
	public static bool IsMapChipTouchRelease{
		get{
			if( m_MapChipTouchType == eChipTouchType.RELEASE ){
				return true;
			}
			return false;
		}
	}
	
	//タッチX
	public static int MapChipTouchX{
		get{ return m_MapChipTouchX; }
		set{ m_MapChipTouchX = value; }
	}
	
	//タッチY
	public static int MapChipTouchY{
		get{ return m_MapChipTouchY; }
		set{ m_MapChipTouchY = value; }
	}
	
	//オーバーX
	public static int MapChipOverX{
		get{ return m_MapChipOverX; }
		set{ m_MapChipOverX = value; }
	}
	
	//オーバーY
	public static int MapChipOverY{
		get{ return m_MapChipOverY; }
		set{ m_MapChipOverY = value; }
	}
	
	//ムーブX
	public static int MapChipMoveX{
		get{ return m_MapChipMoveX; }
		set{ m_MapChipMoveX = value; }
	}
	
	//ムーブY
	public static int MapChipMoveY{
		get{ return m_MapChipMoveY; }
		set{ m_MapChipMoveY = value; }
	}
	
	public enum eTouchState{
		NONE = 0,
		BEGIN,
		PRESS,
		RELEASE,
		NUM,
	}
	
	public static eTouchState TouchState{
		get{ return m_TouchState; }
		set{ m_TouchState = value; }
	}
	
	public static int TouchCount{
		get{ return m_TouchCount; }
		set{ m_TouchCount = value; }
	}
	
	public static int TouchFrame{
		get{ return m_TouchFrame; }
		set{ m_TouchFrame = value; }
	}
	
	public static bool TouchStateEnable{
		get{ return m_TouchStateEnable; }
		set{ m_TouchStateEnable = value; }
	}
	
	public static bool TouchRelease{
		get{ return m_TouchRelease; }
		set{ m_TouchRelease = value; }
	}
	
// VAL

// FUNC
	public static void Initialize(){
		// Reproduces the field initializer values, so calling this before each map use starts the
		// chip and selection state fresh. The touch state fields keep whatever values they had.
		m_MapChipTouchType = eChipTouchType.NONE;
		m_MapChipTouchX = -1;
		m_MapChipTouchY = -1;	//タッチしてないので初期化
		m_MapChipOverX = -1;
		m_MapChipOverY = -1;
		m_MapChipMoveX = -1;
		m_MapChipMoveY = -1;
		
		m_SelGroupNo = -1;
		m_SelDevPosX = -1;
		m_SelDevPosY = -1;
	}
	
// VAL
	static private int m_MapChipTouchX = -1;		// タッチ座標　チップ単位	X
	static private int m_MapChipTouchY = -1;		// タッチ座標　チップ単位	Y
	static private int m_MapChipOverX = -1;		// タッチ座標　チップ単位	X
	static private int m_MapChipOverY = -1;		// タッチ座標　チップ単位	Y
	static private int m_MapChipMoveX = -1;		// タッチ座標　チップ単位	X
	static private int m_MapChipMoveY = -1;		// タッチ座標　チップ単位	Y
	
	static private int m_SelGroupNo = -1;
	static private int m_SelDevPosX = -1;
	static private int m_SelDevPosY = -1;
	static private eChipTouchType m_MapChipTouchType;
	static private eTouchState 	m_TouchState;
	/// <summary>
	/// The only touch field that starts true. Initialize does not reset it, so a false value
	/// persists until it is set again.
	/// </summary>
	static private bool 		m_TouchStateEnable = true;
	static private bool 		m_TouchRelease;
	static private int 			m_TouchCount;
	static private int 			m_TouchFrame;
}
