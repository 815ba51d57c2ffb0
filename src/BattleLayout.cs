/*
 * Wraps a layout loaded from cached XML so battle screens can show, color, animate and query parts
 * of it. BattleLayout owns a main layout plus optional sub layouts (an on/off pair or an indexed
 * list) whose animation data is copied onto the main one. Its Create*View methods look up child
 * views by id and return small wrappers that keep a back reference to the BattleLayout and set
 * visibility, color, texture, text, sprite labels or digit images. BattleNumberView and
 * BattleDispViewTool draw a number with one image view per digit, where view 0 holds the ones
 * digit. Init_WithCache must run before views are looked up, and Destroy releases every layout the
 * object holds.
 */
using UnityEngine;

/// <summary>
/// Fixed counts shared by battle code as compile-time constants.
/// </summary>
public class BattleConst{
	public const int CHARA_MAX = 5;
	public const int SKILL_MAX = 3;
	public const int DROPITEM_MAX = 4;
}

public class BattleLayout {
	/// <summary>
	/// Main layout, created by the constructor; it is the only layout that is drawn, updated and
	/// searched for views.
	/// </summary>
	public Layout layout;
	/// <summary>
	/// The on, off and list layouts are only read as animation sources by Animation_On,
	/// Animation_Off and Animation_List; nothing here draws or updates them.
	/// </summary>
	public Layout layout_on;
	public Layout layout_off;
	public Layout[] layout_list;

	public BattleLayout() {
		layout = new Layout();
		layout_on  = null;
		layout_off = null;
		layout_list = null;
	}

	/// <summary>
	/// Each layout is destroyed and then its list is cleared, and each field is nulled. Later
	/// Update, Draw and Create*View calls then skip their work, and a second Destroy does nothing.
	/// </summary>
	public void Destroy() {
		if(layout != null) {
			layout.Destroy();
			layout.ClearList();
			layout = null;
		}
		if(layout_on != null) {
			layout_on.Destroy();
			layout_on.ClearList();
			layout_on = null;
		}
		if(layout_off != null) {
			layout_off.Destroy();
			layout_off.ClearList();
			layout_off = null;
		}
		if(layout_list != null){
			for(int i = 0; i < layout_list.Length; i++) {
				layout_list[i].Destroy();
				layout_list[i].ClearList();
			}
			layout_list = null;
		}
	}

