/*
 * Builds a view tree from layout XML. Both ReadXml overloads end in ReadTemplate, which copies the
 * template root's common fields onto the given AbsoluteView2, then creates child views by type and
 * recurses. The resource overload prefers an already parsed template and afterwards builds the
 * texture list and hands it to the root. Text views get the two static font prefabs, which must be
 * assigned before a read unless isanime is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// レイアウトXMLから AbsoluteView2 以下のViewツリーを作る
/// </summary>
public static class XmlReader
{
	public static FontObject.PrefabObject FontPrefab;			// テキスト用フォント
	public static FontObject.PrefabObject ShadowFontPrefab;		// テキストの影用フォント

	/// <summary>
	/// ファイル（Resources）から読み込む。isanime のアニメ用レイアウトはフォントを作らない
	/// </summary>
	public static bool ReadXml( string fileName, AbsoluteView2 root, bool isanime )
	{
		TextAsset text = ResourceManager.Instance.Load( fileName ) as TextAsset;
		// False only when the resource is missing; text that isn't well-formed XML makes LoadXml
		// throw instead.
		if( text == null )
		{
			return false;
		}

		System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
		doc.LoadXml( text.text );
		ReadTemplate( new ViewTemplateItem( doc ), root, isanime );
		return true;
	}

	/// <summary>
	/// リソース（読み込み済みの雛形、なければパスのファイル）から作り、テクスチャもセットする
	/// </summary>
	public static bool ReadXml( nsComDisp2DScreen.UnitLayoutResource path_info, AbsoluteView2 root, bool isanime )
	{
		// A parsed template skips the file; otherwise the layout file is read, and false is
		// returned only when that file is missing, before any texture work.
		if( path_info.m_viewtemplateitem != null )
		{
			ReadTemplate( path_info.m_viewtemplateitem, root, isanime );
		}
		else if( !ReadXml( path_info.path.layout_path, root, isanime ) )
		{
			return false;
		}

		TexUVList texuvlist = new TexUVList();
		// Preloaded texture and uv pairs take precedence over texuv paths. Pairs are matched by
		// index and the shorter array sets the count, so 3 textures with 2 uv files give 2 pairs.
		if( path_info.m_texture_list != null && path_info.m_uvlistfile_list != null )
		{
			for( int i = 0; i < path_info.m_texture_list.Length && i < path_info.m_uvlistfile_list.Length; i++ )
			{
				texuvlist.InitTex( path_info.m_uvlistfile_list[ i ], path_info.m_texture_list[ i ] );
			}
		}
		else if( path_info.path != null && path_info.path.texuv_enable )
		{
			foreach( nsComDisp2DScreen.TexUVPath texuv in path_info.path.texuv_path )
			{
				texuvlist.InitTex( texuv.m_uv_path, texuv.m_tex_path );
			}
		}
		// Called even when no texture source was given, with an empty list.
		root.SetTexture( texuvlist );
		return true;
	}

	private static void ReadTemplate( ViewTemplateItem item, AbsoluteView2 root, bool isanime )
	{
		// The root takes the template's own fields before any child is built.
		SetCommon( root, item );
		AddChildView( root, item, isanime );
	}

	private static void SetCommon( ViewBase2 view, ViewTemplateItem item )
	{
		view.ID				= item.id;
		view.BaseX			= item.layout_x;
		view.BaseY			= item.layout_y;
		view.BaseW			= item.layout_width;
		view.BaseH			= item.layout_height;
		view.BaseScaleX		= item.scale_x;
		view.BaseScaleY		= item.scale_y;
		view.BaseCol		= item.color;
		view.SetBrendType( (ViewBase2.eBlendType)item.blend_type );
		view.SetTouchCheck( item.touch_enable );
	}

	private static void AddChildView( AbsoluteView2 parent, ViewTemplateItem item, bool isanime )
	{
		if( item.child_list == null )
		{
			return;
		}

		foreach( ViewTemplateItem child in item.child_list )
		{
			// Unknown view types stay null and are skipped together with their whole subtree.
			ViewBase2 view = null;
			switch( child.viewtype )
			{
			case ViewTemplateItem.ViewType.ABSOLUTEVIEW:	view = new AbsoluteView2();		break;
			case ViewTemplateItem.ViewType.SCROLLVIEW:		view = new ScrollView2();		break;
			case ViewTemplateItem.ViewType.IMAGEVIEW:		view = new ImageView2();		break;
			case ViewTemplateItem.ViewType.BUTTONVIEW:		view = new ButtonView2();		break;
			case ViewTemplateItem.ViewType.TEXTVIEW:		view = new TextView2();			break;
			case ViewTemplateItem.ViewType.EDITTEXTVIEW:
				EditTextView2 edit = new EditTextView2();
				edit.TextLength	= child.text_length;
				edit.LineMax	= child.text_linemax;
				view = edit;
				break;
			case ViewTemplateItem.ViewType.SWFVIEW:
				SwfView2 swf = new SwfView2();
				swf.SwfId = child.swf_id;
				view = swf;
				break;
			}
			if( view == null )
			{
				continue;
			}

			SetCommon( view, child );

			if( view.IsImageView() )
			{
				ImageView2 image = (ImageView2)view;
				image.ImageName	= child.image_name;
				image.FlipX		= child.flip_x;
				image.FlipY		= child.flip_y;
			}
			else if( view.IsTextView() )
			{
				TextView2 text = (TextView2)view;
				text.TextSize		= child.text_size;
				text.TextLineSpace	= child.text_linespace;
				text.TextAlignH		= (ViewBase2.eAlignH)child.textalign_h;
				text.TextAlignV		= (ViewBase2.eAlignV)child.textalign_v;
				text.TextData		= child.text_data;
				// RenderText starts out equal to the template text.
				text.RenderText		= child.text_data;
				// Layouts read for animation skip font creation.
				if( !isanime )
				{
					text.InitFont( FontPrefab, ShadowFontPrefab );
				}
			}

			// The view joins its parent before its own children are built.
			parent.AddView( view );

			// Recursion follows IsAbsoluteView; children of a template item whose view is not
			// absolute are not read.
			if( view.IsAbsoluteView() )
			{
				AddChildView( (AbsoluteView2)view, child, isanime );
			}
		}
	}
}
