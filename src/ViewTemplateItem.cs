/*
 * Builds a tree of view descriptions from an XML layout. The document constructor reads the first
 * AbsoluteLayout element, and the node constructor picks a reader by element name. Every reader
 * first runs s_Read_Common for id, layout, alignment, blend and color. It then reads its own
 * attributes through typed helpers that return a default when an attribute is missing or
 * unparsable. The AbsoluteLayout and ScrollView readers recurse into child nodes to build
 * child_list.
 */
using System;
using System.Xml;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class ViewTemplateItem
{
	public enum ViewType
	{
		NONE,
		ABSOLUTEVIEW,	// view を並べて行くだけの領域
		IMAGEVIEW,		// 画像のみの領域
		BUTTONVIEW,		// 画像のみだけど、押下ボタンとして扱われる領域
		TEXTVIEW,		// テキスト表示の領域
		EDITTEXTVIEW,	// テキスト入力の領域
		SWFVIEW,		// SWF表示の領域
		SCROLLVIEW,		// スクロールビューの領域
	}

	public enum BlendType
	{
		NORMAL, // α描画
		ADD,	// 加算
		MUL,	// 乗算
		DEC,	// 減算
	}

	public enum HAlignType
	{
		LEFT,	// 左揃え
		CENTER,	// 中央ぞろえ
		RIGHT,	// 右揃え
		FIT,	// 親に合わせる
		UNKNOWN,
	}

	public enum VAlignType
	{
		TOP,		// 上揃え
		CENTER,		// 中央揃え
		BOTTOM,		// 下揃え
		FIT,		// 親に合わせる
		UNKNOWN,
	}

	// 基本
	public ViewType viewtype;
	public string id;					// リソース参照IDとして使用する

	/// <summary>
	/// These are read as integers and stored as floats, so a value like "10.5" fails to parse and
	/// falls back to 0.
	/// </summary>
	public float layout_width;
	public float layout_height;
	public float layout_x;
	public float layout_y;


	public HAlignType align_h;
	public VAlignType align_v;
	public BlendType blend_type;

	// カラー
	public UnityEngine.Color color = UnityEngine.Color.white;	// タイムラインカラー
	
	// タッチ
	public bool touch_enable;	// タッチ有効フラグ

	// 反転
	public bool flip_x;			// 水平方向反転フラグ
	public bool flip_y;			// 垂直方向反転フラグ

	// 拡大縮小
	public float scale_x = 1.0f;	// 水平方向拡大縮小
	public float scale_y = 1.0f;	// 垂直方向拡大縮小

	// イメージ
	public string image_name = string.Empty;	// 画像リソース名

	// テキスト
	public int text_size = 1;						// テキストサイズ
	/// <summary>
	/// Text alignment comes from the gravity attribute and is kept apart from the view's own
	/// align_h and align_v.
	/// </summary>
	public HAlignType textalign_h;
	public VAlignType textalign_v;
	public string text_data = string.Empty;	// テキスト
	public int text_linespace;				// 行間
	/// <summary>
	/// Maximum input length and line count for EditText, defaulting to 1024 and 10.
	/// </summary>
	public int text_length;
	public int text_linemax;

	public string swf_id = string.Empty;	// SWF リソース名

	// ツリー構造
	public List<ViewTemplateItem> child_list;


	/// <summary>
	/// GetElementsByTagName searches all descendants in document order, so the first AbsoluteLayout
	/// found becomes the root. A document without one leaves every field at its initial value.
	/// </summary>
	public ViewTemplateItem(XmlDocument a_xmldocument)
	{
		// ルートノードはリストにも表示されないので直接要素を探す
		XmlNodeList nodelist;
		nodelist	=	a_xmldocument.GetElementsByTagName("AbsoluteLayout");
		if (nodelist.Count > 0)
		{
			XmlElement element = (XmlElement)nodelist.Item(0);
			s_Read_AbsoluteView(this, element);
		}
	}

	public ViewTemplateItem(XmlNode a_xmlnode)
	{
		XmlElement element;
		// Text, whitespace and comment nodes cast to null. Returning here leaves viewtype NONE,
		// which is how the container readers drop them.
		element = a_xmlnode as XmlElement;
		if (element == null)
		{
			return;
		}
		switch (element.Name)
		{
            case "AbsoluteLayout":
				this.viewtype = ViewType.ABSOLUTEVIEW;
				s_Read_AbsoluteView(this, element);
				break;
            case "ImageView":
				this.viewtype = ViewType.IMAGEVIEW;
				s_Read_ImageView(this, element);
				break;
            case "ImageButton":
            {
				this.viewtype = ViewType.BUTTONVIEW;
				s_Read_ButtonView(this, element);
				break;
            }
            case "TextView":
            {
				this.viewtype = ViewType.TEXTVIEW;
				s_Read_TextView(this, element);
				break;
            }
            case "EditText":
            {
				this.viewtype = ViewType.EDITTEXTVIEW;
				s_Read_EditTextView(this, element);
				break;
            }
            case "Swf":
            {
				this.viewtype = ViewType.SWFVIEW;
				s_Read_SwfView(this, element);
				break;
            }
            case "ScrollView":
            {
				this.viewtype = ViewType.SCROLLVIEW;
				s_Read_ScrollView(this, element);
				break;
            }
            // Unrecognized element names also stay NONE, so the parent skips them together with
            // their whole subtree.
            default:
            {
				break;
			}
		}
		return;
	}

	/// <summary>
	/// Parses an AARRGGBB hex string: "80FF0000" gives alpha 128/255 ≈ 0.5, red 1, green and blue
	/// 0. A string shorter than eight characters makes Substring throw, and non-hex digits make
	/// Convert.ToInt32 throw.
	/// </summary>
	static Color s_GetColorFromString(string a_string)
	{
		string aa = a_string.Substring(0, 2);
		string rr = a_string.Substring(2, 2);
		string gg = a_string.Substring(4, 2);
		string bb = a_string.Substring(6, 2);

		float a = (float)(Convert.ToInt32(aa, 16)) / 255.0f;
		float r = (float)(Convert.ToInt32(rr, 16)) / 255.0f;
		float g = (float)(Convert.ToInt32(gg, 16)) / 255.0f;
		float b = (float)(Convert.ToInt32(bb, 16)) / 255.0f;

		return new Color(r, g, b, a);
	}

	/// <summary>
	/// Matching is case-sensitive; any other word, including an empty string, yields UNKNOWN.
	/// </summary>
	static HAlignType s_GetHAlignTypeFromString(string a_string)
	{
		switch (a_string)
		{
		case "left":	return HAlignType.LEFT;
		case "center":	return HAlignType.CENTER; 
		case "right":	return HAlignType.RIGHT;
		case "fit":		return HAlignType.FIT;
		default: 
			break;
		}
		return HAlignType.UNKNOWN;
	}

	/// <summary>
	/// The vertical centre keyword is "middle", not "center"; unmatched words yield UNKNOWN.
	/// </summary>
	static VAlignType s_GetVAlignTypeFromString(string a_string)
	{
		switch (a_string)
		{
		case "top":		return VAlignType.TOP;
		case "middle":	return VAlignType.CENTER;
		case "bottom":	return VAlignType.BOTTOM;
		default:
			break;
		}
		return VAlignType.UNKNOWN;
	}

	/// <summary>
	/// Returns the attribute text when it is present, even if empty; only a missing attribute
	/// yields the default.
	/// </summary>
	static string s_GetAttribute_String(XmlElement a_element, string a_tag, string a_default_value)
	{
		if (a_element.HasAttribute(a_tag))
		{
			string val = a_element.GetAttribute(a_tag);
			if (val != null)
			{
				return val;
			}
		}
		return a_default_value;
	}

	/// <summary>
	/// Int32.TryParse uses the current culture; missing or unparsable text such as "abc" or "1.5"
	/// returns the default.
	/// </summary>
	static int s_GetAttribute_Int(XmlElement a_element, string a_tag, int a_default_value)
	{
		string strInt = s_GetAttribute_String(a_element, a_tag, null);
		if (strInt != null)
		{
			int val = 0;
			if (Int32.TryParse(strInt, out val))
			{
				return val;
			}
		}
		return a_default_value;
	}

	/// <summary>
	/// Parses with the invariant culture so "1.5" reads the same under any device locale; on
	/// failure the default is returned.
	/// </summary>
	static float s_GetAttribute_Float(XmlElement a_element, string a_tag, float a_default_value)
	{
		string strFloat = s_GetAttribute_String(a_element, a_tag, null);
		if (strFloat != null)
		{
			float val = 0.0f;
			if (Single.TryParse(strFloat, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
			{
				return val;
			}
		}
		return a_default_value;
	}

	/// <summary>
	/// Missing, unparsable or negative values come back as -1 or less and return the default. 0 is
	/// false and any positive number is true, so "2" gives true.
	/// </summary>
	static bool s_GetAttribute_Bool(XmlElement a_element, string a_tag, bool a_default_value)
	{
		int val = s_GetAttribute_Int(a_element, a_tag, -1);
		if (val >= 0)
		{
			if (val == 0)
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		return a_default_value;
	}

	/// <summary>
	/// UNKNOWN from the parser is never returned; an unrecognized word falls back to the default.
	/// </summary>
	static HAlignType s_GetAttribute_HAlignType(XmlElement a_element, string a_tag, HAlignType a_default_value)
	{
		string name = s_GetAttribute_String(a_element, a_tag, null);
		if (name != null)
		{
			HAlignType val = s_GetHAlignTypeFromString(name);
			if (val != HAlignType.UNKNOWN)
			{
				return val;
			}
		}
		return a_default_value;
	}

	static VAlignType s_GetAttribute_VAlignType(XmlElement a_element, string a_tag, VAlignType a_default_value)
	{
		string name = s_GetAttribute_String(a_element, a_tag, null);
		if (name != null)
		{
			VAlignType val = s_GetVAlignTypeFromString(name);
			if (val != VAlignType.UNKNOWN)
			{
				return val;
			}
		}
		return a_default_value;
	}

	/// <summary>
	/// Only 0 to 3 map to blend modes; any other number, or the -1 returned for a missing value,
	/// gives the default.
	/// </summary>
	static BlendType s_GetAttribute_BlendType(XmlElement a_element, string a_tag, BlendType a_default_value)
	{
		int val = s_GetAttribute_Int(a_element, a_tag, -1);
		switch (val)
		{
			case 0: return BlendType.NORMAL;
			case 1: return BlendType.ADD;
			case 2: return BlendType.MUL;
			case 3: return BlendType.DEC;
			default: break;
		}

		return a_default_value;
	}

	/// <summary>
	/// A present attribute is always passed to the hex parser with no fallback, so its parse
	/// exceptions reach the caller.
	/// </summary>
	static Color s_GetAttribute_Color(XmlElement element, string a_tag, Color a_default_value)
	{
		string str = s_GetAttribute_String(element, a_tag, null);
		if (str != null)
		{
			Color col = s_GetColorFromString(str);
			return col;
		}
		return a_default_value;
	}

	/// <summary>
	/// Resets the fields shared by all view kinds, including scale 1 and touch off, so each reader
	/// calls this first and then overrides touch_enable and its own fields.
	/// </summary>
	static void s_Read_Common(ViewTemplateItem a_view, XmlElement a_element)
	{
        a_view.id = s_GetAttribute_String(a_element, "id", String.Empty);
        a_view.layout_width = s_GetAttribute_Int(a_element, "layout_width", 0);
        a_view.layout_height = s_GetAttribute_Int(a_element, "layout_height", 0);
        a_view.layout_x = s_GetAttribute_Int(a_element, "layout_x", 0);
        a_view.layout_y = s_GetAttribute_Int(a_element, "layout_y", 0);
        a_view.align_h = s_GetAttribute_HAlignType(a_element, "alignH", HAlignType.LEFT);
        a_view.align_v = s_GetAttribute_VAlignType(a_element, "alignV", VAlignType.TOP);
        a_view.blend_type = s_GetAttribute_BlendType(a_element, "blendType", BlendType.NORMAL);
        a_view.color = s_GetAttribute_Color(a_element, "color", Color.white);
        a_view.scale_x = 1.0f;
        a_view.scale_y = 1.0f;

		float w = AppEnv.BaseWidth;
		switch (a_view.align_h)
		{
			case HAlignType.CENTER:
			{
				float space = w / 2.0f - a_view.layout_x;
				a_view.layout_x = w/2.0f - space;
				break;
			}
			case HAlignType.RIGHT:
			{
				float space = w - a_view.layout_x;
				a_view.layout_x = w - space;
				break;
			}
		}

		float h = AppEnv.BaseHeight;
		switch (a_view.align_v)
		{
			case VAlignType.CENTER:
			{
				float space = h /2.0f - a_view.layout_y;
				a_view.layout_y = h /2.0f - space;
				break;
			}
			case VAlignType.BOTTOM:
			{
				float space = h - a_view.layout_y;
				a_view.layout_y = h - space;
				break;
			}
		}

		a_view.touch_enable = false;
	}

	static void s_Read_AbsoluteView(ViewTemplateItem a_view, XmlElement a_element)
	{
		s_Read_Common(a_view, a_element);

		// Containers accept touches; this overwrites the false set by s_Read_Common.
		a_view.touch_enable = true;
	
		a_view.child_list = new List<ViewTemplateItem>();
	
		// Children are built recursively in XML order. Entries left at NONE are dropped, so
		// child_list holds only recognized elements.
		foreach (XmlNode node in a_element.ChildNodes)
		{
			ViewTemplateItem child_view = new ViewTemplateItem(node);
			if (child_view.viewtype != ViewType.NONE)
			{
				a_view.child_list.Add(child_view);
			}
		}
	}

	static void s_Read_ScrollView(ViewTemplateItem a_view, XmlElement a_element)
	{
		s_Read_Common(a_view, a_element);

		a_view.touch_enable = true;
	
		// Reads exactly like AbsoluteLayout; only the viewtype set by the caller tells the two
		// apart.
		a_view.child_list = new List<ViewTemplateItem>();
	
		foreach (XmlNode node in a_element.ChildNodes)
		{
			ViewTemplateItem child_view = new ViewTemplateItem(node);
			if (child_view.viewtype != ViewType.NONE)
			{
				a_view.child_list.Add(child_view);
			}
		}
	}

	static void s_Read_ImageView(ViewTemplateItem a_view, XmlElement a_element)
	{
		s_Read_Common(a_view, a_element);

		a_view.touch_enable = false;
		// The image name is empty when src is missing; flipX and flipY follow the 0 or non-zero
		// rule of s_GetAttribute_Bool.
		a_view.image_name = s_GetAttribute_String(a_element, "src", String.Empty);
		a_view.flip_x = s_GetAttribute_Bool(a_element, "flipX", false);
		a_view.flip_y = s_GetAttribute_Bool(a_element, "flipY", false);
	}
	static void s_Read_ButtonView(ViewTemplateItem a_view, XmlElement a_element)
	{
		s_Read_Common(a_view, a_element);

		// Reads the same attributes as ImageView; only touch_enable differs, marking the image as
		// pressable.
		a_view.touch_enable = true;
		a_view.image_name = s_GetAttribute_String(a_element, "src", String.Empty);
		a_view.flip_x = s_GetAttribute_Bool(a_element, "flipX", false);
		a_view.flip_y = s_GetAttribute_Bool(a_element, "flipY", false);
	}
	static void s_Read_TextView(ViewTemplateItem a_view, XmlElement a_element)
	{
		s_Read_Common(a_view, a_element);

		a_view.touch_enable = false;
		// textColor replaces the color read by s_Read_Common and falls back to white when absent.
		a_view.color = s_GetAttribute_Color(a_element, "textColor", Color.white);

		a_view.text_size = s_GetAttribute_Int(a_element, "textSize", 18);
		// gravity has the form "horizontal|vertical": "center|middle" gives CENTER and CENTER,
		// while "right" alone gives RIGHT and TOP. An empty or unknown token becomes UNKNOWN
		// rather than the default.
		string gravity = s_GetAttribute_String(a_element, "gravity", String.Empty);
		string[] tokens = gravity.Split('|');
		if (tokens.Length > 0)
		{
			a_view.textalign_h = s_GetHAlignTypeFromString(tokens[0]);
		}
		else
		{
			a_view.textalign_h = HAlignType.LEFT;
		}
		if (tokens.Length > 1)
		{
			a_view.textalign_v = s_GetVAlignTypeFromString(tokens[1]);
		}
		else
		{
			a_view.textalign_v = VAlignType.TOP;
		}
		a_view.text_data = s_GetAttribute_String(a_element, "text", String.Empty);
		a_view.text_linespace = s_GetAttribute_Int(a_element, "lineSpacingExtra", 0);
	}

	static void s_Read_EditTextView(ViewTemplateItem a_view, XmlElement a_element)
	{
		s_Read_Common(a_view, a_element);

		// Unlike TextView, no textColor is read here, so the common color attribute stays in
		// effect.
		a_view.touch_enable = false;

		a_view.text_size = s_GetAttribute_Int(a_element, "textSize", 18);
		string gravity = s_GetAttribute_String(a_element, "gravity", String.Empty);
		string[] tokens = gravity.Split('|');
		if (tokens.Length > 0)
		{
			a_view.textalign_h = s_GetHAlignTypeFromString(tokens[0]);
		}
		else
		{
			a_view.textalign_h = HAlignType.LEFT;
		}
		if (tokens.Length > 1)
		{
			a_view.textalign_v = s_GetVAlignTypeFromString(tokens[1]);
		}
		else
		{
			a_view.textalign_v = VAlignType.TOP;
		}
		a_view.text_data = s_GetAttribute_String(a_element, "text", String.Empty);
		a_view.text_linespace = s_GetAttribute_Int(a_element, "lineSpacingExtra", 0);
		a_view.text_length = s_GetAttribute_Int(a_element, "maxLength", 1024);
		a_view.text_linemax = s_GetAttribute_Int(a_element, "maxLines", 10);
	}

	static void s_Read_SwfView(ViewTemplateItem a_view, XmlElement a_element)
	{
		s_Read_Common(a_view, a_element);
		
		a_view.touch_enable = false;
		// For SWF views, src names the SWF resource and goes into swf_id rather than image_name.
		a_view.swf_id = s_GetAttribute_String(a_element, "src", String.Empty);
		a_view.scale_x = s_GetAttribute_Float(a_element, "scaleX", 1.0f);
		a_view.scale_y = s_GetAttribute_Float(a_element, "scaleY", 1.0f);
		// With FIT alignment, scale_x is scale_y times layout_width divided by the layout_width
		// attribute read again, which falls back to the base width when absent.
		if (a_view.align_h == HAlignType.FIT)
		{
			float width = s_GetAttribute_Int(a_element, "layout_width", (int)AppEnv.BaseWidth);
			// The zero check avoids dividing by zero when the attribute is "0"; the raw
			// layout_width is then used as the factor.
			if (width != 0.0f)
			{
				a_view.scale_x = a_view.scale_y * (a_view.layout_width/width);
			}
			else
			{
				a_view.scale_x = a_view.scale_y * a_view.layout_width;
			}
		}
		if (a_view.align_v == VAlignType.FIT)
		{
			float height = s_GetAttribute_Int(a_element, "layout_height", (int)AppEnv.BaseHeight);
			if (height != 0.0f)
			{
				// The vertical case mirrors the horizontal one, using the layout_height attribute
				// with the base height as fallback.
				a_view.scale_y = a_view.scale_y * (a_view.layout_height/height);
			}
			else
			{
				a_view.scale_y = a_view.scale_y * a_view.layout_height;
			}
		}
	}
}