	// 生成
	public void Init_WithCache(Render2DManager.eLayer a_layer, string a_xml, TextureChain a_texture, string a_uvlist) {
		// The font prefab is assigned and given the depth of a_layer before the XML is read.
		if(layout != null) {
			layout.FontPrefab = SystemManager.Instance.FontPrefab;
			layout.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(a_layer));			
			layout.ReadXmlWithCache(a_xml);
			// A texture UV list is built from a_uvlist only when a texture is given. The layout
			// always ends hidden, so the caller must call SetDisp(true) to show it.
			if(a_texture != null) {
				TexUVList	texuvdata = new TexUVList();
				texuvdata.InitTex(a_uvlist, a_texture);
				layout.SettingTexture(texuvdata);
			}
			layout.SetDrawLayer(a_layer);
			layout.SetDisp(false);
		}
	}

	public void InitSubLayout_OnOff_WithCache(string a_xml_on, string a_xml_off) {
		// Sub layouts are only read from XML, with no layer or texture, because they serve only as
		// animation data.
		layout_on = new Layout();
		layout_on.ReadXmlWithCache(a_xml_on);
		layout_off = new Layout();
		layout_off.ReadXmlWithCache(a_xml_off);
	}

	public void InitSubLayout_List_WithCache(string[] a_xml_list) {
		// The array has one layout per XML name in the same order, and this sets the valid range
		// of a_index for Animation_List.
		layout_list = new Layout[a_xml_list.Length];
		for(int i = 0; i < a_xml_list.Length; i++) {
			layout_list[i] = new Layout();
			layout_list[i].ReadXmlWithCache(a_xml_list[i]);
		}
	}

	// 表示フラグ
	public void SetDisp(bool a_flag) {
		layout.SetDisp(a_flag);
	}
	
	public bool GetDisp() {
		return layout.GetDsip();
	}

	// 黄色にする
	public void SetColor_Yellow() {
		// Yellow is a literal color. The other colors come from ComDefineData.m_ButtonGrayOut:
		// index 0 normal, 1 gray, 2 sky blue, 3 dark gray.
		layout.Root.SetChildColor(new Color(1.0f, 1.0f, 0.3f, 1.0f));
	}

	// グレーにする
	public void SetColor_Gray() {
		layout.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[1]);
	}
	public void SetColor_DarkGray() {
		layout.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[3]);
	}

	// 通常のカラーにする
	public void SetColor_Nomal() {
		layout.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
	}

	// 水色カラーにする
	public void SetColor_SkyBlue() {
		layout.Root.SetChildColor(ComDefineData.m_ButtonGrayOut[2]);
	}

	// 毎フレーム
	public void Update() {
		if(layout != null) {
			layout.UpdateAll();
		}
	}

	// 描画配置
	public void Draw() {
		if(layout != null) {
			layout.Draw();
		}
	}

	// ビューパーツ生成
	public BattleAbsoluteView CreateAbsoluteView(string a_parent_id, string a_id) {
		// A wrapper is always returned. Its viewbase stays null when the id is not found, when the
		// view is not of the expected type (the as cast gives null), or when the layout has been
		// destroyed.
		BattleAbsoluteView ret = new BattleAbsoluteView(this);
		if(layout != null) {
			ret.viewbase = (layout.FindViewFromId(a_id) as AbsoluteLayout);
		}
		return ret;
	}
	public BattleImageView CreateImageView(string a_parent_id, string a_id) {
		BattleImageView ret = new BattleImageView(this);
		if(layout != null) {
			ret.viewbase = (layout.FindViewFromId(a_id) as ImageView);
		}
		return ret;
	}
	public BattleSwfView CreateSwfView(string a_parent_id, string a_id) {
		BattleSwfView ret = new BattleSwfView(this);
		if(layout != null) {
			ret.viewbase = (layout.FindViewFromId(a_id) as SwfView);
		}
		return ret;
	}
	public BattleTextView CreateTextView(string a_parent_id, string a_id) {
		BattleTextView ret = new BattleTextView(this);
		if(layout != null) {
			ret.viewbase = (layout.FindViewFromId(a_id) as TextView);
		}
		return ret;
	}
	public BattleButtonView CreateButtonView(string a_parent_id, string a_id) {
		BattleButtonView ret = new BattleButtonView(this);
		if(layout != null) {
			ret.viewbase = (layout.FindViewFromId(a_id) as ImageButton);
		}
		return ret;
	}
	public BattleNumberView CreateNumberView(string a_parent_id, string[] a_id_list) {
		// 数字ビュー
		BattleNumberView ret = new BattleNumberView(this);
		if(layout != null) {
			// The image views keep the order of a_id_list. BattleNumberView.SetDisp writes the
			// ones digit into element 0.
			ret.viewbase_list = new ImageView[a_id_list.Length];
			for(int i = 0; i < ret.viewbase_list.Length; i++) {
				ret.viewbase_list[i] = (layout.FindViewFromId(a_id_list[i]) as ImageView);
			}
		}
		return ret;
	}

	// スプライトアニメ設定
	public void SettingSwf(SpriteAnimeManager a_spriteanime_manager) {
		if(layout != null) {
			layout.SettingSwf(a_spriteanime_manager);
		}
	}

	// アニメ初期化
	public void InitAllAnimation(Layout a_layout) {
		// Resets and starts the animations at one frame time, copies the animation from a_layout,
		// and then advances one frame step.
		if(layout != null) {
			layout.InitAllAnimation();
			layout.StartAllAnimation(AppEnv.GetFrameSec());
			layout.SetAllAnimationFromLayout(a_layout);
			layout.UpdateAllAnimation(AppEnv.GetFrameSec());
		}
	}
	/// <summary>
	/// A positive a_fixtime is used as the start time. Zero or a negative value falls back to one
	/// frame time.
	/// </summary>
	public void Animation_On(float a_fixtime) {
		if(layout != null) {
			layout.InitAllAnimation();
			if(a_fixtime > 0.0f)	layout.StartAllAnimation(a_fixtime);
			else					layout.StartAllAnimation(AppEnv.GetFrameSec());
			layout.SetAllAnimationFromLayout(layout_on);
		}
	}
	public void Animation_Off(float a_fixtime) {
		if(layout != null) {
			layout.InitAllAnimation();
			if(a_fixtime > 0.0f)	layout.StartAllAnimation(a_fixtime);
			else					layout.StartAllAnimation(AppEnv.GetFrameSec());
			layout.SetAllAnimationFromLayout(layout_off);
		}
	}
	public void Animation_List(float a_fixtime, int a_index) {
		if(layout != null) {
			layout.InitAllAnimation();
			if(a_fixtime > 0.0f)	layout.StartAllAnimation(a_fixtime);
			else					layout.StartAllAnimation(AppEnv.GetFrameSec());
			// Needs InitSubLayout_List_WithCache to have run first, with a_index below the number
			// of XML names given there.
			layout.SetAllAnimationFromLayout(layout_list[a_index]);
		}
	}
	public bool IsAnimetion() {
		if(layout != null && layout.CheckAnimation())return true;
		return false;
	}

	// アニメ更新のみ
	public void AnimationUpdate() {
		// Unlike Update and Draw, this has no null check, so it needs a layout that has not been
		// destroyed.
		layout.UpdateAllAnimation(AppEnv.GetFrameSec());
	}
}

