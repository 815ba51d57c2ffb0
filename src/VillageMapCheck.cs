/*
 * Holds development-mode checks for the village map, using ComUser and table data.
 * ChkDevelopEnable and ChkBuildEnable each compute a yes/no and cache it for the DevelopEnable and
 * BuildEnable properties. UpdateFacLvupEnable rebuilds a bitset of the facility types that can
 * level up. Two coordinate lists hold chips waiting for an update and chips from which development
 * range is measured. The constructor publishes the object as Instance, and ContChangeScene drops
 * both lists and the instance.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 開発でタップした時に、開発可能なエリアのチェック.
/// </summary>
public class VillageMapCheck 
{
	//==============================================================
	/**
	 * パラメータ定数.
	 */
	private const int		FAC_LVUP_ARRAY_NUM		= 2;		// 施設のレベルアップフラグの配列要素数.

	//==============================================================
	// メンバー変数.
	private VillageMain m_Main;								// 制御の親コンポーネント.
	/// <summary>
	/// Changed only through the DevelopInit property.
	/// </summary>
	private bool m_DevelopInit = false;						// 整地状態の時にカーソルの表示等直接制御したいからここで処理する.
	private bool m_DevelopEnable = false;					// 開発可能かどうかリクエスト.
	private bool m_BuildEnable = false;						// 建設可能かどうかリクエスト.
	/// <summary>
	/// Bitset indexed by eBuildType value, 32 per element, so the two elements cover values 0 to
	/// 63.
	/// </summary>
	private int[]	m_FacLvupFlag = null;					// 施設のレベルアップの有無.

	//==============================================================
	/**
	 * マップチェック情報構造体.
	 */
	public struct UpdatePrm
	{
		public int	x;
		public int	y;
	}
	
	//==============================================================
	/**
	 * 情報Allocator.
	 */
	private List<UpdatePrm>		m_UpdateList = null;		// 変更を求めているマスのリスト.
	
	private List<UpdatePrm>		m_DevEnableList = null;		// 開発可能リスト（タップで開発にはいったとき、開発可能な範囲が記録されているリスト）.

	/// <summary>
	/// コンストラクタ.
	/// </summary>
	public VillageMapCheck( VillageMain parent )
	{
		// The most recently constructed object becomes Instance.
		m_Instance = this;
		
		// VillageMain.
		m_Main = parent;
		
		// 施設レベルアップ.
		m_FacLvupFlag = new int[FAC_LVUP_ARRAY_NUM];
		
		// 該当のリストを初期化.
		m_UpdateList	= new List<UpdatePrm>();
		m_DevEnableList = new List<UpdatePrm>();
		
		// 施設レベルアップ.
		for( int i = 0; i < FAC_LVUP_ARRAY_NUM; i++ ){
			m_FacLvupFlag[i] = 0;
		}
	}
	
	/// <summary>
	/// Sceneの切り替え.
	/// </summary>
	public void ContChangeScene()
	{
		m_UpdateList.Clear();
		m_UpdateList = null;
		
		m_DevEnableList.Clear();
		m_DevEnableList = null;
		
		m_Main = null;
		// The lists are null after this, so no list method may be called afterwards.
		m_Instance = null;
	}

	/// <summary>
	/// 開発可能フラグのリセット.
	/// </summary>
	public void ResetDevelopEnable()
	{
		m_DevelopEnable = false;
	}

	/// <summary>
	/// 開発可能かどうか.
	/// </summary>
	public bool ChkDevelopEnable( eDevStat stat, eBuildKind kind, int level )
	{
		// Cleared first, so every early false return also leaves DevelopEnable false.
		m_DevelopEnable = false;
		
		if( stat == eDevStat.UNREASON ){
			return false;
		}
		
		// Only POSS_DEVELOP and SCALE continue; the UNREASON check above gives the same false
		// result.
		if( stat != eDevStat.POSS_DEVELOP && stat != eDevStat.SCALE ){
			return false;
		}
		
		// 条件チェック.
		bool set;

		// 必要な施設が定義されているか確認.
		int need_faci = VillageDefine.GetDevLevelParam( kind, level, VillageDefine.eDevLevelItem.NEED_FACI );
		// A value of 0 or less means no facility is required, only the MONEY price.
		if( need_faci <= 0 ){
			// お金のみのパターン.
			int price = VillageDefine.GetDevLevelParam( kind, level, VillageDefine.eDevLevelItem.MONEY );
			if( ComUser.MoneyRest < price ){
				set = false;
			}else{
				set = true;
			}

		// 施設が必要なパターン.
		}else{
			// 施設のレベルを確認.
			int faci_level = ComUser.ChkFacPlacement( (eBuildType)need_faci );
			// A placement level of 0 or less means the required facility is not placed.
			if( faci_level <= 0 ){
				set = false;

			// 施設レベルが足りないか.
			}else if( faci_level < VillageDefine.GetDevLevelParam( kind, level, VillageDefine.eDevLevelItem.NEED_LEVEL ) ){
				set = false;

			// 必要分の資金があるか.
			}else{
				// 施設のレベルに応じて資金が変わるので現在の施設レベルを取得.
				int price = VillageDefine.GetDevLevelEffParam( kind, level, faci_level );
				if( ComUser.MoneyRest < price ){
					set = false;
				}else{
					set = true;
				}
			}
		}

		m_DevelopEnable = set;
		
		return set;
	}

	/// <summary>
	/// フラグ解除.
	/// </summary>
	public void ResetBuildEnable()
	{
		m_BuildEnable = false;
	}

	/// <summary>
	/// 確認 建設可能.
	/// </summary>
	/// <returns>確認 建設可能.</returns>
	public bool ChkBuildEnable()
	{
		m_BuildEnable = false;
		bool set = false;
		
		// 象のレベル.
		int max = VillageDefine.GetFacLevelMax( eBuildKind.SYMBOL );
		
		// 象以外の確認.
		for( int i = 1; MapFacBuildNum.m_FacBuildMax[i,0] >= 0; i++ ){
			eBuildType build = (eBuildType)MapFacBuildNum.m_FacBuildMax[i,0];
			
			// 象の最大値で探してるから施設レベルと合わない場合もあるけど、どちらにせよ一個は建てられる.
			
			if( MapFacBuildNum.m_FacBuildMax[i,1] <= max ){
				// Only types not yet placed (negative result) count as buildable.
				if( ComUser.ChkFacPlacement( build ) < 0 ){
					//建設可能判定.
					if( MapFacBuildNum.m_FacBuildMax[i,1] <= ComUser.SymbolLevel ){
						if( m_Main.MapMain.ChkBuildPossibleFlag( VillageDefine.ConvBuildTypeToBuildKind( build ), 1 ) == 0 ){
							set = true;
							break;
						}
					}
				}
			}
		}
		
		m_BuildEnable = set;
		
		return set;
	}

	//--------------------------------------------------------------
	// 施設レベルアップ関連.

	/// <summary>
	/// 施設のレベルアップできるかのフラグをたてる.
	/// </summary>
	public void SetFacLvupBitFg( eBuildType build_type )
	{
		// フラグセット.
		int no = (int)build_type;
		// Picks the element and the bit; for example, type 37 gives element 1, bit 5, t = 32.
		int tbl_no = no >> 5;
		int t = 1 << ( no - ( tbl_no << 5 ) );
		
		m_FacLvupFlag[tbl_no] |= t;
	}
	
	/// <summary>
	/// 施設のレベルアップ可能かを取得.
	/// </summary>
	public bool GetFacLvupBitFg( eBuildType build_type )
	{
		// フラグセット.
		int no = (int)build_type;
		int tbl_no = no >> 5;
		int t = 1 << ( no - ( tbl_no << 5 ) );
		
		// True only if that type's bit is set.
		return ( m_FacLvupFlag[tbl_no] & t ) == t;
	}
	
	/// <summary>
	/// 施設レベルアップのフラグクリア.
	/// </summary>
	public void ClearFacLvupBitFg()
	{
		for( int i = 0; i < FAC_LVUP_ARRAY_NUM; i++ ){
			m_FacLvupFlag[i] = 0;
		}
	}
	
	/// <summary>
	/// 施設レベルアップのフラグを更新.
	/// </summary>
	public void UpdateFacLvupEnable()
	{
		// いったんクリア.
		ClearFacLvupBitFg();
		
		// 象のレベル.
		int max = VillageDefine.GetFacLevelMax( eBuildKind.SYMBOL );
		int no = 0;
		
		// 象以外の確認.
		for( int i = 1; MapFacBuildNum.m_FacBuildMax[i,0] >= 0; i++ ){
			eBuildType build = (eBuildType)MapFacBuildNum.m_FacBuildMax[i,0];
			
			// 現レベルに設置済みか確認.
			if( MapFacBuildNum.m_FacBuildMax[i,1] <= max ){
				// For placed types (above 0), checks whether the next level, no + 1, could be
				// built.
				no = ComUser.ChkFacPlacement( build );
				if( no > 0 ){
					// 確認するレベルは現在作られている設置物よりレベルが一つ上でやる.
					if( m_Main.MapMain.ChkBuildPossibleFlag( VillageDefine.ConvBuildTypeToBuildKind( build ), no + 1 ) == 0 ){
						SetFacLvupBitFg( build );
					}
				}
			}
		}
		
		// 象のアップグレード.
		no = ComUser.ChkFacPlacement( eBuildType.SYMBOL );
		// レベル.
		if( no < max ){
			// 確認するレベルは現在作られている設置物よりレベルが一つ上でやる.
			if( m_Main.MapMain.ChkBuildPossibleFlag( eBuildKind.SYMBOL, no + 1 ) == 0 ){
				// The symbol is handled here because the loop starts at row 1; it is checked only
				// while its level is below the maximum.
				SetFacLvupBitFg( eBuildType.SYMBOL );
			}
		}
	}

	//--------------------------------------------------------------
	// 開発からマップに戻ってきたときの対応用.
	
	/// <summary>
	/// 開発完了リクエストのクリア.
	/// </summary>
	public void ClearUpdateList()
	{
		m_UpdateList.Clear();
	}

	/// <summary>
	/// 開発完了リクエスト追加.
	/// </summary>
	public void AddUpdateList( int x, int y )
	{
		UpdatePrm prm;
		prm.x = x;
		prm.y = y;
		
		// Struct equality compares x and y, so a repeated chip is not added twice.
		if( m_UpdateList.Contains( prm ) == false ){
			m_UpdateList.Add( prm );
		}
	}

	/// <summary>
	/// 開発完了リクエスト取得.
	/// </summary>
	public UpdatePrm GetUpdateList( int index )
	{
		// index must be less than GetUpdateListCount().
		return m_UpdateList[index];
	}
	
	/// <summary>
	/// 開発完了リクエストの数を取得.
	/// </summary>
	public int GetUpdateListCount()
	{
		return m_UpdateList.Count;
	}

	//--------------------------------------------------------------
	// 開発可能範囲の制御.

	/// <summary>
	/// 開発可能リストのクリア.
	/// </summary>
	public void ClearDevEnableList()
	{
		m_DevEnableList.Clear();
	}
	
	/// <summary>
	/// 開発可能リストの追加.
	/// </summary>
	public void AddDevEnableList( int x, int y )
	{
		UpdatePrm prm;
		prm.x = x;
		prm.y = y;
		
		if( m_DevEnableList.Contains( prm ) == false ){
			m_DevEnableList.Add( prm );
		}
	}
	
	/// <summary>
	/// 開発可能リストから記録を取り消す.
	/// </summary>
	public void DelDevEnableList( int x, int y )
	{
		UpdatePrm prm;
		prm.x = x;
		prm.y = y;
		
		// Removes the first equal entry; if none matches, nothing changes.
		m_DevEnableList.Remove( prm );
	}

	/// <summary>
	/// 開発可能範囲内か確認.
	/// </summary>
	public bool ChkDevEnableRange( int x, int y, int len )
	{
		bool flag = false;
		
		int dis = 0;
		// Uses Manhattan distance and returns true if any recorded chip lies within len. For
		// example, (5,5) and (3,4) are 3 apart, which passes for len 3. An empty list gives false.
		for( int i = 0; i < m_DevEnableList.Count; i++ ){
			UpdatePrm prm = m_DevEnableList[i];
			
			// 距離計算.
			dis = UnityEngine.Mathf.Abs( x - prm.x ) + UnityEngine.Mathf.Abs( y - prm.y );
			
			// 開発距離内なら可.
			if( ( len - dis ) >= 0 ){
				flag = true;
				break;
			}
		}
		
		return flag;
	}
	
	//--------------------------------------------------------------
	private static VillageMapCheck m_Instance = null;
	public static VillageMapCheck Instance{
		get{ return m_Instance; }
	}
	
	public bool DevelopInit{
		get{ return m_DevelopInit; }
		set{ m_DevelopInit = value; }
	}
	
	public bool DevelopEnable{
		get{ return m_DevelopEnable; }
	}
	
	public bool BuildEnable{
		get{ return m_BuildEnable; }
	}
}
