using UnityEngine;
using System;
using System.Collections.Generic;
#if MOF_SMPL	// 2014.1.29
using StbLmpDef = PartMesForm.LmpDef;
#else
#endif

namespace nsComDisp2DScreen {
	public class Disp2DScreen2 {
		public enum eScrollSortType {
			NONE = 0,

			SORT_V,
			SORT_H,

			SORT_FIT_V,
			SORT_FIT_H,
		}
		public const string UNIT_BASE_NAME = "-1";

		public const uint USE_MODE_NONE		= 0;
		public const uint USE_MODE_TEXT		= (1 << 0);
		public const uint USE_MODE_NUMBER	= (1 << 1);
		public const uint USE_MODE_TOUCH	= (1 << 2);

		public const uint USE_MODE_ALL		= (USE_MODE_TEXT | USE_MODE_NUMBER | USE_MODE_TOUCH);

		//--------------------------------------------------------

		private Dictionary<string, UnitLayout2> m_UnitList;
		private List<UnitLayout2> m_RefUnitList;
		private Dictionary<string, ScrollView2> m_RefScrollViewList;
		private Layout2TouchManager	m_TouchMgr;
		private bool				m_RefTouchMgrFg;

		private bool m_Enable;
		private bool m_DispEnable;
		private bool m_TouchEnable;

		//--------------------------------------------------------

		public Disp2DScreen2( Layout2TouchManager touchMgr = null ) {
			m_UnitList			= new Dictionary<string, UnitLayout2>();
			m_RefUnitList		= new List<UnitLayout2>();
			m_RefScrollViewList	= new Dictionary<string, ScrollView2>();
			if ( touchMgr != null ) {
				m_TouchMgr = touchMgr;
				m_RefTouchMgrFg = true;
			} else {
				m_TouchMgr = new Layout2TouchManager();
				m_RefTouchMgrFg = false;
			}
			m_Enable = true;
		}

		// Extern Interface.
		private bool Enable{get{
			return(m_Enable);
		}}
		public bool TouchEnable{get{return(m_TouchEnable);}}

		// Intern Interface.
		private Layout2TouchManager TouchMgr{get{return(m_TouchMgr);}}

		public void Release() {
			Clear();
			if ( !m_RefTouchMgrFg ) {
				m_TouchMgr.Release();
			} 
			m_RefScrollViewList = null;
			m_RefUnitList = null;
			m_UnitList = null;
			m_TouchMgr = null;
			m_Enable = false;
		}

		public void Clear() {
			if ( !m_RefTouchMgrFg ) {
				m_TouchMgr.Clear();
			}
			if ( m_RefScrollViewList != null ) {
				m_RefScrollViewList.Clear();
			}
			if ( m_RefUnitList != null ) {
				int i = 0;
				for ( i = 0; i < m_RefUnitList.Count; i++ ) {
					m_RefUnitList[i].Destroy( true );
				}
				m_RefUnitList.Clear();
				m_UnitList.Clear();
			}
			m_DispEnable = false;
		}

		public void Update( float dt, bool disenable = false, bool sleepflg = false ) {
			if ( !Enable ) {
				return;
			}
			if ( !disenable ) {
				disenable = !m_DispEnable;
			}
			if ( !m_RefTouchMgrFg ) {
				TouchMgr.TouchCheckListClear();
			}

			bool	touchenable = TouchEnable;
			if ( dt <= 0.0f ) {
				touchenable = false;
			}

			int i = 0;
			for ( i = 0; i < m_RefUnitList.Count; i++ ) {
				m_RefUnitList[ i ].Update( dt, disenable, !touchenable, sleepflg );
			}
			if ( !m_RefTouchMgrFg && !disenable ) {
				TouchMgr.Update();
			}

		}

		public void Draw( bool disenable = false ) {
			if ( !Enable ) {
				return;
			}
			if ( !disenable ) {
				disenable = !m_DispEnable;
			}
			int i = 0;
			for ( i = 0; i < m_RefUnitList.Count; i++ ) {
				m_RefUnitList[ i ].Draw( disenable );
			}
		}

