/*
 * Wraps one Layout2 and maps caller-chosen IDs to its views, so text, images, digits, buttons and
 * SWF views are driven by short IDs instead of view paths. Views are registered from a
 * UnitLayout2ViewData list at construction or through the Add methods. Each one also goes into
 * m_RefList, so GetRefView finds any registered control. Display states pass through ApplyDisp,
 * which remembers each view's last state so it can undo color, pushed image, shown child and flip.
 * RefreshTouch then rebuilds touch enabling from the root using those remembered states. Destroy
 * unregisters buttons, clears the tables and destroys the layout only when asked and owned.
 */
using UnityEngine;
using System.Collections.Generic;

namespace nsComDisp2DScreen {
	// レイアウト1枚分のユニット. 登録したIDでテキスト・画像・数字・ボタン・SWF・参照Viewを操作する.
	public class UnitLayout2 {
		public enum eDISP {
			NONE = 0,			// 変更しない
			VISIBLE,			// 表示 タッチ有効
			INVISIBLE,			// 非表示
			VISIBLE_NOTTOUCH,	// 表示 タッチ無効
			GLAYOUT,			// グレーアウト タッチ無効
			ACTIVE,				// 押し下げ表示 タッチ無効
			ACTIVE_TOUCH,		// 押し下げ表示 タッチ有効
			DISABLE,			// 表示 タッチ無効
			UNREGIST,			// グレーアウト タッチ無効
			ALERT,				// 警告色 タッチ有効
			SILHOUETTE,			// シルエット(黒) タッチ有効
			INVALID,			// グレーアウト タッチ無効
			GRAY,				// グレーアウト タッチ無効
			DRAW_MIRROR,		// 左右反転 タッチ有効
			VISIBLE_1,			// 子の1つ目だけ表示 タッチ有効
			VISIBLE_2,			// 子の2つ目だけ表示 タッチ有効
		}

		public enum eViewType {
			NONE = 0,
			ROOT,
			REF,
			TEXT,
			NUMBERS,
			IMAGE,
			SCROLL,
			BUTTON,
			SWF,
		}

		/// <summary>
		/// Key under which the layout root is registered in m_RefList.
		/// </summary>
		private const string ROOT_ID = "ROOT";

		private string						m_ID;
		private Layout2						m_Layout;
		private TexUVList					m_TexUVList;
		private Layout2TouchManager			m_TouchMgr;
		private Render2DManager.eLayer		m_Layer;
		private bool						m_TouchCheck;
		/// <summary>
		/// True only when the first constructor built the layout; Destroy(true) destroys only
		/// layouts owned this way.
		/// </summary>
		private bool						m_OwnLayoutFg;

		/// <summary>
		/// Registering an ID that is already present replaces its entry.
		/// </summary>
		private Dictionary<string, ViewBase2>			m_RefList		= new Dictionary<string, ViewBase2>();
		private Dictionary<string, TextView2>			m_TextList		= new Dictionary<string, TextView2>();
		private Dictionary<string, UnitDispImage2>		m_ImageList		= new Dictionary<string, UnitDispImage2>();
		private Dictionary<string, UnitDispNumber2>		m_NumberList	= new Dictionary<string, UnitDispNumber2>();
		private Dictionary<string, Layout2TouchInfo>	m_ButtonList	= new Dictionary<string, Layout2TouchInfo>();
		private Dictionary<string, SwfView2>			m_SwfList		= new Dictionary<string, SwfView2>();
		/// <summary>
		/// The last eDISP applied to each view. ApplyDisp reads it to undo the old state, and
		/// RefreshTouch reads it to turn touch off.
		/// </summary>
		private Dictionary<ViewBase2, eDISP>			m_DispList		= new Dictionary<ViewBase2, eDISP>();

		//--------------------------------------------------------

