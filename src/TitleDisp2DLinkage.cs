/*
 * Runs the title scene's data-link dialog one window at a time, driven by per-frame ContMain calls
 * that name the window to show. When nothing is built, ContMain waits for the "datalink_pack"
 * bundle, then InitStart builds all layouts and picks the window's image, texts and buttons. Each
 * frame ContDispUpdate checks the edit fields and runs the open/close animation, and the UI
 * manager turns button releases into m_InputType. When a press's close countdown ends, ContMain
 * returns that button, and SetFinish passes typed text to the parent TitleLinkage and tears
 * everything down, so the next call rebuilds. ContGuiMain draws the GUI-mode edit fields.
 */
using System;
using UnityEngine;
using SelreVio;

public class TitleDisp2DLinkage {
	//---------------------------------------------
	#region フィールド
	private enum eLayoutAnime {
		MAIN = 0,
		OFF,
		ON,

		NUM
	}
	
	/// <summary>
	/// Buttons a window can show, and the value ContMain returns. The order must match
	/// layoutbutton_name and eventFunc in InitFlashData, because index i links a button's layout,
	/// its view and its callback.
	/// </summary>
	public enum eLayoutButton {
		NONE = -1,

		DECIDE = 0,
		CANCEL,
		BACK,
		OK,
		LINKAGE,
		PASSWORD,
		SET,
		RESET,

		NUM
	}

	/// <summary>
	/// Absolute layouts looked up in the base layout, except BTN_PASSWORD, which is replaced by a
	/// lookup inside the PASSWORD button's layout.
	/// </summary>
	private enum eAbLayout {
		BTN_DECIDE = 0,
		EXPLAIN,
		INPUT,
		DATA,
		BTN_PASSWORD,

		NUM
	}

	/// <summary>
	/// Images in the base layout, indexed like view_background_name; all are hidden at build, and
	/// InitStart shows the ones a window needs.
	/// </summary>
	private enum eViewImage {
		TITLE_LINK = 0,
		TITLE_PASS,
		TITLE_FINISH,
		TITLE_CORRECT,
		TITLE_PASS_FIN,
		TITLE_DO_LINK,
		INPUT_TITLE_BOARD,

		NUM
	}

	/// <summary>
	/// Text views, indexed like the rows of text_name in InitFlashData.
	/// </summary>
	private enum eViewText { 
		MAIN_TEXT = 0,
		EXPLAIN,
		INPUT,
		DATA_CODE,
		DATA_PASS,
		EXP_INPUT1,
		EXP_INPUT2,

		NUM
	}

	private enum eViewEditText {
		INPUT_TOP = 0,
		INPUT_BOTTOM,

		NUM
	}

	/// <summary>
	/// Dialog windows a caller can request; ContMain reads the type only when it builds a window,
	/// so a new type takes effect once the current window has closed.
	/// </summary>
	public enum eWindowType {
		NONE = -1,

		TOP_MENU = 0,
		PASSWORD_START1,
		PASSWORD_START2,
		PASSWORD_INPUT,
		PASSWORD_AFTER,
		LINKAGE_INPUT,
		LINKAGE_AFTER,
		LINKAGE_COMP,

		NUM
	}

	private const Render2DManager.eLayer LAYER_BASE_MAIN = Render2DManager.eLayer.CENTER;
	/// <summary>
	/// Length in seconds of the open and close animations, also used to size the close countdown in
	/// ContDispUpdate.
	/// </summary>
	private const float DISP_ANIME_SEC = 0.1f;

	/// <summary>
	/// Min and max are both 10, so a customer code is valid only at exactly 10 characters; longer
	/// input is cut to 10.
	/// </summary>
	private const int CUSTOMER_CODE_MIN = 10;
	private const int CUSTOMER_CODE_MAX = 10;
	/// <summary>
	/// Allowed password length in characters: below the min the confirm button is grayed, above the
	/// max the text is cut.
	/// </summary>
	private const int PASSWORD_MIN = 8;
	private const int PASSWORD_MAX = 20;
	
	private FontObject.PrefabObject m_PrefabFont = null;
	private TitleLinkage m_Linkage = null;
	private Layout[] m_LayoutAnime = null;
	private Layout m_LayoutBase = null;
	private Layout[] m_LayoutButton = null;
	private UICManager m_UicManager = null;
	private BaseUIC[] m_BaseUic = null;
	private AbsoluteLayout[] m_AbLayout = null;
	private ImageView[] m_ViewImage = null;
	private TextView[] m_ViewText = null;
	private ImageButton[] m_ViewButton = null;
	private EditTextView[] m_ViewEditText = null;