public class BattleAbsoluteView {
	public    BattleLayout    parent;
	public    AbsoluteLayout  viewbase;

	public BattleAbsoluteView(BattleLayout a_parent) {
		parent = a_parent;
		viewbase = null;
	}

	public void SetDisp(bool a_flag) {
		// 表示フラグ
		viewbase.enabled = a_flag;
	}

	public void AddLayout(BattleLayout a_layout) {
		// Adds the root of another layout as a child of this absolute view, so that layout is
		// placed inside this view.
		viewbase.AddView(a_layout.layout.Root);
	}
	public void AddLayout(Layout a_layout) {
		viewbase.AddView(a_layout.Root);
	}

	public void SetPos(float a_x, float a_y) {
		viewbase.X = a_x;
		viewbase.Y = a_y;
	}

	public void SetColor_Yellow() {
		// 黄色にする
		viewbase.SetChildColor(new Color(1.0f, 1.0f, 0.3f, 1.0f));
	}

	public void SetColor_Gray() {
		// グレーにする
		viewbase.SetChildColor(ComDefineData.m_ButtonGrayOut[1]);
	}

	public void SetColor_Nomal() {
		// 通常のカラーにする
		viewbase.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
	}

	public void SetColor_SkyBlue() {
		// Here sky blue is the literal color (0, 1, 0, 1), not the m_ButtonGrayOut entry that
		// BattleLayout uses.
		viewbase.SetChildColor(new Color(0.0f, 1.0f, 0.0f, 1.0f));
	}
}

public class BattleTextureList {
	public	Item[]	item;

	public BattleTextureList(string[] a_uvlist_list, TextureChain[] a_pack_list, string[] a_id_list) {
		// UVデータ取得
		TexUVList texuvlist = new TexUVList();
		// All UV lists go into one TexUVList. a_pack_list is paired with a_uvlist_list by index,
		// so it must be at least as long.
		for(int i = 0; i < a_uvlist_list.Length; i ++) {
			texuvlist.InitTex(a_uvlist_list[i], a_pack_list[i]);
		}
		// Each id is resolved once into a UV-and-texture pair, so callers can pick a texture by
		// its position in a_id_list.
		item = new Item[a_id_list.Length];
		for(int i = 0; i < a_id_list.Length; i ++) {
			UvData_And_Texture	texuvdata = texuvlist.GetUVDataAndTexture(a_id_list[i]);
			// キャッシュ
			item[i] = new Item(texuvdata);
		}
	}