		// touchFg はタッチ判定を最初から有効にするか. タッチ管理は touchFg が無くてもレイアウトに渡す(下に付けたユニットのボタンもそこに届く).
		public UnitLayout2( string id, UnitLayoutResource path_info, bool textFg, bool numberFg, bool touchFg, Layout2TouchManager touchMgr, Render2DManager.eLayer layer, UnitLayout2ViewData[] viewDataList, TexUVList texUVList = null ) {
			m_ID = id;
			m_Layer = layer;
			m_Layout = new Layout2();
			// An animation layout is built from the layout path alone, but a texture list is still
			// made and set on it.
			if ( path_info.path != null && path_info.path.anim_enable ) {
				// アニメーション用: テクスチャを持たない.
				m_Layout.CreateAnimeLayout( path_info.path.layout_path );
			} else {
				m_Layout.CreateLayout( path_info, layer );
			}
			// A supplied texUVList is used as is instead of building one.
			m_TexUVList = ( texUVList != null ) ? texUVList : CreateTexUVList( path_info );
			m_Layout.SetTextureManager( m_TexUVList );
			m_OwnLayoutFg = true;
			// Touch checking starts on only when touchFg is set and a manager exists.
			Init( touchMgr, touchFg && touchMgr != null, viewDataList );
		}

		// 他で作ったレイアウトを包む. タッチ有効化と破棄はレイアウトの持ち主に任せる.
		public UnitLayout2( string id, Layout2 layout, Layout2TouchManager touchMgr, Render2DManager.eLayer layer, TexUVList texUVList = null ) {
			m_ID = id;
			m_Layer = layer;
			m_Layout = layout;
			m_TexUVList = ( texUVList != null ) ? texUVList : new TexUVList();
			// A wrapped layout starts with touch checking off until SetTouchCheck(true).
			Init( touchMgr, false, null );
		}

		private static TexUVList CreateTexUVList( UnitLayoutResource path_info ) {
			TexUVList list = new TexUVList();
			if ( path_info.path != null ) {
				if ( path_info.path.texuv_enable ) {
					for ( int i = 0; i < path_info.path.texuv_num; i++ ) {
						// A name the screen's loader has read from a bundle (DataReferenceItem) is taken from there, a path from Resources.
						TexUVPath texuv = path_info.path.texuv_path[ i ];
						// The preloaded pair is used only when both the uv list and the texture
						// are found; if either is missing, both are loaded by path.
						UvListFile uv = DataReferenceResource.GetUvListFile( texuv.m_uv_path, false );
						TextureChain tex = DataReferenceResource.GetTexture( texuv.m_tex_path, false, true, false );
						if ( uv != null && tex != null ) {
							list.InitTex( uv, tex );
						} else {
							list.InitTex( texuv.m_uv_path, texuv.m_tex_path );
						}
					}
				}
			} else if ( path_info.m_texture_list != null ) {
				// Used only when path is null; the loop runs over the texture list's length, so
				// the uv list must be at least as long.
				for ( int i = 0; i < path_info.m_texture_list.Length; i++ ) {
					list.InitTex( path_info.m_uvlistfile_list[ i ], path_info.m_texture_list[ i ] );
				}
			}
			return(list);
		}

		private void Init( Layout2TouchManager touchMgr, bool touchCheck, UnitLayout2ViewData[] viewDataList ) {
			m_TouchMgr = touchMgr;
			// ROOT is registered before the view data, so an entry using the ID ROOT would replace
			// it.
			m_RefList[ ROOT_ID ] = m_Layout.Root;
			if ( m_TouchMgr != null ) {
				m_Layout.SetTouchDelegate( m_TouchMgr.SetTouchDelegate );
			}
			if ( viewDataList != null ) {
				for ( int i = 0; i < viewDataList.Length; i++ ) {
					AddViewData( viewDataList[ i ] );
				}
			}
			// Turned on after every entry is added, so the touch tree is rebuilt once with all
			// display states already known.
			if ( touchCheck ) {
				SetTouchCheck( true );
			}
		}