	/// <summary>
	/// Frame counter of the current window; zero or below means nothing is built, so the next
	/// ContMain call waits for the texture bundle and runs InitStart. SetFinish sets it to -1.
	/// </summary>
	private int m_CntMain = 0;
	private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.CENTER;
	/// <summary>
	/// Current and requested animation step; ContDispUpdate starts a new animation only when they
	/// differ, then makes them equal. InitStart requests ON and any button press requests OFF.
	/// </summary>
	private eLayoutAnime m_LayoutAnimeStep = eLayoutAnime.OFF;
	private eLayoutAnime m_LayoutAnimeStepReq = eLayoutAnime.OFF;
	private eWindowType m_WindowType = eWindowType.NONE;
	/// <summary>
	/// Button released in this window, set by the callbacks; NONE while waiting for input.
	/// </summary>
	private eLayoutButton m_InputType = eLayoutButton.NONE;
	/// <summary>
	/// Frames left before a closing window may finish; it starts at -1 and drops by one every
	/// frame, so it reaches zero only after ContDispUpdate sets it for a close.
	/// </summary>
	private int m_CntCloseRest = -1;
	#endregion
		
	//---------------------------------------------
	#region publicメンバ
	public TitleDisp2DLinkage(TitleLinkage parent) {
		m_Linkage = parent;
		m_PrefabFont = SystemManager.Instance.FontPrefab;
	}

	/// <summary>
	/// Unloads the data-link texture asset by its path when the scene changes.
	/// </summary>
	public void ContChangeScene() {
		ResourceManager.Instance.UnloadAsset("Layout/tex/datalink_pack");
	}

	/// <summary>
	/// Tears down the current window after ContMain has saved its result. The typed text goes to
	/// the parent first, because the edit views are released below: PASSWORD_INPUT passes the top
	/// field as InputPassWord1, and LINKAGE_INPUT passes the code and password fields. m_CntMain
	/// becomes -1 so the next ContMain builds again, while m_WindowType and the animation step are
	/// kept.
	/// </summary>
	private void SetFinish() {
		if (m_WindowType == eWindowType.PASSWORD_INPUT) {
			m_Linkage.InputPassWord1 = m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text;
		} else if (m_WindowType == eWindowType.LINKAGE_INPUT) {
			m_Linkage.InputCustomerCode = m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text;
			m_Linkage.InputPassWord2 = m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text;
		}

		for (int i = 0; i < m_LayoutAnime.Length; i++) {
			m_LayoutAnime[i].Destroy();
			m_LayoutAnime[i].ClearList();
		}
		for (int i = 0; i < m_LayoutButton.Length; i++) {
			m_LayoutButton[i].Destroy();
			m_LayoutButton[i].ClearList();
		}
		m_LayoutBase.Destroy();
		m_LayoutBase.ClearList();
		m_UicManager.Clear();
		
		m_LayoutAnime = null;
		m_LayoutBase = null;
		m_LayoutButton = null;
		m_UicManager = null;
		
		m_BaseUic = null;
		
		m_ViewImage = null;
		m_ViewText = null;
		m_ViewButton = null;
		m_ViewEditText = null;
		m_AbLayout = null;

		m_InputType = eLayoutButton.NONE;
		m_CntMain = -1;
	}

