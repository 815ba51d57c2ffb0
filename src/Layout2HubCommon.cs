/*
 * Wraps 2D layout units for hub screens. ComReferenceItemUnitLayout2 collects asset names with
 * reference types, copies them into a DataReferenceItem, and hands that item to
 * DataReferenceCounter for reference tracking and to asset bundle loading. ComBaseUnitLayout2 is a
 * base whose subclasses set layout path, view data, animation paths and button ids through
 * write-only properties, then call CreateUnit to build a UnitLayout2 and register it, its scrolls
 * and its animation units with a Disp2DScreen2. Guarded helpers then show, move, label and number
 * its views, and DeleteUnit unregisters and destroys it.
 */
using System;
using System.Collections.Generic;
using nsComDisp2DScreen;
using UnityEngine;

// 指定参照データクラス
public class ComReferenceItemUnitLayout2
{
	/// <summary>
	/// Only the dictionary's starting capacity; more names can still be added.
	/// </summary>
	private const int LIST_MAX = 100;
	
	private Dictionary<string, DataReferenceItem.Type>	m_List;
	private DataReferenceItem							m_DataReferenceItem;
	
	//コンストラクタ
	public ComReferenceItemUnitLayout2( string name )
	{
		m_List = new Dictionary<string, DataReferenceItem.Type>( LIST_MAX );
		m_DataReferenceItem = new DataReferenceItem( name );
	}
	
	//--------------------------------------------------------------------
	// プロパティ
	
	// 参照依存権情報
	public DataReferenceItem DataReferenceItem
	{
		get { return m_DataReferenceItem; }
		set { m_DataReferenceItem = value; }
	}
	
	//--------------------------------------------------------------------
	
	// アイテム追加
	public void Add( string name, DataReferenceItem.Type type )
	{
		DataReferenceItem.Type work;
		// The first type given for a name is kept; later Adds with the same name are ignored.
		if( m_List.TryGetValue( name, out work ) == false )
		{
			m_List.Add( name, type );
		}
	}
	
	// 参照データに依存権情報追加
	public void AddRefItem()
	{
		if( m_DataReferenceItem != null )
		{
			// Copies every collected name with the third argument true; does nothing if the item
			// was set to null through the property.
			foreach( KeyValuePair<string, DataReferenceItem.Type> pair in m_List )
			{
				m_DataReferenceItem.Add( pair.Key, pair.Value, true );
			}
		}
	}
	
	// リファレンス管理開始
	public void StartReference()
	{
		DataReferenceCounter.StartReference( m_DataReferenceItem );
	}
	
	// リファレンス管理終了
	public void EndReference()
	{
		DataReferenceCounter.EndReference( m_DataReferenceItem );
	}
	
	// AssetBundleロード開始
	public void LoadAssetBundle_Start()
	{
		m_DataReferenceItem.LoadAssetBundle_Start();
	}
	
	// AssetBundleロード更新
	public bool LoadAssetBundle_Update()
	{
		return m_DataReferenceItem.LoadAssetBundle_Update();
	}
	
	// どこからも参照されていないアセットの破棄
	public void UnloadUnReferenceData( DataReferenceCounter.UnReferenceType type = DataReferenceCounter.UnReferenceType.VillageDefault, bool cacheFg = false )
	{
		// Ignores this object's list and item and acts on whatever DataReferenceCounter holds, by
		// the given type and cache flag.
		DataReferenceCounter.UnloadUnReferenceData( type, cacheFg );
	}

}

// ユニットベースクラス
public class ComBaseUnitLayout2
{
	// アニメーション用
	public class AnimeLayoutPath : UnitLayoutPath
	{
		public string m_Id;
		
		public AnimeLayoutPath( string id, string layout_path ) : base( layout_path, null )
		{
			// This id is what SetAnime matches against the animation unit IDs.
			m_Id = id;
		}
	}
	