		public void OnGUI() {
		}


		public bool IsDisp() {
			return(m_DispEnable);
		}

		public void SetDisp( bool enable ) {
			m_DispEnable = enable;
		}
		public void SetTouchCheck( bool enable ) {
			m_TouchEnable = enable;
		}

		public UnitLayout2 CreateUnit( string id, UnitLayoutResource path_info, uint use_mode = USE_MODE_NONE, Render2DManager.eLayer layer = Render2DManager.eLayer.BOTTOM ) {
			if ( !Enable ) {
				return(null);
			}
			if ( GetUnit( id, false ) != null ) {
				return(null);
			}
			bool text_flg = ( use_mode & USE_MODE_TEXT ) == 0 ? false : true;
			bool number_flg = ( use_mode & USE_MODE_NUMBER ) == 0 ? false : true;
			bool touch_flg = ( use_mode & USE_MODE_TOUCH ) == 0 ? false : true;

			UnitLayout2 unit = new UnitLayout2( id, path_info, text_flg, number_flg, touch_flg, TouchMgr, layer, null );
			if ( unit == null ) {
				if ( path_info.path != null ) {
				}
				return(null);
			}
			m_UnitList[ id ] = unit;
			m_RefUnitList.Add( unit );
			return(unit);
		}

		public UnitLayout2 CreateUnit( string id, Layout2 layout, Render2DManager.eLayer layer = Render2DManager.eLayer.BOTTOM ) {
			if ( !Enable ) {
				return(null);
			}
			if ( GetUnit( id, false ) != null ) {
				return(null);
			}
			UnitLayout2 unit = new UnitLayout2( id, layout, TouchMgr, layer, null );
			if ( unit == null ) {
				return(null);
			}
			m_UnitList[ id ] = unit;
			m_RefUnitList.Add( unit );
			return(unit);
		}

		public UnitLayout2 CreateUnit( string id, UnitLayout2 unit ) {
			if ( !Enable ) {
				return(null);
			}
			if ( id == null || unit == null ) {
				return(null);
			}
			if ( GetUnit( id, false ) != null ) {
				return(null);
			}
			m_UnitList[ id ] = unit;
			m_RefUnitList.Add( unit );
			return(unit);
		}


		public void DeleteUnit( string id ) {
			UnitLayout2 unit = GetUnit( id, false );

			if ( unit != null ) {
				m_UnitList.Remove( id );
				m_RefUnitList.Remove( unit );
				RemoveUnit( unit, false );
				unit.Destroy( true );
			}
		}

		public UnitLayout2 GetUnit( string id, bool log = true ) {
			UnitLayout2 unit = null;
			if ( !m_UnitList.TryGetValue( id, out unit ) ) {
				if ( log ) {
				}
			}
			return(unit);
		}

		public void AddUnit( string dstUnitId, string dstAttachId, UnitLayout2 srcUnit, bool dispFg = true ) {
			if ( srcUnit == null ) {
				return;
			}
			UnitLayout2 dstUnit = GetUnit( dstUnitId );
			if ( dstUnit == null ) {
				return;
			}
			AbsoluteView2 view = dstUnit.GetRefView( dstAttachId ) as AbsoluteView2;
			if ( view == null ) {
				return;
			}
			view.AddView( srcUnit.layout.Root, dispFg );
		}

		public void AddUnit( string dstUnitId, string[] dstIds, UnitLayout2 srcUnit, bool dispFg = true ) {
			if ( srcUnit == null ) {
				return;
			}
			UnitLayout2 dstUnit = GetUnit( dstUnitId );
			if ( dstUnit == null ) {
				return;
			}
			AbsoluteView2 view = dstUnit.GetViewBase( dstIds ) as AbsoluteView2;
			if ( view == null ) {
				return;
			}
			view.AddView( srcUnit.layout.Root, dispFg );
		}