		private void AddViewData( UnitLayout2ViewData data ) {
			switch ( data.m_Type ) {
			case eViewType.NONE :
				// Applies a display state to a view found by path without registering it under any
				// ID.
				ApplyDisp( GetViewBase( data.m_Ids, false ), data.m_Disp );
				break;
			case eViewType.REF :
				AddRefView( data.m_Id, data.m_Ids, data.m_Disp );
				break;
			case eViewType.SCROLL :
				AddRefView( data.m_Id, data.m_Ids, data.m_Disp );
				// Margins are set only when the view found is a ScrollView2.
				ScrollView2 scroll = GetRefView( data.m_Id, false ) as ScrollView2;
				if ( scroll != null ) {
					if ( data.m_ScrollMargin1 != null ) {
						scroll.SetScrollViewMargin( data.m_ScrollMargin1 );
					}
					if ( data.m_ScrollMargin2 != null ) {
						scroll.SetScrollItemMargin( data.m_ScrollMargin2 );
					}
				}
				break;
			case eViewType.TEXT :
				// Rich color and display state are applied only when a text view was found.
				if ( AddTextCtrl( data.m_Id, data.m_Ids, data.m_Text ) != null ) {
					if ( data.m_TextUseRichColor ) {
						SetTextCtrlUseRichColor( data.m_Id );
					}
					SetTextCtrlDisp( data.m_Id, data.m_Disp );
				}
				break;
			case eViewType.NUMBERS :
				AddNumberCtrl( data.m_Id, data.m_Ids, data.m_numIdList, data.m_numFontType, data.m_No );
				// The state goes to the parent view registered under the ID, so it affects all of
				// its digits together.
				SetRefViewDisp( data.m_Id, data.m_Disp );
				break;
			case eViewType.IMAGE :
				AddImageCtrl( data.m_Id, data.m_Ids, data.m_IdList, data.m_No );
				SetImageCtrlDisp( data.m_Id, data.m_Disp );
				break;
			case eViewType.BUTTON :
				AddButtonEvent( data.m_Id, data.m_No, data.m_Ids, data.m_TouchState, data.m_TouchCallback, data.m_Disp, data.m_TouchSe, data.m_BackFg, data.m_PushImageAutoDispFg );
				break;
			case eViewType.SWF :
				SwfView2 swf = AddSwfCtrl( data.m_Id, data.m_Ids );
				if ( swf != null && data.m_InitSwfCallback != null ) {
					data.m_InitSwfCallback( swf );
				}
				SetRefViewDisp( data.m_Id, data.m_Disp );
				break;
			default:
				break;
			}
		}

		// Destroy を二度呼んでも良い. layoutFg で自分で作ったレイアウトのViewも破棄する.
		public void Destroy( bool layoutFg ) {
			// A second call returns here because m_Layout is already null.
			if ( m_Layout == null ) {
				return;
			}
			if ( m_TouchMgr != null ) {
				// Buttons are removed from the manager before the tables are cleared, while their
				// infos are still listed.
				foreach ( Layout2TouchInfo info in m_ButtonList.Values ) {
					m_TouchMgr.RemoveTouchInfo( info );
				}
			}
			m_RefList.Clear();
			m_TextList.Clear();
			m_ImageList.Clear();
			m_NumberList.Clear();
			m_ButtonList.Clear();
			m_SwfList.Clear();
			m_DispList.Clear();
			// A wrapped layout is never destroyed here, even with layoutFg set.
			if ( layoutFg && m_OwnLayoutFg ) {
				m_Layout.RemoveFromParentLayout();
				m_Layout.Destroy();
			}
			m_Layout = null;
			m_TouchMgr = null;
		}

		//--------------------------------------------------------

		public string ID{get{return(m_ID);}}
		public Layout2 layout{get{return(m_Layout);}}
		public Layout2 Layout{get{return(m_Layout);}}
		public Render2DManager.eLayer Layer{get{return(m_Layer);}}
		/// <summary>
		/// False after Destroy; the other properties read m_Layout directly.
		/// </summary>
		public bool Enable{get{return( m_Layout != null && m_Layout.Enable );}}
		public bool IsStandalone{get{return(m_Layout.IsStandalone);}}
		public bool IsPlayAnime{get{return(m_Layout.IsPlayAnime);}}
		public float OffsetPosY{get{return(m_Layout.Root.OffsetPosY);}}

		public void Update( float dt, bool procDisenable = false, bool touchDisenable = false, bool sleepflg = false ) {
			// Update and Draw do nothing once the unit is destroyed.
			if ( m_Layout != null ) {
				m_Layout.Update( dt, procDisenable, touchDisenable, sleepflg );
			}
		}

		public void Draw( bool disenable = false ) {
			if ( m_Layout != null ) {
				m_Layout.Draw( disenable );
			}
		}

		//	Root

		public void SetRootDisp( bool enable ) {
			m_Layout.SetDisplay( enable );
		}

		public bool IsRootDisp() {
			return( m_Layout.IsDisplay() );
		}

		public void SetRootPos( float x, float y ) {
			m_Layout.SetPosition( x, y );
		}

		public void SetRootColor( Color col ) {
			m_Layout.SetColor( col );
		}