	public BattleTextureList(TexUVList a_texuvlist, string[] a_id_list) {
		// UVデータ取得
		TexUVList texuvlist = a_texuvlist;
		item = new Item[a_id_list.Length];
		for(int i = 0; i < a_id_list.Length; i ++) {
			UvData_And_Texture	texuvdata = texuvlist.GetUVDataAndTexture(a_id_list[i]);
			// キャッシュ
			item[i] = new Item(texuvdata);
		}
	}

	public class Item {
		public	UvData_And_Texture		uvdata;

		public Item(UvData_And_Texture a_uvdata) {
			uvdata = a_uvdata;
		}
	}
}

public class BattleImageView {
	public    BattleLayout    parent;
	public    ImageView	      viewbase;
	/// <summary>
	/// Holds the last list index applied; -1 means none has been applied yet.
	/// </summary>
	public    int             index = -1;
	
	public BattleImageView(BattleLayout a_parent) {
		parent = a_parent;
		viewbase = null;
	}
	
	public void SetDisp(bool a_flag) {
		if(viewbase != null) {
			// 表示フラグ
			viewbase.enabled = a_flag;
		}
	}

	public void SetTexture(BattleTextureList a_texturelist, int a_index, bool must = false) {
		// The call is skipped when a_index equals the cached index, even if a different texture
		// list is passed or must is true.
		if(index != a_index) {
			index = a_index;
			if(viewbase != null) {
				viewbase.SetTexture(a_texturelist.item[a_index].uvdata, must);
			}
		}
	}

	public void SetTexture(UvData_And_Texture a_uvdata_and_texture, bool must) {
		if(viewbase != null) {
			viewbase.SetTexture(a_uvdata_and_texture, must);
		}
	}
}

public class BattleSwfView {
	public    BattleLayout    parent;
	public    SwfView	      viewbase;

	public    short           label_loop_st = 0;
	public    short           label_loop_en = 1;

	public    short[]         label_index_st;
	public    short[]         label_index_en;

	
	public BattleSwfView(BattleLayout a_parent) {
		parent = a_parent;
		viewbase = null;
	}
	
	public void SetDisp(bool a_flag) {
		// 表示フラグ
		viewbase.enabled = a_flag;
	}

	public void SetLayer(Render2DManager.eLayer a_layer) {
		viewbase.DrawLayer = a_layer;
	}

	public void ResetFrame() {
		viewbase.CurrentFrame = 0;
	}

	public void SetLoopLabel(short a_label_st, short a_label_en) {
		label_loop_st = a_label_st;
		label_loop_en = a_label_en;
	}

	public void SetIndexLabel(int a_index, short a_label_st, short a_label_en) {
		// Both arrays are created on first use with 6 slots, so a_index must be between 0 and 5.
		if(label_index_st == null)label_index_st = new short[6];
		if(label_index_en == null)label_index_en = new short[6];
		label_index_st[a_index] = a_label_st;
		label_index_en[a_index] = a_label_en;
	}

	public void Play_Loop() {
		viewbase.SpAnime.PlayLoopByLabel(label_loop_st, label_loop_en);
	}

	public void Play_Index(int a_index) {
		// Plays once between the labels stored by SetIndexLabel for this index, so that slot must
		// have been set first.
		viewbase.SpAnime.PlayOnceByLabel(label_index_st[a_index], label_index_en[a_index]);
	}