		public void AddUnit( string dstUnitId, string[] dstIds, string srcUnitId, bool dispFg = true ) {
			UnitLayout2 srcUnit = GetUnit( srcUnitId );

			AddUnit( dstUnitId, dstIds, srcUnit, dispFg );
		}

		public void RemoveUnit( UnitLayout2 unit, bool dispFg = false ) {
			if ( unit != null ) {
				AbsoluteView2 view = unit.layout.Root.Parent as AbsoluteView2;
				if ( view != null ) {
					view.RemoveView( unit.layout.Root, dispFg );
				}
			}
		}

		public void RemoveUnit( string unitId, bool dispFg = false ) {
			UnitLayout2 unit = GetUnit( unitId );

			RemoveUnit( unit, dispFg );
		}

		public void SetUnitDisp( string unitId, bool enable) {
			UnitLayout2 unit = GetUnit( unitId );
			if ( unit != null ) {
				unit.SetRootDisp( enable );
			}
		}

		public bool IsUnitDisp( string unitId ) {
			UnitLayout2 unit = GetUnit( unitId );
			if ( unit != null ) {
				return( unit.IsRootDisp() );
			}
			return(false);
		}

		//	ScrollViw

		public ScrollView2 CreateScroll( string id, string unitId, string[] viewIds, bool dispFg = true ) {
			if ( m_RefScrollViewList.ContainsKey( id ) ) {
				return(null);
			}
			UnitLayout2 unit = GetUnit( unitId );
			if ( unit == null ) {
				return(null);
			}
			ScrollView2 scroll = unit.GetViewBase( viewIds ) as ScrollView2;
			if ( scroll == null ) {
				return(null);
			}
			m_RefScrollViewList[ id ] = scroll;
			return(scroll);
		}

		public ScrollView2 GetScrollView( string id ) {
			ScrollView2 scroll = null;
			if ( !m_RefScrollViewList.TryGetValue( id, out scroll ) ) {
			}
			return(scroll);
		}

		public void AddScrollUnit( string id, string unit_id, bool dispFg = true ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll != null ) {
				UnitLayout2 unit = GetUnit( unit_id );
				if ( unit != null ) {
					scroll.AddView( unit.layout.Root, dispFg );
				}
			}
		}