	private Disp2DScreen2				m_RefScreen;
	private UnitLayoutResource			m_UnitFilePath;
	private UnitLayout2ViewData[]		m_UnitViewDataList;
	private UnitLayout2					m_Unit;
	/// <summary>
	/// Decides in the UnitFilePath setter between resolving resources by file name now and keeping
	/// the raw path.
	/// </summary>
	private bool						m_AssetLoadFg;

	private AnimeLayoutPath[]			m_AnimeFilePathList;
	private UnitLayout2[]				m_AnimeUnitList;

	private string[]					m_ButtonIdList;
	
	protected const UnitLayout2.eDISP	DISP_VISIBLE	= UnitLayout2.eDISP.VISIBLE;
	protected const UnitLayout2.eDISP	DISP_INVISIBLE	= UnitLayout2.eDISP.INVISIBLE;
	protected const UnitLayout2.eDISP	DISP_GLAYOUT	= UnitLayout2.eDISP.GLAYOUT;
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ComBaseUnitLayout2( Disp2DScreen2 screen )
	{
		m_RefScreen		= screen;
		m_UnitFilePath	= new UnitLayoutResource();
	}
	
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public ComBaseUnitLayout2( bool assetLoadFg, Disp2DScreen2 screen )
	{
		m_AssetLoadFg	= assetLoadFg;
		m_RefScreen		= screen;
		m_UnitFilePath	= new UnitLayoutResource();
	}
	
	/// <summary>
	/// Layoutが有効か
	/// </summary>
	public bool Enable
	{
		get
		{
			if( m_Unit != null )
				return true;
			return false;
		}
	}
	
