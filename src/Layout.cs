/*
 * Builds and drives a tree of older-layout views parsed from XML. Parsed templates are cached
 * statically by path, so each XML is parsed once while it stays cached. On a cache miss,
 * ReadXmlWithCache loads the file from Resources, then builds a new root from the template and
 * recursively creates child views by type. Each instance registers with CashClearManager for the
 * clear type chosen in its constructor. The remaining methods forward to the root for update,
 * draw, animation, touch and lookup.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// XMLから読み込んだViewツリー（旧レイアウト）
/// Root はXMLの一番上の AbsoluteLayout
/// </summary>
public class Layout
{
	public enum eCashClear : int {
		None = 0,
		Scene,
		Event01,
	}

	// 読み込んだXMLのキャッシュ（パス→Viewの雛形）
	private static Dictionary<string, ViewTemplateItem> s_XmlDataCache = new Dictionary<string, ViewTemplateItem>();

	/// <summary>
	/// Shared by every layout as the starting matrix and colour that UpdateAll passes by ref.
	/// </summary>
	private static Matrix23	s_BaseMtx	= new Matrix23( 0.0f );
	private static Color	s_BaseCol	= Color.white;

	/// <summary>
	/// Replaced by a new instance on each successful ReadXmlWithCache, so references taken from
	/// Root before a reread point to the old tree.
	/// </summary>
	private AbsoluteLayout	m_Root		= new AbsoluteLayout();

	public FontObject.PrefabObject FontPrefab;			// テキスト用フォント
	public FontObject.PrefabObject ShadowFontPrefab;	// テキストの影用フォント

	// コンストラクタ（シーン終了時にクリアする）
	public Layout() : this( eCashClear.Scene )
	{
	}

	public Layout( eCashClear type )
	{
		// With None the layout is not registered with CashClearManager.
		if( type == eCashClear.Scene )
		{
			CashClearManager.Instance.AddLayout( this, CashClearManager.CASHCLEAR_TYPE_SCENE );
		}
		else if( type == eCashClear.Event01 )
		{
			CashClearManager.Instance.AddLayout( this, CashClearManager.CASHCLEAR_TYPE_EVENT_01 );
		}
	}

	public AbsoluteLayout Root
	{
		get { return m_Root; }
	}

	/******************************************************************************
	 * XML読み込み
	 ******************************************************************************/
	/// <summary>
	/// XMLの文字列をキャッシュに登録する
	/// </summary>
	public static void AddXmlDataCache( string path, string text )
	{
		XmlDocument doc = new XmlDocument();
		doc.LoadXml( text );
		// Replaces any template already cached under the path; if LoadXml throws on bad text, the
		// cache is left unchanged.
		s_XmlDataCache[ path ] = new ViewTemplateItem( doc );
	}

	/// <summary>
	/// XMLを読み込んでViewツリーを作る。キャッシュになければ Resources から読んでキャッシュする
	/// </summary>
	public bool ReadXmlWithCache( string path )
	{
		ViewTemplateItem item;
		if( !s_XmlDataCache.TryGetValue( path, out item ) )
		{
			TextAsset text = ResourceManager.Instance.Load( path ) as TextAsset;
			if( text == null )
			{
				// When the resource is missing or is not a TextAsset, the current root is kept and
				// nothing is cached.
				return false;
			}
			AddXmlDataCache( path, text.text );
			item = s_XmlDataCache[ path ];
		}

		// Because a new root is built on each read, a second read replaces the tree instead of
		// appending to it.
		m_Root = new AbsoluteLayout();
		m_Root.ReadTemplate( item );
		AddChildView( m_Root, item );
		return true;
	}

	private void AddChildView( AbsoluteLayout parent, ViewTemplateItem item )
	{
		if( item.child_list == null )
		{
			return;
		}

		foreach( ViewTemplateItem child in item.child_list )
		{
			ViewBase view = null;
			switch( child.viewtype )
			{
			case ViewTemplateItem.ViewType.ABSOLUTEVIEW:	view = new AbsoluteLayout();	break;
			case ViewTemplateItem.ViewType.SCROLLVIEW:		view = new ScrollView();		break;
			case ViewTemplateItem.ViewType.IMAGEVIEW:		view = new ImageView();			break;
			case ViewTemplateItem.ViewType.BUTTONVIEW:		view = new ImageButton();		break;
			case ViewTemplateItem.ViewType.TEXTVIEW:		view = new TextView();			break;
			case ViewTemplateItem.ViewType.EDITTEXTVIEW:
				// Edit text views come from a factory and take their length and line limits from
				// the template before ReadTemplate.
				EditTextView edit = EditTextView.Create();
				edit.TextLength	= child.text_length;
				edit.LineMax	= child.text_linemax;
				view = edit;
				break;
			case ViewTemplateItem.ViewType.SWFVIEW:
				SwfView swf = new SwfView();
				swf.SwfId = child.swf_id;
				view = swf;
				break;
			}
			if( view == null )
			{
				// Unknown view types are skipped together with their whole subtree.
				continue;
			}

			view.ReadTemplate( child );
			// FontPrefab must be set before ReadXmlWithCache for text views to get fonts here;
			// ShadowFontPrefab is passed as is.
			if( view is TextView && FontPrefab != null )
			{
				( (TextView)view ).InitFont( FontPrefab, ShadowFontPrefab );
			}
			// Each view is added to its parent before its own children are built, so the tree
			// grows top-down.
			parent.AddView( view );

			if( view is AbsoluteLayout )
			{
				// Only views that are AbsoluteLayout, or derive from it, have their template
				// children built.
				AddChildView( (AbsoluteLayout)view, child );
			}
		}
	}

	/******************************************************************************
	 * 破棄
	 ******************************************************************************/
	public void Destroy()
	{
		m_Root.Destroy();
	}

	public void ClearList()
	{
		m_Root.ClearSelf();
	}

	/******************************************************************************
	 * 設定
	 ******************************************************************************/
	public ViewBase FindViewFromId( string id )
	{
		return m_Root.FindViewFromId( id );
	}

	public ViewBase FindViewFromId( string id_parent, string id_child )
	{
		return m_Root.FindViewFromId( id_parent, id_child );
	}

	public void SetDisp( bool mode )
	{
		m_Root.enabled = mode;
	}

	public bool GetDsip()
	{
		return m_Root.enabled;
	}

	public void SetDrawLayer( Render2DManager.eLayer layer )
	{
		m_Root.SetDrawLayer( layer );
	}

	public void SettingTexture( TexUVList a_texuvlist )
	{
		m_Root.SettingTexture( a_texuvlist );
	}

	public void SettingSwf( SpriteAnimeManager saManager )
	{
		m_Root.SettingSwf( saManager );
	}

	/******************************************************************************
	 * 更新・描画
	 ******************************************************************************/
	public void UpdateAll()
	{
		// Every layout starts from the same static matrix and colour.
		m_Root.UpdateAll( ref s_BaseMtx, ref s_BaseCol );
	}

	public void Draw()
	{
		m_Root.Draw();
	}

	public void GUITextDraw()
	{
		m_Root.GUITextDraw();
	}

	/******************************************************************************
	 * アニメーション
	 ******************************************************************************/
	public void InitAllAnimation()
	{
		m_Root.InitAllAnimation();
	}

	public void StartAllAnimation( float time )
	{
		m_Root.StartAllAnimation( time );
	}

	public void SetAllAnimationFromLayout( Layout layout )
	{
		m_Root.SetAllAnimationFromLayout( layout );
	}

	public void UpdateAllAnimation( float dt )
	{
		m_Root.UpdateAllAnimation( dt );
	}

	public bool CheckAnimation()
	{
		return m_Root.CheckAnimation();
	}

	/******************************************************************************
	 * タッチ
	 ******************************************************************************/
	public ViewBase TouchUpdateGetView( MyTouchInfo info )
	{
		// Returns whatever view the root's touch update reports.
		return m_Root.TouchUpdate( info );
	}

	public void UntouchUpdate()
	{
		m_Root.UntouchUpdate();
	}

	public bool ChkCursorOver( float posx, float posy, string name = null )
	{
		return m_Root.ChkCursorOver( posx, posy, name );
	}
}