	public void Play_Per(float a_per) {
		// Maps a fraction to a frame between 0 and 99, truncated: 0.5 gives 49.5, which becomes
		// frame 49. Looping from 49 to 49 holds that single frame.
		int st = (int)((float)99 * a_per);
		viewbase.SpAnime.PlayLoopByFrame((ushort)st, (ushort)st);
	}

	public bool IsPlay() {
		if(viewbase.SpAnime.IsPlaying())return true;
		return false;
	}
}

public class BattleTextView {
	public    BattleLayout    parent;
	public    TextView	      viewbase;
	/// <summary>
	/// Keeps the last text that was set. SetDisp(false) clears the view but keeps this copy, so
	/// SetDisp(true) shows the text again.
	/// </summary>
	public    string          text = string.Empty;
	
	public BattleTextView(BattleLayout a_parent) {
		parent = a_parent;
		viewbase = null;
	}
	
	public void SetDisp(bool a_flag) {
		// 表示フラグ
		viewbase.enabled = a_flag;
		if(a_flag) {
			viewbase.Text = text;
		}
		else {
			viewbase.ResetText();
		}
	}
	
	public void SetText(string a_text) {
		// A null string and an empty string are handled the same way: both clear the stored text
		// and the view.
		if(a_text != null) {
			if(a_text != string.Empty) {
				text = a_text;
				viewbase.Text = a_text;
			}
			else {
				text = string.Empty;
				viewbase.ResetText();
			}
		}
		else {
			text = string.Empty;
			viewbase.ResetText();
		}
	}

	public string GetText() {
		return text;
	}
}

public class BattleButtonView {
	public    BattleLayout    parent;
	public    ImageButton     viewbase;
	
	public BattleButtonView(BattleLayout a_parent) {
		parent = a_parent;
		viewbase = null;
	}
	
	public void SetDisp(bool a_flag) {
		// 表示フラグ
		viewbase.enabled = a_flag;
	}
}

public class BattleNumberView {
	public    BattleLayout    parent;
	public    ImageView[]     viewbase_list;
	/// <summary>
	/// Ten entries indexed by digit value 0 to 9, used as digit images.
	/// </summary>
	public    UvData_And_Texture[] texuvdata;
	public     bool  	    disp;
	public     long     	value;
	public     bool  	    leftmode;
	public     bool  	    dispzero;

	public BattleNumberView(BattleLayout a_parent) {
		parent = a_parent;
		viewbase_list = null;
		texuvdata = null;
		disp = false;
		value = 0;
		leftmode = false;
		dispzero = false;
	}

	public static UvData_And_Texture[] CreateUvList(TexUVList a_texuvlist, string[] a_id_list) {
		// キャッシュ
		UvData_And_Texture[] texuvdata = new UvData_And_Texture[a_id_list.Length];
		for(int i = 0; i < a_id_list.Length; i ++) {
			texuvdata[i] = a_texuvlist.GetUVDataAndTexture(a_id_list[i]);
		}
		return texuvdata;
	}

	// UVリスト設定
	public UvData_And_Texture[] SetUvList(TexUVList a_texuvlist, string[] a_id_list) {
		// キャッシュ
		texuvdata = new UvData_And_Texture[a_id_list.Length];
		for(int i = 0; i < a_id_list.Length; i ++) {
			texuvdata[i] = a_texuvlist.GetUVDataAndTexture(a_id_list[i]);
		}
		// Redraws using the current visibility flag.
		SetDisp(disp);
		return texuvdata;
	}

	// UVリスト設定
	public void SetUvList(UvData_And_Texture[] a_uvdata_and_texture_list) {
		// キャッシュ
		if(texuvdata != a_uvdata_and_texture_list) {
			texuvdata = a_uvdata_and_texture_list;
			SetDisp(disp);
		}
	}

	// 数字設定
	public void SetNumber(long a_value, bool a_dispzero = false, bool a_leftmode = false) {
		// Redraws only when the value, alignment or zero flag changes.
		if(value != a_value || leftmode != a_leftmode || dispzero != a_dispzero) {
			value = a_value;
			leftmode = a_leftmode;
			dispzero = a_dispzero;
			SetDisp(disp);
		}
	}