	/// <summary>
	/// 単体モードか
	/// </summary>
	public bool IsStandalone
	{
		get
		{
			// Also true when no unit exists yet, since only a live unit can report false.
			if( Enable )
			{
				if( m_Unit.IsStandalone == false )
				{
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// プレイ中か
	/// </summary>
	public bool IsPlayAnime
	{
		get
		{
			if( Enable )
			{
				if( m_Unit.IsPlayAnime )
					return true;
			}
			return false;
		}
	}

	/// <summary>
	/// 描画レイヤー取得
	/// </summary>
	public Render2DManager.eLayer DrawLayer
	{
		get
		{
			// Unlike the Enable-guarded helpers, this and UnitId read m_Unit directly, so a unit
			// must have been created first.
			return m_Unit.Layer;
		}
	}

	/// <summary>
	/// ユニットID取得
	/// </summary>
	public string UnitId
	{
		get
		{
			return m_Unit.ID;
		}
	}

	/// <summary>
	/// ユニットレイアウト取得
	/// </summary>
	public UnitLayout2 UnitLayout
	{
		get
		{
			return m_Unit;
		}
	}

	public UnitLayout2[] AnimeUnitLayoutList
	{
		get
		{
			return m_AnimeUnitList;
		}
	}

	public Disp2DScreen2 Screen
	{
		get
		{
			return m_RefScreen;
		}
	}

	/// <summary>
	/// レイアウトファイルパスの格納
	/// </summary>
	protected UnitLayoutPath UnitFilePath
	{
		set
		{
			// With asset loading on, each path is cut to the text after its last slash, so
			// "a/b/menu" gives the key "menu", and the template, textures and uv lists are fetched
			// by that key. A path without a slash gives offset 0 and the whole string.
			if( m_AssetLoadFg )
			{
				string	key;
				int		offset;
				offset = value.layout_path.LastIndexOf("/") + 1;
				key = value.layout_path.Substring( offset );
				
				m_UnitFilePath.m_viewtemplateitem	= DataReferenceResource.GetViewTemplateItem( key, true, true );
				m_UnitFilePath.m_texture_list		= new TextureChain[ value.texuv_num ];
				m_UnitFilePath.m_uvlistfile_list	= new UvListFile[ value.texuv_num ];
				
				for( int i=0; i<value.texuv_num; i++)
				{
					offset = value.texuv_path[i].m_tex_path.LastIndexOf('/') + 1;
					key = value.texuv_path[i].m_tex_path.Substring( offset );
					m_UnitFilePath.m_texture_list[i]	= DataReferenceResource.GetTexture( key, true, true, true );
					
					offset = value.texuv_path[i].m_uv_path.LastIndexOf('/') + 1;
					key = value.texuv_path[i].m_uv_path.Substring( offset );
					m_UnitFilePath.m_uvlistfile_list[i]	= DataReferenceResource.GetUvListFile( key, true, true );
				}
				
				m_UnitFilePath.m_isanime = value.anim_enable;
				// Nulling path makes CreateUnit read the animation flag from m_isanime instead.
				m_UnitFilePath.path = null;
			}
			else
			{
				// Otherwise the whole path is kept and CreateUnit reads anim_enable from it.
				m_UnitFilePath.path = value;
			}
		}
	}

	/// <summary>
	/// ビューデータの格納
	/// </summary>
	protected UnitLayout2ViewData[] UnitViewDataList
	{
		set
		{
			m_UnitViewDataList = value;
		}
	}

	/// <summary>
	/// レイアウトアニメーションファイルパスの格納
	/// </summary>
	protected AnimeLayoutPath[] AnimeFilePathList
	{
		set
		{
			m_AnimeFilePathList	=  value;
		}
	}

	/// <summary>
	/// 操作ボタンのリストを登録します。
	/// </summary>
	protected string[] ButtonIdList
	{
		set
		{
			m_ButtonIdList	= value;
		}
	}
	
	/// <summary>
	/// デストラクタ
	/// </summary>
	~ComBaseUnitLayout2()
	{
		m_UnitFilePath		= null;
		m_Unit				= null;
		m_RefScreen			= null;
		m_UnitFilePath		= null;
		m_UnitViewDataList	= null;
		m_AnimeFilePathList = null;
		m_AnimeUnitList		= null;
		m_ButtonIdList		= null;
	}

	//ファイルパスを登録
	protected static void SetDataReferenceItem( ComReferenceItemUnitLayout2 data, UnitLayoutPath path )
	{
		string	key;
		int		offset;
		// Uses the same last-slash key rule as the UnitFilePath setter; duplicate keys across
		// paths are dropped by Add.
		offset = path.layout_path.LastIndexOf('/') + 1;
		key = path.layout_path.Substring( offset );
		
		data.Add( key, DataReferenceItem.Type.Resource_ViewTemplateItem );

		for( int i=0; i<path.texuv_num; i++ )
		{
			offset = path.texuv_path[i].m_tex_path.LastIndexOf('/') + 1;
			key = path.texuv_path[i].m_tex_path.Substring( offset );
			// The three shared icon pack names register as common textures and every other texture
			// as an asset bundle texture; uv lists always register as asset bundle uv files.
			if( key == "common_item_ico_pack" )
			{
				data.Add( key, DataReferenceItem.Type.Common_Texture );
			}
			else if( key == "common_item_ico_1_pack" )
			{
				data.Add( key, DataReferenceItem.Type.Common_Texture );
			}
			else if( key == "common_item_ico_2_pack" )
			{
				data.Add( key, DataReferenceItem.Type.Common_Texture );
			}
			else
			{
				data.Add( key, DataReferenceItem.Type.AssetBundle_Texture );
			}

			offset = path.texuv_path[i].m_uv_path.LastIndexOf('/') + 1;
			key = path.texuv_path[i].m_uv_path.Substring( offset );
			data.Add( key, DataReferenceItem.Type.AssetBundle_UvListFile );
		}
	}

	public virtual UnitLayout2 CreateUnit( string unitId, int unitNo, Render2DManager.eLayer layer, bool dispFg, Layout2TouchManager touchMgr=null, Layout2TouchInfo.EventCallback eventCallback=null  )
	{
		if( (m_Unit == null) && (m_UnitFilePath == null) )
		{
			return null;
		}
		
		bool anim = false;
		
		// アニメーションか？
		if( m_UnitFilePath.path != null )
		{
			anim = m_UnitFilePath.path.anim_enable;
		}
		else
		{
			anim = m_UnitFilePath.m_isanime;
		}

		if( anim )
		{
			// Animation layouts are built with text, numbers and buttons off, and skip the mask,
			// root display, scroll and animation unit steps below.
			m_Unit	= new UnitLayout2( unitId, m_UnitFilePath, false, false, false, touchMgr, layer, m_UnitViewDataList, null );
			
			//Disp2DScreen0へ登録
			if( m_RefScreen != null )
			{
				m_RefScreen.CreateUnit( unitId, m_Unit );
			}
		}
		else
		{
			// テキスト付ユニット
			bool textFg		= false;
			bool numbersFg	= false;
			bool buttonFg	= false;
			
			if( m_UnitViewDataList != null )
			{
				// View data is scanned only when an eventCallback is given: each BUTTON entry gets
				// unitNo and the callback, and the flags tell UnitLayout2 which control kinds to
				// build. Without a callback all three flags stay false even if the data has text
				// or numbers.
				if( eventCallback != null )
				{
					for( int i=0; i<m_UnitViewDataList.Length;i++ )
					{
						switch( m_UnitViewDataList[ i ].m_Type )
						{
						case UnitLayout2.eViewType.BUTTON:
							m_UnitViewDataList[ i ].m_No			= unitNo;
							m_UnitViewDataList[ i ].m_TouchCallback = eventCallback;
							buttonFg = true;
							break;
						case UnitLayout2.eViewType.TEXT:
							textFg = true;
							break;
						case UnitLayout2.eViewType.NUMBERS:
							numbersFg = true;
							break;
						}
					}
				}
			}

			m_Unit = new UnitLayout2( unitId, m_UnitFilePath, textFg, numbersFg, buttonFg, touchMgr, layer, m_UnitViewDataList, null );
			
			if( m_Unit != null )
			{
				// Turns on the root draw mask and applies the initial visibility from dispFg.
				m_Unit.layout.Root.DrawMaskFg = true;
				m_Unit.SetRootDisp( dispFg );
			}
			
			//Disp2DScreenへ登録
			if( m_RefScreen != null )
			{
				m_RefScreen.CreateUnit( unitId, m_Unit );
				if( m_UnitViewDataList != null )
				{
					for( int i=0; i<m_UnitViewDataList.Length; i++ )
					{
						// Each SCROLL entry becomes a scroll on the screen under its own id within
						// this unit; this happens only when a screen is set.
						if( m_UnitViewDataList[ i ].m_Type == UnitLayout2.eViewType.SCROLL )
						{
							m_RefScreen.CreateScroll( m_UnitViewDataList[ i ].m_Id, unitId, m_UnitViewDataList[ i ].m_Ids, true );
						}
					}
				}
			}
			
			if( m_AnimeFilePathList != null )
			{
				// One unit per animation path, named by the path id, with no view data; SetAnime
				// later uses these as animation sources.
				m_AnimeUnitList = new UnitLayout2[ m_AnimeFilePathList.Length ];
				
				for( int i=0; i<m_AnimeFilePathList.Length; i++ )
				{
					m_AnimeUnitList[ i ] = new UnitLayout2( m_AnimeFilePathList[ i ].m_Id, new UnitLayoutResource( m_AnimeFilePathList[ i ] ), false, false, false, touchMgr, layer, null, null );
					
					//Disp2DScreenへ登録
					if( m_RefScreen != null )
					{
						m_RefScreen.CreateUnit( m_AnimeFilePathList[ i ].m_Id, m_AnimeUnitList[ i ] );
					}
				}
			}
		}
		
		return m_Unit;
	}
	
	public virtual UnitLayout2 CreateAnimeUnit( string unitId )
	{
		if( (m_Unit == null) && (m_UnitFilePath == null) )
		{
			return null;
		}
		bool anim = false;
		
		// アニメーションか？
		if( m_UnitFilePath.path != null )
		{
			anim = m_UnitFilePath.path.anim_enable;
		}
		else
		{
			anim = m_UnitFilePath.m_isanime;
		}
		// Builds only for an animated layout, on the BOTTOM layer with no touch manager; otherwise
		// the existing m_Unit, possibly null, is returned.
		if( anim )
		{
			m_Unit	= new UnitLayout2( unitId, m_UnitFilePath, false, false, false, null, Render2DManager.eLayer.BOTTOM, m_UnitViewDataList, null );
			
			//Disp2DScreen0へ登録
			if( m_RefScreen != null )
			{
				m_RefScreen.CreateUnit( unitId, m_Unit );
			}
		}
		
		return m_Unit;
	}
	
	public virtual void DeleteUnit()
	{
		if( m_Unit != null )
		{
			if( m_RefScreen != null )
			{
				// The screen reference is dropped after unregistering, and the path and view data
				// are cleared, so CreateUnit then returns null.
				m_RefScreen.DeleteUnit( m_Unit.ID );
				m_RefScreen = null;
			}
			
			m_Unit.Destroy( true );
			m_Unit = null;
			m_UnitFilePath = null;
			m_UnitViewDataList = null;
		}
	}
	
	public virtual bool AddToUnit( ComBaseUnitLayout2 unit, string atpId )
	{
		if( Enable && unit != null )
		{
			// Attaches this unit's root under the named view of the other unit only when that view
			// is an AbsoluteView2; a missing id or other view type gives false.
			AbsoluteView2	area = unit.UnitLayout.GetRefView( atpId, true ) as AbsoluteView2;
			if( area != null )
			{
				area.AddView( m_Unit.layout.Root, true, false );
				return true;
			}
		}
		
		return false;
	}
	
	public virtual bool AddToUnit( string toUnitId, string toRefId )
	{
		if( Enable && (m_RefScreen != null) )
		{
			// Looks the target unit up by id on this object's screen, so this fails after
			// DeleteUnit has dropped the screen.
			UnitLayout2	toUnit = m_RefScreen.GetUnit( toUnitId, true );
			if( toUnit != null )
			{
				AbsoluteView2	area = toUnit.GetRefView( toRefId, true ) as AbsoluteView2;
				if( area != null )
				{
					area.AddView( m_Unit.layout.Root, true, false );
					return true;
				}
			}
		}
		
		return false;
	}
	
	public virtual void RemoveUnit()
	{
		if( Enable )
		{
			m_Unit.layout.RemoveFromParentLayout();
		}
	}
	
	public virtual void SetRootViewDisp( UnitLayout2.eDISP disp )
	{
		if( Enable )
		{
			// "ROOT" is the view id used for the root here and in GetRefView.
			m_Unit.SetRefViewDisp( "ROOT", disp );
		}
	}

	public virtual void SetRefViewDisp( string id, UnitLayout2.eDISP disp )
	{
		if( Enable )
		{
			m_Unit.SetRefViewDisp( id, disp );
		}
	}

	public virtual void SetRefViewPos( string id, float x, float y )
	{
		if( Enable )
		{
			m_Unit.SetRefViewPos( id, x, y );
		}
	}

	public virtual void SetTextCtrlTextData( string id, string text )
	{
		if( Enable )
		{
			m_Unit.SetTextCtrlTextData( id, text );
		}
	}

	public virtual void SetTextCtrlColor( string id, Color col )
	{
		if( Enable )
		{
			m_Unit.SetTextCtrlColor( id, col );
		}
	}

	public virtual void SetTextCtrlTextSize( string id, int size )
	{
		if( Enable )
		{
			m_Unit.SetTextCtrlTextSize( id, size );
		}
	}

	public virtual int GetTextCtrlTextSize( string id )
	{
		return Enable ? m_Unit.GetTextCtrlTextSize( id ) : 0;
	}

	public virtual void SetImageCtrlNo( string id, int no )
	{
		if( Enable )
		{
			m_Unit.SetImageCtrlNo( id, no );
		}
	}

	public virtual void SetRefViewDispAll( UnitLayout2.eDISP disp )
	{
		if( Enable )
		{
			if( m_UnitViewDataList != null )
			{
				for( int i=0;i<m_UnitViewDataList.Length;i++ )
				{
					// Applies to every listed view except the ROOT entry, so the root's own
					// visibility stays as it was.
					if( m_UnitViewDataList[i].m_Type != UnitLayout2.eViewType.ROOT )
					{
						SetRefViewDisp( m_UnitViewDataList[i].m_Id, disp );
					}
				}
			}
		}
	}
	
	public virtual ViewBase2 GetRefView( string id=null )
	{
		ViewBase2 work = null;

		if( Enable )
		{
			if( id == null )
			{
				work = m_Unit.GetRefView( "ROOT", true );
			}
			else
			{
				work = m_Unit.GetRefView( id, true );
			}
		}
		return work;
	}

	public virtual void SetAnime( string id, float time )
	{
		if( Enable )
		{
			if( m_AnimeUnitList != null )
			{
				for( int i=0; i<m_AnimeUnitList.Length; i++ )
				{
					// Uses the first animation unit whose ID matches and applies its layout to the
					// main unit at the given time; an unknown id does nothing.
					if( m_AnimeUnitList[ i ].ID == id )
					{
						m_Unit.Layout.SetAnimeLayout( m_AnimeUnitList[ i ].Layout, time, true );
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// 操作boタンが登録されているかを判定
	/// </summary>
	private bool IsReqButtonList( string id )
	{
		if( Enable )
		{
			if( m_ButtonIdList != null )
			{
				for( int i=0;i<m_ButtonIdList.Length;i++ )
				{
					// Button helpers act only on ids registered through ButtonIdList; other ids
					// are ignored silently.
					if( m_ButtonIdList[ i ] == id )
					{
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// 操作ボタンの表示設定
	/// </summary>
	public virtual void SetButtonDisp( string id, UnitLayout2.eDISP disp )
	{
		if( Enable && IsReqButtonList( id ) )
		{
			SetRefViewDisp( id, disp );
		}
	}
	
	/// <summary>
	/// 操作ボタンのパラメタ設定
	/// </summary>
	public virtual void SetButtonParamNo( string id, int no )
	{
		if( Enable && IsReqButtonList( id ) )
		{
			Layout2TouchInfo touch = UnitLayout.GetButtonEvent( id );
			if( touch != null )
			{
				// The touch info's No replaces the unitNo that CreateUnit stamped onto button view
				// data.
				touch.No = no;
			}
		}
	}
	
	/// <summary>
	/// 10進数表示描画処理
	/// </summary>
	protected void SetNum( int num, string[] idList, bool dispTopZeroFg, UnitLayout2.eDISP disp )
	{
		// flag
		bool dispFg = dispTopZeroFg;
		// 10^n
		int digit = (int)System.Math.Pow( 10, idList.Length );
		// digit/10
		int divisor = digit / 10;
		
		int idNo = 0;
		
		// Values too wide are clamped to all nines; with three ids, digit is 1000, divisor 100,
		// and 1234 shows as 999.
		if( num >= digit )
		{
			num = digit - 1;
		}
		
		int work;

		// digit
		for( int i=0; i<idList.Length; i++ )
		{
			// num/divisor
			work = (num == 0) ? 0 : (num / divisor);

			// Leading zeros are hidden unless dispTopZeroFg is set, and the last digit always
			// shows, so 0 displays as "0". With three ids, 45 hides the first, then shows 4 and 5.
			if( (dispFg == false) && ( work == 0 ) && (i < (idList.Length - 1)) )
			{
				SetRefViewDisp( idList[ idNo ], UnitLayout2.eDISP.INVISIBLE );
			}
			else
			{
				// 表示
				UnitLayout.SetImageCtrlNo( idList[ idNo ], work );
				SetRefViewDisp( idList[ idNo ], disp );
				
				dispFg = true;
			}
			
			// Removes the shown digit and moves to the next lower place, so 45 becomes 5 with
			// divisor 1.
			num -= work*divisor;
			divisor /= 10;
			
			idNo++;
		}
	}
}