		public void SetRootLayer( Render2DManager.eLayer layer ) {
			m_Layer = layer;
			m_Layout.SetDrawLayer( layer );
		}

		// ボタンのタッチは ユニット有効 かつ 自分と親の表示設定がタッチ可 の時だけ有効.
		public void SetTouchCheck( bool enable ) {
			// False turns touch off over the whole tree, apart from roots of other units attached
			// below.
			m_TouchCheck = enable;
			RefreshTouch();
		}

		public bool IsHitLayout( float x, float y ) {
			return( m_Layout.Root.IsHitCheck( x, y ) );
		}

		public bool IsHitLayoutImage( float x, float y, string[][] except_viewids ) {
			// Paths that don't resolve are dropped; if none resolve, null is passed and nothing is
			// excluded.
			ViewBase2[] except_views = null;
			if ( except_viewids != null ) {
				List<ViewBase2> lst = new List<ViewBase2>();
				for ( int i = 0; i < except_viewids.Length; i++ ) {
					ViewBase2 vb = GetViewBase( except_viewids[ i ], false );
					if ( vb != null ) {
						lst.Add( vb );
					}
				}
				if ( lst.Count > 0 ) {
					except_views = lst.ToArray();
				}
			}
			return( IsHitLayoutImage( x, y, except_views ) );
		}

		public bool IsHitLayoutImage( float x, float y, ViewBase2[] except_views = null ) {
			return( m_Layout.Root.IsHitCheckImageList( x, y, except_views ) );
		}

		//	View

		public ViewBase2 GetViewBase( string[] ids, bool log = true ) {
			if ( ids == null ) {
				return(null);
			}
			return( m_Layout.GetViewBase( null, ids, log ) );
		}

		public void SetViewDisp( string[] ids, bool enable ) {
			ViewBase2 view = GetViewBase( ids );
			if ( view != null ) {
				view.SetDisp( enable );
			}
		}

		public void AddRefView( string id, string[] ids, eDISP disp ) {
			ViewBase2 view = GetViewBase( ids );
			// A null ID or an unresolved path registers nothing.
			if ( view != null && id != null ) {
				m_RefList[ id ] = view;
				ApplyDisp( view, disp );
			}
		}

		public ViewBase2 GetRefView( string id, bool log = true ) {
			ViewBase2 view = null;
			if ( id != null ) {
				m_RefList.TryGetValue( id, out view );
			}
			return(view);
		}

		public void SetRefViewDisp( string id, eDISP disp ) {
			// An unknown ID gives a null view, which ApplyDisp ignores.
			ApplyDisp( GetRefView( id, false ), disp );
		}

		public void SetRefViewPos( string id, float x, float y ) {
			ViewBase2 view = GetRefView( id );
			if ( view != null ) {
				view.OffsetPosX = x;
				view.OffsetPosY = y;
			}
		}

		//	Text

		public TextView2 AddTextCtrl( string id, string[] ids, string text = null ) {
			TextView2 view = GetViewBase( ids ) as TextView2;
			if ( view != null ) {
				// Registered in both the text table and m_RefList; the text is set only when one
				// is given.
				m_TextList[ id ] = view;
				m_RefList[ id ] = view;
				if ( text != null ) {
					SetTextCtrlTextData( id, text );
				}
			}
			return(view);
		}

		private TextView2 GetTextCtrl( string id ) {
			TextView2 view = null;
			if ( id != null ) {
				m_TextList.TryGetValue( id, out view );
			}
			return(view);
		}

		public void SetTextCtrlTextData( string id, string text ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				view.TextData = text;
				// Both fields are set, as XmlReader does when it builds the view.
				view.RenderText = text;
			}
		}