		public void RemoveScrollUnit( string id, string unit_id, bool dispFg = false ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll != null ) {
				UnitLayout2 unit = GetUnit( unit_id );
				if ( unit != null ) {
					scroll.RemoveView( unit.layout.Root, dispFg );
				}
			}
		}

		public void RemoveScrollAllUnit( string id, bool dispFg = false ) {
			ScrollView2 scroll = GetScrollView( id );

			if ( scroll != null ) {
				scroll.RemoveAllView( dispFg );
			}
		}

		public void SortScrollUnit( string id, eScrollSortType type, bool resetFg = true ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return;
			}

			switch ( type ) {
			case eScrollSortType.SORT_V :		scroll.SortViewV( false, resetFg );		break;
			case eScrollSortType.SORT_FIT_V :	scroll.SortViewV( true, resetFg );		break;
			case eScrollSortType.SORT_H :		scroll.SortViewH( false, resetFg );		break;
			case eScrollSortType.SORT_FIT_H :	scroll.SortViewH( true, resetFg );		break;
			default:
				break;
			}
		}

		public void SetScrollMargin( string id, RectOffset margin1, RectOffset margin2 ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return;
			}
			scroll.SetScrollViewMargin( margin1 );
			scroll.SetScrollItemMargin( margin2 );
		}

		public void SetScrollEnable( string id, bool enable ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return;
			}
			scroll.ScrollEnable = enable;
		}

		public void SetScrollDragEnable( string id, bool enable ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return;
			}
			scroll.DragEnable = enable;
		}

		public void SetScrollMouseWheelEnable( string id, bool enable ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return;
			}
			scroll.MouseWheelEnable = enable;
		}

		public void SetScrollDisp( string id, bool enable ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return;
			}
			scroll.SetDisp( enable );
		}


		public void SetScrollTargetPos( string id, bool xEnable, float x, bool yEnable, float y, float time, bool offsetFg ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return;
			}
			if ( xEnable && yEnable ) {
				scroll.SetTargetScrollPos( x, y, (int)time, offsetFg );
			} else if ( xEnable ) {
				scroll.SetTargetScrollPosX( x, (int)time, offsetFg );
			} else if ( yEnable ) {
				scroll.SetTargetScrollPosY( y, (int)time, offsetFg );
			}
		}
		
		public void SetScrollTargetPosTermY( string id, float time ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll != null ) {
				scroll.SetTargetScrollPosTermY( (int)time );
			}
		}

		public bool IsScrollTagetPosAnimeEnd( string id ) {
			ScrollView2 scroll = GetScrollView( id );
			if ( scroll == null ) {
				return( true );
			}
			return( scroll.ScrollMoveAnimeFg );
		}

		public void SetAnime( string unit_id, string anime_id, float time, bool force = false ) {
			UnitLayout2 unit = GetUnit( unit_id );
			UnitLayout2 anime = GetUnit( anime_id );
			if ( unit != null && anime != null ) {
				unit.layout.SetAnimeLayout( anime.layout, time, force );
			}
		}

		public bool IsPlayAnime( string unit_id ) {
			UnitLayout2 unit = GetUnit( unit_id );
			if ( unit != null ) {
				return(unit.layout.IsPlayAnime);
			}
			return(false);
		}

		public bool IsHitLayout( string unit_id, float x, float y ) {
			if ( unit_id != null ) {
				UnitLayout2 unit = GetUnit( unit_id );
				if ( unit != null && unit.IsHitLayout( x, y ) ) {
					return(true);
				}
			} else {
				int i;
				for ( i = 0; i < m_RefUnitList.Count; i++ ) {
					if ( m_RefUnitList[ i ].layout.Root.IsHitCheck( x, y ) ) {
						return(true);
					}
				}
			}
			return(false);
		}
		public bool IsHitLayoutImage( string unit_id, float x, float y, string[][] except_viewids ) {
			if ( unit_id != null ) {
				UnitLayout2 unit = GetUnit( unit_id );
				if ( unit != null && unit.Enable && unit.IsHitLayoutImage( x, y, except_viewids ) ) {
					return(true);
				}
			} else {
				UnitLayout2 unit = null;

				for ( int i = 0; i < m_RefUnitList.Count; i++ ) {
					unit = m_RefUnitList[ i ];
					ViewBase2[] except_views = null;
					if ( except_viewids != null ) {
						List<ViewBase2> lst = new List<ViewBase2>();
						for ( int j = 0; j < except_viewids.Length; j++ ) {
							string[] vids = except_viewids[ j ];
							ViewBase2 vb = unit.GetViewBase( vids, false );
							if ( vb != null ) {
								lst.Add( vb );
							}
						}
						if ( lst.Count > 0 ) {
							except_views = lst.ToArray();
						}
					}
					if ( unit.Enable && unit.layout.Root.IsHitCheckImageList( x, y, except_views ) ) {
						return(true);
					}
				}
			}
			return(false);
		}
		public bool IsHitLayoutImage( string unit_id, float x, float y, ViewBase2[] except_views = null ) {
			if ( unit_id != null ) {
				UnitLayout2 unit = GetUnit( unit_id );
				if ( unit != null && unit.Enable && unit.IsHitLayoutImage( x, y, except_views ) ) {
					return(true);
				}
			} else {
				UnitLayout2 unit = null;

				for ( int i = 0; i < m_RefUnitList.Count; i++ ) {
					unit = m_RefUnitList[ i ];
					if ( unit.Enable && unit.layout.Root.IsHitCheckImageList( x, y, except_views ) ) {
						return(true);
					}
				}
			}
			return(false);
		}
	}

	//------------------------------------------------------------
	public class UnitDispImage2 {
		private ImageView2 m_img_view;
		private UvData_And_Texture[] m_tex_uvdata;
		private bool m_Enable;
		
		public UnitDispImage2( ImageView2 view, string[] uv_list, TexUVList a_texuvlist, int no ) {
			if ( view == null || uv_list == null ) {
				return;
			}

			m_img_view = view;

			m_tex_uvdata = new UvData_And_Texture[uv_list.Length];
			for ( int i = 0; i < uv_list.Length; i++ ) {
				if ( uv_list[ i ] == null ) {
					continue;
				}
				m_tex_uvdata[ i ] = a_texuvlist.GetUVDataAndTexture( uv_list[ i ] );
				if ( m_tex_uvdata[ i ] == null ) {
				}
			}
			
			m_Enable = true;

			SetImageNo( no );
		}

		public bool Enable{get{return(m_Enable);}}
		public ImageView2 ImageView{get{
			return(m_img_view);
		}}

		public void SetImageNo( int no ) {
			if ( m_Enable && m_tex_uvdata != null ) {
				if ( no >= 0 && no < m_tex_uvdata.Length ) {
					if ( m_tex_uvdata[ no ] != null ) {
						m_img_view.SetTexture( m_tex_uvdata[ no ], false );
					}
				} else {
					// iconless.
					m_img_view.SetTexture( m_tex_uvdata[ 0 ], true );
				}
			}
		}
	}

	//------------------------------------------------------------
	public class UnitDispNumber2 {
		private ImageView2[] m_img_view;
		private int m_img_view_cnt;
		private UvData_And_Texture[] m_uvdata;
		private bool m_enable_comma;
		private bool m_enable_top0;
		private long m_num_max;
		
		public UnitDispNumber2( ImageView2[] view_list, DEFINE.EnTYPE_NUMBER type, long num ) {
			m_img_view = new ImageView2[view_list.Length];
			m_img_view_cnt = 0;
			m_num_max = 1;
			switch ( type ) {
			case DEFINE.EnTYPE_NUMBER.SIZE_N :			m_enable_top0 = false;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumber;		break;
			case DEFINE.EnTYPE_NUMBER.SIZE_N_TOP0 :		m_enable_top0 = true;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumber;		break;

			case DEFINE.EnTYPE_NUMBER.SIZE_B :			m_enable_top0 = false;	m_uvdata = ComDisp2DMain.Instance.TexUVDataLNumber;		break;
			case DEFINE.EnTYPE_NUMBER.SIZE_B_TOP0 :		m_enable_top0 = true;	m_uvdata = ComDisp2DMain.Instance.TexUVDataLNumber;		break;

			case DEFINE.EnTYPE_NUMBER.TYPE_A :			m_enable_top0 = false;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberA;		break;
			case DEFINE.EnTYPE_NUMBER.TYPE_A_TOP0 :		m_enable_top0 = true;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberA;		break;

			case DEFINE.EnTYPE_NUMBER.TYPE_C :			m_enable_top0 = false;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberC;		break;
			case DEFINE.EnTYPE_NUMBER.TYPE_C_TOP0 :		m_enable_top0 = true;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberC;		break;

			case DEFINE.EnTYPE_NUMBER.TYPE_E :			m_enable_top0 = false;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberB;		break;
			case DEFINE.EnTYPE_NUMBER.TYPE_E_TOP0 :		m_enable_top0 = true;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberB;		break;

			case DEFINE.EnTYPE_NUMBER.TYPE_F :			m_enable_top0 = false;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberF;		break;
			case DEFINE.EnTYPE_NUMBER.TYPE_F_TOP0 :		m_enable_top0 = true;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumberF;		break;
			
			default :									m_enable_top0 = false;	m_uvdata = ComDisp2DMain.Instance.TexUVDataNumber;		break;
			}

			for ( int i = 0; i < view_list.Length; i++ ) {
				if ( view_list[ i ] == null ) {
					break;
				}
				m_img_view[ i ] = view_list[ i ];
				m_img_view_cnt++;
				if ( m_img_view[ i ].ID.EndsWith( "_sla" ) ) {
					m_img_view[ i ].SetTexture( m_uvdata[ 11 ], true );
				} else if ( m_img_view[ i ].ID.EndsWith( "_cnm" ) ) {
					m_enable_comma = true;
				} else {
					m_num_max *= 10;
				}
			}

			SetNum( num );
		}

		public void SetNum( long num ) {
			const long GAIN = 10;
			long wk;
			const long R_MIN = 0;
			
			if ( num >= m_num_max || R_MIN > num ) {
				num = m_num_max-1;
			}
			
			for ( int i = 0; i < m_img_view_cnt; i++ ) {
				m_img_view[ i ].SetDisp( false );
			}
			for ( int i = 0; i < m_img_view_cnt; i++ ) {
				if ( m_enable_comma ) {
					if ( i == 3 || i == 7 || i == 11 ) {
						if ( num != 0 ) {
							m_img_view[ i ].SetDisp( true );
						}
						continue;
					}
				}
				if ( num != 0 ) {
					wk  = num % GAIN;
					num /= GAIN;

					m_img_view[ i ].SetTexture( m_uvdata[ wk ], false );
					m_img_view[ i ].SetDisp( true );
				} else {
					if ( m_enable_top0 || i == 0 ) {
						m_img_view[ i ].SetTexture( m_uvdata[ 0 ], true );
						m_img_view[ i ].SetDisp( true );
					}
				}
			}
		}
	}

	//---------------------------------------
	//
	public static class UnitLayout2Define {

		public enum ePresetSE {
			NONE = 0,

			NORMAL = 1,
			TAB,
			UNIT1,
			UNIT2,
			HOME,
			BACK,
			CLOSE,
			CHKBOX,
			WIN_OPEN,
			WIN_CLOSE,
			IMPORTANT,
			CHANGE,

			NUM,
		}

		private static int[,] PRESET_SE_TBL = new int[,]{
			{ -1, -1, -1, -1, -1, -1, -1, -1 },		// [0](NONE)
			{ -1, -1, -1,  0,  0,  0, -1, -1 },		// [01](NORMAL)
			{ -1, -1, -1, 27, 27, 27, -1, -1 },		// [02](TAB)
			{ -1, -1, -1,  0,  0,  0, -1, -1 },		// [03](UNIT1)
			{ -1, -1, -1, 27, 27, 27, -1, -1 },		// [04](UNIT2)
			{ -1, -1, -1,  5,  5,  5, -1, -1 },		// [05](HOME)
			{ -1, -1, -1,  5,  5,  5, -1, -1 },		// [06](BACK)
			{ -1, -1, -1,  5,  5,  5, -1, -1 },		// [07](CLOSE)
			{ -1, -1, -1, 28, 28, 28, -1, -1 },		// [08](CHKBOX)
			{ -1, -1, -1,  7,  7,  7, -1, -1 },		// [09](WIN_OPEN)
			{ -1, -1, -1,  8,  8,  8, -1, -1 },		// [10](WIN_CLOSE)
			{ -1, -1, -1,  4,  4,  4, -1, -1 },		// [11](IMPORTANT)
			{ -1, -1, -1, 28, 28, 28, -1, -1 },		// [12](CHANGE)
		};

		public static int[] GetSeList( ePresetSE id ) {
			if ( id > 0 /*ePresetSE.NONE*/ ) {
				int[] se_list = new int[(int)ViewBase2.eTouchState.NUM];
				for ( int i = 0; i < se_list.Length; i++ ) {
					se_list[ i ] = PRESET_SE_TBL[ (int)id, i ];
				}
				return( se_list );
			}
			return(null);
		}
		public static int GetSeId( ePresetSE id, ViewBase2.eTouchState st ) {
			if ( id > 0 /*ePresetSE.NONE*/ ) {
				return( PRESET_SE_TBL[ (int)id, (int)st ] );
			}
			return(-1);
		}

		public enum eEnable {
			NONE = 0,
			
			TRUE,		// True
			FALSE,		// False
		}

	}
}