	/// <summary>
	/// Loads the layouts and textures and fills the view arrays that InitStart has sized, so
	/// InitStart must run first. Each name array is index-aligned with its enum, so reordering one
	/// without the other swaps buttons, callbacks or texts.
	/// </summary>
	private void InitFlashData() {
		TextureChain TexMainChain;

		TexUVList TexuvList = new TexUVList();
		string[] layoutbutton_name ={ "datalink_btn_decide_layout"
										, "datalink_btn_cancel_layout"
										, "datalink_btn_back_layout"
										, "datalink_btn_ok_layout"
										, "datalink_btn_do_link_layout"
										, "datalink_btn_set_pass_layout"
										, "datalink_btn_set_layout"
										, "datalink_btn_reset_layout"
										};

		string[] view_editname = { "code_input"
								, "pass_input"
								};

		string[] layout_absolute_name ={ "btn_decide"
										, "exam_box"
										, "input"
										, "check"
										, "datalink_btn_set_pass_layout_root"
										};

		string[] layout_absolute_name2 ={"datalink_btn_set_pass_layout_root"};

		string[] view_background_name ={ "cap_logo_link"
										, "cap_logo_pass"
										, "cap_logo_finish"
										, "cap_logo_correct" 
										, "parts_logo_passfin"
										, "parts_logo_do_link" 
										, "parts_customer_code"
										};

		string[,] text_name ={ { null,		"tx_exam_center"} 
							,{"exam_box",	"tx_exam_body"}
							,{"input",		"tx_code"}
							,{"check",		"tx_code"}
							,{"check",		"tx_pass"}
							,{ null,		"code_input_hd" }
							,{ null,		"pass_input_hd" }
							};


		BaseUIC.UICEventerCall[] eventFunc = { new BaseUIC.UICEventerCall(ContCbButtonDecide)
												, new BaseUIC.UICEventerCall(ContCbButtonCancel)
												, new BaseUIC.UICEventerCall(ContCbButtonBack)
												, new BaseUIC.UICEventerCall(ContCbButtonOk)
												, new BaseUIC.UICEventerCall(ContCbButtonLinkage)
												, new BaseUIC.UICEventerCall(ContCbButtonPassword)
												, new BaseUIC.UICEventerCall(ContCbButtonSet)
												, new BaseUIC.UICEventerCall(ContCbButtonReset)
												};

		// The font prefab and its start layer are set before any layout is read.
		m_LayoutBase.FontPrefab = m_PrefabFont;
		m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));

		// MAIN is read from the same file as OFF; it is the only layout shown, and it takes on
		// OFF's or ON's animations when the step changes.
		m_LayoutAnime[(int)eLayoutAnime.MAIN].ReadXmlWithCache("Layout/layout/datalink/datalink_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.OFF].ReadXmlWithCache("Layout/layout/datalink/datalink_off_layout");
		m_LayoutAnime[(int)eLayoutAnime.ON].ReadXmlWithCache("Layout/layout/datalink/datalink_on_layout");
		
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDrawLayer(m_Layer);
		m_LayoutAnime[(int)eLayoutAnime.MAIN].SetDisp(true);
		
		m_LayoutBase.ReadXmlWithCache("Layout/layout/datalink/datalink_sub_layout");

		// One texture chain and UV list serve the base layout and every button layout.
		TexMainChain = TextureChain.CreateTextureChain(AssetBundleData.InitData("datalink_pack", (string)null));
		TexuvList.InitTex("Layout/tex/datalink_pack_uvlist", TexMainChain);

		m_LayoutBase.SettingTexture(TexuvList);
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_LayoutBase.SetDisp(true);

		for (int i = 0; i < layoutbutton_name.Length; i++) {
			m_LayoutButton[i].ReadXmlWithCache("Layout/layout/datalink/" + layoutbutton_name[i]);
			m_LayoutButton[i].SettingTexture(TexuvList);
			m_LayoutButton[i].SetDrawLayer(m_Layer);
			m_LayoutButton[i].SetDisp(true);
		}

		for (int i = 0; i < view_background_name.Length; i++) {
			m_ViewImage[i] = m_LayoutBase.FindViewFromId(view_background_name[i]) as ImageView;
		}
		
		// Length of a 2D array counts all cells, so 7 rows × 2 columns = 14 and Length/2 gives the
		// 7 rows. A null first column looks the id up directly; otherwise the id is looked up
		// under the named parent view. Every text starts empty and uses rich colors.
		for (int i = 0; i < text_name.Length/2; i++) {
			if (text_name[i,0] == null) {
				m_ViewText[i] = m_LayoutBase.FindViewFromId(text_name[i,1]) as TextView;
			} else {
				m_ViewText[i] = m_LayoutBase.FindViewFromId(text_name[i,0], text_name[i,1]) as TextView;
			}
			m_ViewText[i].Text = "";
			m_ViewText[i].enabled = true;
			m_ViewText[i].SetRichColorUse();
		}

		// Edit fields are switched to GUI drawing; ContGuiMain draws the base layout's GUI text.
		for (int i = 0; i < view_editname.Length; i++) {
			m_ViewEditText[i] = m_LayoutBase.FindViewFromId(view_editname[i]) as EditTextView;
			m_ViewEditText[i].GuiTextField = true;
			m_ViewEditText[i].DrawMode = ViewBase.EDrawMode.gui;
			m_ViewEditText[i].Text = "";
			m_ViewEditText[i].enabled = true;
		}

		// A button layout without a "btn" view leaves its slot null.
		for (int i = 0; i < m_LayoutButton.Length; i++) {
			m_ViewButton[i] = m_LayoutButton[i].FindViewFromId("btn") as ImageButton;
			if (m_ViewButton[i] != null) {
				m_ViewButton[i].GetPixelFlag = false;
			}
		}
		
		for (int i = 0; i < layout_absolute_name.Length; i++) {
			m_AbLayout[i] = m_LayoutBase.FindViewFromId(layout_absolute_name[i]) as AbsoluteLayout;
		}
		
		// Replaces the BTN_PASSWORD entry found above with the same-named view inside the PASSWORD
		// button layout; index BTN_DECIDE is simply 0 into the one-name array. The next line
		// attaches the base layout under MAIN's "datalink_sub" view, so it is drawn as part of
		// MAIN.
		m_AbLayout[(int)eAbLayout.BTN_PASSWORD] = m_LayoutButton[(int)eLayoutButton.PASSWORD].FindViewFromId(layout_absolute_name2[(int)eAbLayout.BTN_DECIDE]) as AbsoluteLayout;
		((AbsoluteLayout)m_LayoutAnime[(int)eLayoutAnime.MAIN].FindViewFromId("datalink_sub")).AddView(m_LayoutBase.Root);

		// Each button gets a UI controller on its "btn" view that calls the matching eventFunc
		// entry when a touch is released inside it.
		for (int i = 0; i < m_LayoutButton.Length; i++) {
			m_BaseUic[i] = new BaseUIC(m_LayoutButton[i], "btn");
			m_BaseUic[i].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, eventFunc[i]);
			m_UicManager.AddUIC(m_BaseUic[i]);
		}

		m_UicManager.SetDelayCallbackFrm(6);
		m_UicManager.AddRootLayout(m_LayoutBase, 0);
		m_UicManager.InputEnable = true;

		AssetBundleData.SetDeleteData("datalink_pack", false, false);
	}

	/// <summary>
	/// Button callbacks only record which button was released and play the OK or cancel sound;
	/// ContDispUpdate and ContMain act on m_InputType.
	/// </summary>
	private void ContCbButtonDecide() {
		m_InputType = eLayoutButton.DECIDE;
		ComSound.SetOk();
	}

	private void ContCbButtonCancel() {
		m_InputType = eLayoutButton.CANCEL;
		ComSound.SetCancel();
	}

	private void ContCbButtonBack() {
		m_InputType = eLayoutButton.BACK;
		ComSound.SetCancel();
	}

	private void ContCbButtonOk() {
		m_InputType = eLayoutButton.OK;
		ComSound.SetOk();
	}

	private void ContCbButtonLinkage() {
		m_InputType = eLayoutButton.LINKAGE;
		ComSound.SetOk();
	}

	private void ContCbButtonPassword() {
		m_InputType = eLayoutButton.PASSWORD;
		ComSound.SetOk();
	}
	
	private void ContCbButtonSet() {
		m_InputType = eLayoutButton.SET;
		ComSound.SetOk();
	}

	private void ContCbButtonReset() {
		m_InputType = eLayoutButton.RESET;
		ComSound.SetOk();
	}

	/// <summary>
	/// Builds the window named by m_WindowType. It allocates every array at its enum's NUM size,
	/// creates the layouts, loads them through InitFlashData, then hides all images and every
	/// absolute layout except BTN_DECIDE before the switch shows what this window needs. Buttons
	/// are placed by adding their roots under the base layout's "btn_2_*" or "btn_3_*" slot views.
	/// </summary>
	private void InitStart() {
		m_LayoutAnime = new Layout[(int)eLayoutAnime.NUM];
		m_LayoutBase = new Layout();
		m_LayoutButton = new Layout[(int)eLayoutButton.NUM];

		m_UicManager = new UICManager();
		m_BaseUic = new BaseUIC[(int)eLayoutButton.NUM];

		m_ViewImage = new ImageView[(int)eViewImage.NUM];
		m_ViewText = new TextView[(int)eViewText.NUM];
		m_ViewButton = new ImageButton[(int)eLayoutButton.NUM];
		m_ViewEditText = new EditTextView[(int)eViewEditText.NUM];
		m_AbLayout = new AbsoluteLayout[(int)eAbLayout.NUM];

		for (int i = 0; i < m_LayoutAnime.Length; i++) {
			m_LayoutAnime[i] = new Layout();
		}

		for (int i = 0; i < m_LayoutButton.Length; i++) {
			m_LayoutButton[i] = new Layout();
		}

		InitFlashData();

		// Loop starts at EXPLAIN, so BTN_DECIDE stays as the layout left it.
		for (int i = (int)eAbLayout.EXPLAIN; i < (int)eAbLayout.NUM; i++) {
			m_AbLayout[i].enabled = false;
		}

		for (int i = 0; i < m_ViewImage.Length; i++) {
			m_ViewImage[i].enabled = false;
		}

		switch (m_WindowType) {
			case eWindowType.TOP_MENU:
				m_ViewImage[0].enabled = true;
				m_ViewText[0].Text = ComMessage.GetText(49);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_3_left")).AddView(m_LayoutButton[(int)eLayoutButton.LINKAGE].Root);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_3_mid")).AddView(m_LayoutButton[(int)eLayoutButton.PASSWORD].Root);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_3_right")).AddView(m_LayoutButton[(int)eLayoutButton.CANCEL].Root);
				m_AbLayout[(int)eAbLayout.BTN_PASSWORD].enabled = true;
				// For a new game the password button is grayed, its controller disabled and its
				// touch animation blocked, so it can't be pressed.
				if (m_Linkage.TitleMain.Login.NewGameFg) {
					m_AbLayout[(int)eAbLayout.BTN_PASSWORD].SetChildColor(ComDefineData.m_ButtonGrayOut[2]);
					m_BaseUic[(int)eLayoutButton.PASSWORD].IsEnable = false;
					m_ViewButton[(int)eLayoutButton.PASSWORD].TouchAnimeForbid = true;
				}
				break;

			case eWindowType.PASSWORD_START1:
				m_ViewImage[1].enabled = true;
				m_AbLayout[(int)eAbLayout.EXPLAIN].enabled = true;
				m_AbLayout[(int)eAbLayout.DATA].enabled = true;
				m_ViewText[(int)eViewText.EXPLAIN].Text = ComMessage.GetText(55);
				m_ViewText[(int)eViewText.DATA_CODE].Text = ComMessage.GetText(46) + ComUser.CustomerCode;
				m_ViewText[(int)eViewText.DATA_PASS].Text = ComMessage.GetText(47);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_left")).AddView(m_LayoutButton[(int)eLayoutButton.SET].Root);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_right")).AddView(m_LayoutButton[(int)eLayoutButton.CANCEL].Root);
				break;

			// One asterisk per password character, e.g. an 8-character password shows as
			// "********".
			case eWindowType.PASSWORD_START2: {
				string passtext = "";
				for (int i = 0; i < ComUser.CustomerPass.Length; i++) {
					passtext += "*";
				}
				m_ViewImage[1].enabled = true;
				m_AbLayout[(int)eAbLayout.EXPLAIN].enabled = true;
				m_AbLayout[(int)eAbLayout.DATA].enabled = true;
				m_ViewText[(int)eViewText.EXPLAIN].Text = ComMessage.GetText(55);
				m_ViewText[(int)eViewText.DATA_CODE].Text = ComMessage.GetText(46) + ComUser.CustomerCode;
				m_ViewText[(int)eViewText.DATA_PASS].Text = ComMessage.GetText(48) + passtext;
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_left")).AddView(m_LayoutButton[(int)eLayoutButton.RESET].Root);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_right")).AddView(m_LayoutButton[(int)eLayoutButton.CANCEL].Root);
				break; }

			case eWindowType.PASSWORD_INPUT:
				m_ViewImage[(int)eViewImage.TITLE_PASS].enabled = true;
				m_AbLayout[(int)eAbLayout.INPUT].enabled = true;
				m_ViewImage[(int)eViewImage.INPUT_TITLE_BOARD].enabled = true;
				m_AbLayout[(int)eAbLayout.EXPLAIN].enabled = true;
				m_ViewText[(int)eViewText.EXPLAIN].Text = ComMessage.GetText(56);
				m_ViewText[(int)eViewText.INPUT].Text = ComMessage.GetText(46) + ComUser.CustomerCode;
				m_ViewText[(int)eViewText.EXP_INPUT1].Text = ComMessage.GetText(57);
				m_ViewText[(int)eViewText.EXP_INPUT2].Text = ComMessage.GetText(58);
				m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text = "";
				m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text = "";
				// With no password set yet the left button is SET, otherwise it is RESET;
				// ContDispUpdate enables it only once the fields are valid.
				if (!m_Linkage.PassWordFg) {
					((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_left")).AddView(m_LayoutButton[(int)eLayoutButton.SET].Root);
				} else {
					((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_left")).AddView(m_LayoutButton[(int)eLayoutButton.RESET].Root);
				}
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_right")).AddView(m_LayoutButton[(int)eLayoutButton.CANCEL].Root);
				break;

			case eWindowType.PASSWORD_AFTER:
				m_ViewImage[(int)eViewImage.TITLE_PASS_FIN].enabled = true;
				m_AbLayout[(int)eAbLayout.EXPLAIN].enabled = true;
				m_AbLayout[(int)eAbLayout.DATA].enabled = true;
				m_ViewText[(int)eViewText.EXPLAIN].Text = ComMessage.GetText(59);
				m_ViewText[(int)eViewText.DATA_CODE].Text = ComMessage.GetText(46) + ComUser.CustomerCode;
				m_ViewText[(int)eViewText.DATA_PASS].Text = ComMessage.GetText(48) + ComUser.CustomerPass;
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_3_mid")).AddView(m_LayoutButton[(int)eLayoutButton.OK].Root);
				break;

			case eWindowType.LINKAGE_INPUT:
				m_ViewImage[(int)eViewImage.TITLE_DO_LINK].enabled = true;
				m_AbLayout[(int)eAbLayout.INPUT].enabled = true;
				m_ViewImage[(int)eViewImage.INPUT_TITLE_BOARD].enabled = false;
				m_AbLayout[(int)eAbLayout.EXPLAIN].enabled = true;
				m_ViewText[(int)eViewText.EXPLAIN].Text = ComMessage.GetText(50);
				m_ViewText[(int)eViewText.EXP_INPUT1].Text = ComMessage.GetText(60);
				m_ViewText[(int)eViewText.EXP_INPUT2].Text = ComMessage.GetText(61);
				m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text = "";
				m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text = "";
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_left")).AddView(m_LayoutButton[(int)eLayoutButton.DECIDE].Root);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_right")).AddView(m_LayoutButton[(int)eLayoutButton.CANCEL].Root);
				break;

			case eWindowType.LINKAGE_AFTER:
				m_ViewImage[(int)eViewImage.TITLE_CORRECT].enabled = true;
				m_AbLayout[(int)eAbLayout.EXPLAIN].enabled = true;
				m_AbLayout[(int)eAbLayout.DATA].enabled = true;
				m_ViewText[(int)eViewText.EXPLAIN].Text = ComMessage.GetText(53);
				// Shows the code and password typed in LINKAGE_INPUT, which SetFinish stored on
				// the parent.
				m_ViewText[(int)eViewText.DATA_CODE].Text = ComMessage.GetText(46) + m_Linkage.InputCustomerCode;
				m_ViewText[(int)eViewText.DATA_PASS].Text = ComMessage.GetText(48) + m_Linkage.InputPassWord2;
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_left")).AddView(m_LayoutButton[(int)eLayoutButton.OK].Root);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_2_right")).AddView(m_LayoutButton[(int)eLayoutButton.BACK].Root);
				break;

			case eWindowType.LINKAGE_COMP:
				m_ViewImage[(int)eViewImage.TITLE_FINISH].enabled = true;
				m_ViewText[(int)eViewText.MAIN_TEXT].Text = ComMessage.GetText(54);
				((AbsoluteLayout)m_LayoutBase.FindViewFromId("btn_3_mid")).AddView(m_LayoutButton[(int)eLayoutButton.OK].Root);
				break;
		}

		// Cleared input and an ON request make the next ContDispUpdate start the opening
		// animation.
		m_InputType = eLayoutButton.NONE;
		m_LayoutAnimeStepReq = eLayoutAnime.ON;
	}

	/// <summary>
	/// Runs once per ContMain frame, before the UI manager update. In the two input windows it
	/// checks the fields, grays or enables the confirm button, and strips line breaks; after a
	/// press it starts the close animation and its countdown.
	/// </summary>
	private void ContDispUpdate() {
		string strtmp;
		if (m_WindowType == eWindowType.PASSWORD_INPUT) {
			int cnt;
			bool inputfg = true;
			for (int i = 0; i < 2; i++) {
				if (i == 0) {
					cnt = (int)eViewEditText.INPUT_TOP;
				} else {
					cnt = (int)eViewEditText.INPUT_BOTTOM;
				}
				if (m_ViewEditText[cnt].Text.Length > 0) {
					strtmp = m_ViewEditText[cnt].Text;
					// Both fields are converted in place when non-empty; a true result from the
					// conversion marks the input invalid.
					if (Utility.ConvStringHankaku(ref strtmp)) {
						inputfg = false;
					}
					m_ViewEditText[cnt].Text = strtmp;
				}
			}

			// Password must be at least 8 characters, is cut to 20, and must match the confirm
			// field. E.g. "abcd1234" typed in both fields enables the button, while "abc1234" (7
			// characters) or two differing fields gray it.
			if (m_ViewEditText[(int) eViewEditText.INPUT_TOP].Text == null
				|| m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text.Length < PASSWORD_MIN) {
				inputfg = false;
			}
			
			if (m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text.Length > PASSWORD_MAX) {
				strtmp = m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text.Substring(0, PASSWORD_MAX);
				m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text = strtmp;
			}
			
			if (m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text != m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text) {
				inputfg = false;
			}

			// Only the button InitStart placed is updated, SET or RESET by PassWordFg; color 0 of
			// m_ButtonGrayOut marks enabled and color 2 marks grayed.
			if (inputfg) {
				if (!m_Linkage.PassWordFg) {
					m_LayoutButton[(int)eLayoutButton.SET].Root.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
					m_BaseUic[(int)eLayoutButton.SET].IsEnable = true;
					m_ViewButton[(int) eLayoutButton.SET].TouchAnimeForbid = false;
				} else {
					m_LayoutButton[(int)eLayoutButton.RESET].Root.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
					m_BaseUic[(int)eLayoutButton.RESET].IsEnable = true;
					m_ViewButton[(int) eLayoutButton.RESET].TouchAnimeForbid = false;
				}
			} else {
				if (!m_Linkage.PassWordFg) {
					m_LayoutButton[(int)eLayoutButton.SET].Root.SetChildColor(ComDefineData.m_ButtonGrayOut[2]);
					m_BaseUic[(int)eLayoutButton.SET].IsEnable = false;
					m_ViewButton[(int) eLayoutButton.SET].TouchAnimeForbid = true;
				} else {
					m_LayoutButton[(int)eLayoutButton.RESET].Root.SetChildColor(ComDefineData.m_ButtonGrayOut[2]);
					m_BaseUic[(int)eLayoutButton.RESET].IsEnable = false;
					m_ViewButton[(int) eLayoutButton.RESET].TouchAnimeForbid = true;
				}
			}
		} else if (m_WindowType == eWindowType.LINKAGE_INPUT) {
			bool inputfg = true;
			// Code needs exactly 10 characters and the password 8 to 20. Length is checked before
			// cutting, so a 12-character code passes and is then cut to its first 10.
			if (m_ViewEditText[(int) eViewEditText.INPUT_TOP].Text == null
				|| m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text.Length < CUSTOMER_CODE_MIN) {
				inputfg = false;
			}
			
			if (m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text.Length > CUSTOMER_CODE_MAX) {
				strtmp = m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text.Substring(0, CUSTOMER_CODE_MAX);
				m_ViewEditText[(int)eViewEditText.INPUT_TOP].Text = strtmp;
			}
			
			if (m_ViewEditText[(int) eViewEditText.INPUT_BOTTOM].Text == null
				|| m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text.Length < PASSWORD_MIN) {
				inputfg = false;
			}
			
			if (m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text.Length > PASSWORD_MAX) {
				strtmp = m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text.Substring(0, PASSWORD_MAX);
				m_ViewEditText[(int)eViewEditText.INPUT_BOTTOM].Text = strtmp;
			}
			
			if (inputfg) {
				m_LayoutButton[(int)eLayoutButton.DECIDE].Root.SetChildColor(ComDefineData.m_ButtonGrayOut[0]);
				m_BaseUic[(int)eLayoutButton.DECIDE].IsEnable = true;
				m_ViewButton[(int) eLayoutButton.DECIDE].TouchAnimeForbid = false;
			} else {
				m_LayoutButton[(int)eLayoutButton.DECIDE].Root.SetChildColor(ComDefineData.m_ButtonGrayOut[2]);
				m_BaseUic[(int)eLayoutButton.DECIDE].IsEnable = false;
				m_ViewButton[(int) eLayoutButton.DECIDE].TouchAnimeForbid = true;
			}
		}

		// Line breaks are removed after this frame's checks, so the cleaned text is checked on the
		// next call.
		if (m_WindowType == eWindowType.PASSWORD_INPUT || m_WindowType == eWindowType.LINKAGE_INPUT) {
			for (int i = 0; i < m_ViewEditText.Length; i++) {
				strtmp = m_ViewEditText[i].Text;
				strtmp = strtmp.Replace("\r", "");
				strtmp = strtmp.Replace("\n", "");
				m_ViewEditText[i].Text = strtmp;
			}
		}

		// Any recorded press requests the close animation.
		if (m_InputType != eLayoutButton.NONE) {
			m_LayoutAnimeStepReq = eLayoutAnime.OFF;
		}

		// On a step change MAIN's animations are reset and restarted from OFF's or ON's animations
		// over 0.1 s. For a close the countdown is GetFrameSec() × 0.1 + 2 cast to int; e.g. with
		// 30 it is 3 + 2 = 5, the decrement below makes it 4, and ContMain returns on the fourth
		// call after this one.
		if (m_LayoutAnimeStep != m_LayoutAnimeStepReq) {
			m_LayoutAnimeStep = m_LayoutAnimeStepReq;
			m_LayoutAnime[(int)eLayoutAnime.MAIN].InitAllAnimation();
			m_LayoutAnime[(int)eLayoutAnime.MAIN].StartAllAnimation(DISP_ANIME_SEC);
			m_LayoutAnime[(int)eLayoutAnime.MAIN].SetAllAnimationFromLayout(m_LayoutAnime[(int)m_LayoutAnimeStep]);
			if (m_LayoutAnimeStep == eLayoutAnime.OFF) {
				m_CntCloseRest = (int)(AppEnv.GetFrameSec() * DISP_ANIME_SEC) + 2;
			}
		}

		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAllAnimation(AppEnv.GetFrameSec());

		m_CntCloseRest--;
	}

	/// <summary>
	/// Per-frame entry point; returns the button that closed the window, or NONE while loading,
	/// while open and while closing.
	/// </summary>
	public eLayoutButton ContMain(eWindowType type) {
		bool updatefg = true;
		eLayoutButton rtflag = eLayoutButton.NONE;

		if (m_CntMain <= 0) {
			// Until the bundle check returns false, every call returns NONE and builds nothing.
			if (AssetBundleData.ContLoadTexture("datalink_pack")) {
				return rtflag;
			}
			
			m_WindowType = type;
			InitStart();

			m_LayoutAnime[(int)eLayoutAnime.MAIN].Root.enabled = true;
			m_CntMain = 0;
		}

		Utility.AddCount(ref m_CntMain, 1);
		
		ContDispUpdate();

		if (updatefg) {
			// The UI manager runs after ContDispUpdate, so a release recorded here is acted on by
			// the next frame's ContDispUpdate.
			m_UicManager.Update(true, true);
		}

		// Returns only when a press exists and the close countdown has just reached zero; the
		// value is saved before SetFinish clears m_InputType, and MAIN is not drawn on that frame.
		if (m_InputType != eLayoutButton.NONE && m_CntCloseRest == 0) {
			rtflag = m_InputType;
			SetFinish();
			return rtflag;
		}

		m_LayoutAnime[(int)eLayoutAnime.MAIN].UpdateAll();
		m_LayoutAnime[(int)eLayoutAnime.MAIN].Draw();

		return rtflag;
	}
	
	/// <summary>
	/// Draws the base layout's GUI text in black unless a ComAlart window is shown; m_LayoutBase is
	/// null before the first build and after SetFinish, hence the check.
	/// </summary>
	public void ContGuiMain() {
		if (!ComAlart.ChkWindowDisp()) {
			GUI.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
			if (m_LayoutBase != null) {
				m_LayoutBase.GUITextDraw();
			}
		}
	}
	#endregion
}