	// 表示フラグ
	public void SetDisp(bool a_disp) {
		disp = a_disp;
		if(a_disp) {
			// 最高値調べ
			int num = 0;
			// num is the largest value that fits the views. With 3 views it builds 9, 99, then
			// 999, and the value is clamped to the range 0 to num.
			for(int i = 0; i < viewbase_list.Length; i ++) {
				num *= 10;
				num += 9;
			}
			long value2 = value;
			if(value2 > num)		value2 = num;
			if(value2 < 0)			value2 = 0;
			
			// Right-aligned mode. View 0 gets the ones digit, and a higher view is hidden once its
			// digit and everything above it are zero, unless dispzero is set. For 42 on 4 views,
			// views 0 and 1 show 2 and 4, and views 2 and 3 are hidden.
			if(!leftmode) {
				for(int i = 0; i < viewbase_list.Length; i ++) {
					long digit = value2 % 10;
					value2 /= 10;
					if(i > 0 && value2 == 0 && digit == 0 && !dispzero) {
						// 非表示
						viewbase_list[i].enabled = false;
					}
					else {
						// 数字表示
						viewbase_list[i].SetTexture(texuvdata[digit], false);
						viewbase_list[i].enabled = true;
					}
				}
			}
			else {
				// ０を含むビューを的確に非表示にするために、ビットを調べておく
				int numOfZeros = 0;
				long value3 = value2;
				for(int i = 0; i < viewbase_list.Length; i ++) {
					long digit = value3 % 10;
					value3 /= 10;
					if(i > 0 && value3 == 0 && digit == 0) {
						numOfZeros ++;
					}
				}

				for(int i = 0; i < viewbase_list.Length; i ++) {
					if(i < numOfZeros) {
						viewbase_list[i].enabled = false;
					}
					else {
						long digit = value2 % 10;
						value2 /= 10;
						if(i > 0 && value2 == 0 && digit == 0 && !dispzero) {
							// 非表示
							viewbase_list[i].enabled = false;
						}
						else {
							// 数字表示
							viewbase_list[i].SetTexture(texuvdata[digit], false);
							viewbase_list[i].enabled = true;
						}
					}
				}
			}
		}
		else {
			for(int i = 0; i < viewbase_list.Length; i ++) {
				viewbase_list[i].enabled = false;
			}
		}
	}
}



// ビュー表示フラグ ------------------------------------ //

public class BattleViewDisp {
	/// <summary>
	/// Any view whose visibility is switched through its enabled flag.
	/// </summary>
	private ViewBase			m_View        = null;

	//-------------------------------------------------------------
	#region コンストラクタ

	public BattleViewDisp(ViewBase a_view) {
		m_View = a_view;
	}
	#endregion
	// 表示フラグ
	public void SetDisp(bool a_disp) {
		m_View.enabled = a_disp;
	}
}

public class BattleDispViewTool {

	public BattleDispViewTool() {
	}

	// 数字設定
	public static void SetDispNumber(long a_number, ImageView[] a_viewlist, UvData_And_Texture[] a_uvdata) {
		long value = a_number;
		// 最高値調べ
		long max = 1;
		for(int i = 0; i < a_viewlist.Length; i ++) {
			max *= 10;
		}
		max -= 1;
		if(max >= 0 && value > max)value = max;

		// 後ろから数値表示設定
		for(int i = 0; i < a_viewlist.Length; i ++) {
			long digit = value % 10;
			a_viewlist[i].SetTexture(a_uvdata[digit], false);
			if(value > 0 || i == 0) {
				// For non-negative values, subtracting the digit before dividing gives the same
				// result as integer division by 10.
				value = (value - digit) / 10;
				a_viewlist[i].enabled = true;
			}
			else {
				a_viewlist[i].enabled = false;
			}
		}
	}
}