		// 描画を待たずにラベルの文字も差し替える.
		public void SetTextCtrlTextDataDirect( string id, string text ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				SetTextCtrlTextData( id, text );
				// The data is set first, then SetText changes the shown label at once.
				view.SetText( text );
			}
		}

		public void SetTextCtrlDisp( string id, eDISP disp ) {
			ApplyDisp( GetTextCtrl( id ), disp );
		}

		public void SetTextCtrlColor( string id, Color col ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				view.BaseCol = col;
			}
		}

		public void SetTextCtrlTextSize( string id, int size ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				view.TextSize = size;
			}
		}

		public int GetTextCtrlTextSize( string id ) {
			TextView2 view = GetTextCtrl( id );
			// 0 for an unknown ID.
			return( ( view != null ) ? view.TextSize : 0 );
		}

		public void SetTextCtrlShadowOnForcibly( string id, bool enable ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				if ( enable ) {
					view.SetShadowOnForcibly();
				} else {
					view.SetShadowOffForcibly();
				}
			}
		}

		public void SetTextCtrlShadowDisp( string id, bool enable ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				view.ShadowFg1 = enable;
			}
		}

		public void SetTextCtrlUseRichColor( string id ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				view.SetRichColorUse();
			}
		}

		public void SetTextCtrlUseRichColor2( string id ) {
			TextView2 view = GetTextCtrl( id );
			if ( view != null ) {
				view.SetRichColorUse2();
			}
		}

		//	Image

		public void AddImageCtrl( string id, string[] ids, string[] uvList, int no = 0 ) {
			ImageView2 view = GetViewBase( ids ) as ImageView2;
			if ( view != null ) {
				// The image control shares this unit's texture list and starts at image number no.
				m_ImageList[ id ] = new UnitDispImage2( view, uvList, m_TexUVList, no );
				m_RefList[ id ] = view;
			}
		}

		public void SetImageCtrlNo( string id, int no ) {
			UnitDispImage2 image = null;
			if ( id != null && m_ImageList.TryGetValue( id, out image ) ) {
				image.SetImageNo( no );
			}
		}

		public void SetImageCtrlTex( string id, UvData_And_Texture uvdata, bool must ) {
			UnitDispImage2 image = null;
			if ( id != null && m_ImageList.TryGetValue( id, out image ) ) {
				image.ImageView.SetTexture( uvdata, must );
			}
		}

		public void SetImageCtrlDisp( string id, eDISP disp ) {
			UnitDispImage2 image = null;
			if ( id != null && m_ImageList.TryGetValue( id, out image ) ) {
				ApplyDisp( image.ImageView, disp );
			}
		}

		//	Number

		// ids は数字Viewの親(nullでルート), numIdList はその下の桁Viewの並び.
		public void AddNumberCtrl( string id, string[] ids, string[] numIdList, DEFINE.EnTYPE_NUMBER type, long num ) {
			// A null path means the digits sit under the layout root.
			AbsoluteView2 parent = ( ids == null ) ? m_Layout.Root : GetViewBase( ids ) as AbsoluteView2;
			if ( parent == null || numIdList == null ) {
				return;
			}
			ImageView2[] views = new ImageView2[ numIdList.Length ];
			for ( int i = 0; i < numIdList.Length; i++ ) {
				// Digit views are searched under the parent; one that is missing or not an image
				// leaves a null slot.
				views[ i ] = parent.FindViewFromId( numIdList[ i ] ) as ImageView2;
			}
			m_NumberList[ id ] = new UnitDispNumber2( views, type, num );
			// The parent is what gets registered, so SetRefViewDisp on this ID shows or hides all
			// the digits.
			m_RefList[ id ] = parent;
		}

		public void SetNumberCtrlNum( string id, long num ) {
			UnitDispNumber2 number = null;
			if ( id != null && m_NumberList.TryGetValue( id, out number ) ) {
				number.SetNum( num );
			}
		}

		//	Swf

		public SwfView2 AddSwfCtrl( string id, string[] ids ) {
			SwfView2 view = GetViewBase( ids ) as SwfView2;
			if ( view != null ) {
				m_SwfList[ id ] = view;
				m_RefList[ id ] = view;
			}
			return(view);
		}

		// 最初から再生しなおす.
		public void SetSwfBeginPlay( string id ) {
			SwfView2 view = null;
			// Nothing plays unless the view has a sprite.
			if ( id != null && m_SwfList.TryGetValue( id, out view ) && view.Sprite != null ) {
				view.Sprite.Play( true );
			}
		}

		// ラベル間の per の位置を表示する.
		public void SetSwfPlay( string id, short startLabel, short endLabel, float per ) {
			SwfView2 view = null;
			if ( id != null && m_SwfList.TryGetValue( id, out view ) && view.Sprite != null ) {
				view.PlayPerFrameFromLabel( startLabel, endLabel, per );
			}
		}

		//	Button

		public Layout2TouchInfo AddButtonEvent( string id, int no, string[] ids, ViewBase2.eTouchState state, Layout2TouchInfo.EventCallback cb, eDISP disp, UnitLayout2Define.ePresetSE se = UnitLayout2Define.ePresetSE.NONE, bool backFg = false, bool pushImageAutoDispFg = true ) {
			return( AddButtonEvent( id, no, GetViewBase( ids ) as ButtonView2, state, cb, disp, se, backFg, pushImageAutoDispFg ) );
		}

		// TOUCH_UP の登録は長押し後に離した時(LONG_TOUCH_UP)も同じコールバックを呼ぶ.
		public Layout2TouchInfo AddButtonEvent( string id, int no, ButtonView2 view, ViewBase2.eTouchState state, Layout2TouchInfo.EventCallback cb, eDISP disp, UnitLayout2Define.ePresetSE se = UnitLayout2Define.ePresetSE.NONE, bool backFg = false, bool pushImageAutoDispFg = true ) {
			if ( view == null ) {
				return(null);
			}
			// The SE list comes from the preset, and sounds go through PlaySe.
			Layout2TouchInfo info = new Layout2TouchInfo( id, no, view, UnitLayout2Define.GetSeList( se ), backFg );
			info.SeCallback = PlaySe;
			info.SetEventCallback( state, cb, true );
			if ( state == ViewBase2.eTouchState.TOUCH_UP ) {
				info.SetEventCallback( ViewBase2.eTouchState.LONG_TOUCH_UP, cb, true );
			}
			view.PushImageAutoDispFg = pushImageAutoDispFg;
			m_ButtonList[ id ] = info;
			m_RefList[ id ] = view;
			// Without a manager the button is still registered and shown, but no touch info is
			// added.
			if ( m_TouchMgr != null ) {
				view.SetTouchDelegate( m_TouchMgr.SetTouchDelegate );
				m_TouchMgr.AddTouchInfo( info );
			}
			ApplyDisp( view, disp );
			// With checking off, the touch state is applied later when SetTouchCheck(true)
			// rebuilds the tree.
			if ( m_TouchCheck ) {
				RefreshTouch();
			}
			return(info);
		}

		private static void PlaySe( int se ) {
			// A negative number means no sound, so -1 plays nothing.
			if ( se >= 0 ) {
				ComSound.PlaySe( (ComSound.eSeList)se );
			}
		}

		public Layout2TouchInfo GetButtonEvent( string id ) {
			Layout2TouchInfo info = null;
			if ( id != null ) {
				m_ButtonList.TryGetValue( id, out info );
			}
			return(info);
		}

		public void SetButtonEventDisp( string id, eDISP disp ) {
			Layout2TouchInfo info = GetButtonEvent( id );
			if ( info != null ) {
				ApplyDisp( info.ButtonView, disp );
			}
		}

		public void SetButtonEventEnable( string id, bool enable ) {
			Layout2TouchInfo info = GetButtonEvent( id );
			if ( info != null ) {
				info.Enable = enable;
			}
		}

		public void SetButtonEventNoToAll( int no ) {
			foreach ( Layout2TouchInfo info in m_ButtonList.Values ) {
				// Every button of this unit gets the same number.
				info.No = no;
			}
		}

		//	Disp

		private static bool IsDispTouch( eDISP disp ) {
			// Only these states leave a view touchable; every other state turns touch off for the
			// view and its subtree.
			switch ( disp ) {
			case eDISP.VISIBLE :
			case eDISP.ACTIVE_TOUCH :
			case eDISP.ALERT :
			case eDISP.SILHOUETTE :
			case eDISP.DRAW_MIRROR :
			case eDISP.VISIBLE_1 :
			case eDISP.VISIBLE_2 :
				return(true);
			default:
				return(false);
			}
		}

		private static bool IsDispActive( eDISP disp ) {
			return( disp == eDISP.ACTIVE || disp == eDISP.ACTIVE_TOUCH );
		}

		// VISIBLE_1,VISIBLE_2 で表示する子の番号. それ以外は -1.
		private static int GetDispChild( eDISP disp ) {
			// VISIBLE_1 gives 0, VISIBLE_2 gives 1.
			return( disp == eDISP.VISIBLE_1 ? 0 : disp == eDISP.VISIBLE_2 ? 1 : -1 );
		}

		/// <summary>
		/// False, with white, for states that set no color; ApplyDisp uses this to know whether an
		/// old color must be reset.
		/// </summary>
		private static bool GetDispColor( eDISP disp, out Color col ) {
			switch ( disp ) {
			case eDISP.GLAYOUT :
			case eDISP.UNREGIST :
			case eDISP.INVALID :
			case eDISP.GRAY :
				col = ComDefineData.m_ButtonGrayOut[ 2 ];
				return(true);
			case eDISP.ALERT :
				col = ComDefineData.m_TextRed;
				return(true);
			case eDISP.SILHOUETTE :
				col = Color.black;
				return(true);
			default:
				col = Color.white;
				return(false);
			}
		}

		// 表示/非表示, 色, 押し下げ画像, 表示する子, 反転 を設定する. 前の設定で変えた所は戻す.
		private void ApplyDisp( ViewBase2 view, eDISP disp ) {
			// NONE leaves the view unchanged and is not recorded.
			if ( view == null || disp == eDISP.NONE ) {
				return;
			}
			eDISP old = eDISP.NONE;
			// A view seen for the first time has old = NONE, so nothing is undone.
			m_DispList.TryGetValue( view, out old );
			m_DispList[ view ] = disp;

			// Every state except INVISIBLE shows the view.
			view.SetDisp( disp != eDISP.INVISIBLE );

			Color col;
			if ( GetDispColor( disp, out col ) ) {
				view.OffsetColor = col;
			} else if ( GetDispColor( old, out col ) ) {
				view.OffsetColor = Color.white;
			}

			ButtonView2 button = view as ButtonView2;
			if ( button != null ) {
				if ( IsDispActive( disp ) ) {
					if ( button.PushUVData != null ) {
						button.SetTexture( button.PushUVData, false );
					}
				} else if ( IsDispActive( old ) ) {
					// Leaving a pushed state restores the normal image, looked up by ImageName in
					// the unit's texture list.
					UvData_And_Texture uvdata = m_TexUVList.GetUVDataAndTexture( button.ImageName );
					if ( uvdata != null ) {
						button.SetTexture( uvdata, false );
					}
				}
			}

			AbsoluteView2 group = view as AbsoluteView2;
			int child = GetDispChild( disp );
			// Only VISIBLE_1 and VISIBLE_2 show children selectively, and leaving them shows all
			// children again. With three children, VISIBLE_2 shows only index 1, and a later
			// VISIBLE shows all three.
			if ( group != null && ( child >= 0 || GetDispChild( old ) >= 0 ) ) {
				for ( int i = 0; i < group.ChildNum; i++ ) {
					group.ChildList[ i ].SetDisp( child < 0 || i == child );
				}
			}

			ImageView2 image = view as ImageView2;
			if ( image != null && ( disp == eDISP.DRAW_MIRROR || old == eDISP.DRAW_MIRROR ) ) {
				// Flip is set or cleared only on a change into or out of DRAW_MIRROR.
				image.FlipX = ( disp == eDISP.DRAW_MIRROR );
			}

			if ( m_TouchCheck ) {
				RefreshTouch();
			}
		}

		private void RefreshTouch() {
			if ( m_Layout == null ) {
				return;
			}
			// The whole tree takes the unit's flag first. Then every recorded view in a non-touch
			// state is turned off with its subtree, so a GRAY parent disables its buttons even
			// when they are VISIBLE.
			SetTouchCheckTree( m_Layout.Root, m_TouchCheck );
			if ( m_TouchCheck ) {
				foreach ( KeyValuePair<ViewBase2, eDISP> pair in m_DispList ) {
					if ( !IsDispTouch( pair.Value ) ) {
						SetTouchCheckTree( pair.Key, false );
					}
				}
			}
		}

		// 子に付けた別ユニットのルート以下は触らない.
		private static void SetTouchCheckTree( ViewBase2 view, bool enable ) {
			view.SetTouchCheck( enable );
			AbsoluteView2 abs = view as AbsoluteView2;
			if ( abs != null ) {
				for ( int i = 0; i < abs.ChildNum; i++ ) {
					AbsoluteView2 child = abs.ChildList[ i ] as AbsoluteView2;
					// A child whose RootFg is set is the root of another unit and keeps its own
					// touch settings.
					if ( child == null || !child.RootFg ) {
						SetTouchCheckTree( abs.ChildList[ i ], enable );
					}
				}
			}
		}
	}
}
