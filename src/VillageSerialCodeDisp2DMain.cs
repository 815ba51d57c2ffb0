/*
 * Draws the serial-code input screen. InitStart builds the code-input layout with a 15-character
 * edit field and a send button, nests the common back-button layout inside it, and registers both
 * buttons with a UICManager. Each frame, ContMain strips surrogates from the text, enables send
 * only for exactly 15 characters, updates input and draws. Button presses and the Android back key
 * only set m_InputType, which the owner reads through IsSend and IsBack and clears with
 * ClearInputType. Before InitStart and after SetFinish, the other public methods do nothing or
 * return an empty code.
 */
using UnityEngine;

public class VillageSerialCodeDisp2DMain
{
	private enum eButton
	{
		SEND,
		BACK,
		NUM
	}

	private enum eInputType
	{
		NONE,
		SEND,
		BACK,
		NUM
	}

	private const string PATH_LAYOUT = "Layout/layout/";

	private const string PATH_TEX = "Layout/tex/";

	/// <summary>
	/// Used both as the edit field's maximum length and as the exact length required to enable the
	/// send button.
	/// </summary>
	private const int EDIT_TEXT_SIZE = 15;

	private Layout m_LayoutBase;

	private Layout m_LayoutBack;

	private UICManager m_UicManager;

	/// <summary>
	/// Index 0 is the send button and index 1 the back button, matching eButton.
	/// </summary>
	private BaseUIC[] m_BaseUic;

	private ImageButton[] m_ImageButton;

	private EditTextView m_EditTextView;

	private Render2DManager.eLayer m_Layer;

	private bool m_Initialized;

	private eInputType m_InputType;

	private string m_Code = string.Empty;

	public bool IsSend => m_InputType == eInputType.SEND;

	public bool IsBack => m_InputType == eInputType.BACK;

	public void ContChangeScene()
	{
		SetFinish();
	}

	public void InitStart()
	{
		m_LayoutBase = new Layout();
		m_LayoutBack = new Layout();
		m_UicManager = new UICManager();
		// Placeholder entries; InitFlashData replaces them with the views and UICs found in the
		// layouts.
		m_BaseUic = new BaseUIC[2];
		m_ImageButton = new ImageButton[2];
		m_EditTextView = new EditTextView();
		for (int i = 0; i < 2; i++)
		{
			m_BaseUic[i] = new BaseUIC();
			m_ImageButton[i] = new ImageButton();
		}
		m_Layer = Render2DManager.eLayer.BOTTOM;
		InitFlashData();
		m_Initialized = true;
		m_InputType = eInputType.NONE;
		m_Code = string.Empty;
	}

	private void InitFlashData()
	{
		m_LayoutBase.FontPrefab = SystemManager.Instance.FontPrefab;
		// The main font is drawn one layer above the shadow font, which uses m_Layer.
		m_LayoutBase.FontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer + 1));
		m_LayoutBase.ShadowFontPrefab = SystemManager.Instance.ShadowFontPrefab;
		m_LayoutBase.ShadowFontPrefab.SetInitLayer(Render2DManager.Instance.Get2DLayerDepth(m_Layer));
		m_LayoutBase.ReadXmlWithCache("Layout/layout/code_input/code_input_layout");
		TexUVList texUVList = new TexUVList();
		UvListFile uvListFile = DataReferenceResource.GetUvListFile("code_input_pack_uvlist", true);
		TextureChain textureChain = DataReferenceResource.GetTexture("code_input_pack", true);
		texUVList.InitTex(uvListFile, textureChain);
		m_LayoutBase.SettingTexture(texUVList);
		m_LayoutBase.SetDrawLayer(m_Layer);
		m_EditTextView = (m_LayoutBase.FindViewFromId("name_input_1") as EditTextView);
		m_EditTextView.Text = string.Empty;
		m_EditTextView.TextLength = 15;
		m_EditTextView.DrawMode = ViewBase.EDrawMode.gui;
		m_EditTextView.enabled = true;
		m_ImageButton[0] = (m_LayoutBase.FindViewFromId("btn_code_decide", "btn") as ImageButton);
		m_BaseUic[0] = new BaseUIC(m_LayoutBase, "btn_code_decide", "btn");
		m_BaseUic[0].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, OnButtonSend);
		m_UicManager.AddUIC(m_BaseUic[0]);
		m_LayoutBack.ReadXmlWithCache("Layout/layout/common_hd/common_hd_bt_back_layout");
		texUVList = new TexUVList();
		textureChain = TextureChain.CreateTextureChain(ResourceManager.Instance.Load("Layout/tex/common_hd_pack"));
		texUVList.InitTex("Layout/tex/common_hd_pack_uvlist", textureChain);
		m_LayoutBack.SettingTexture(texUVList);
		m_LayoutBack.SetDrawLayer(m_Layer);
		m_ImageButton[1] = (m_LayoutBack.FindViewFromId("btn_common_hd_bt_back", "btn") as ImageButton);
		m_BaseUic[1] = new BaseUIC(m_LayoutBack, "btn_common_hd_bt_back", "btn");
		m_BaseUic[1].SetEventCallObject(BaseUIC.eEventType.ReleaseIn, OnButtonBack);
		m_UicManager.AddUIC(m_BaseUic[1]);
		// The back layout's root becomes a child of a view in the base layout, so only the base is
		// registered as a root layout and it carries the back button with it.
		AbsoluteLayout absoluteLayout = m_LayoutBase.FindViewFromId("btn_comonn_hd_bt_back") as AbsoluteLayout;
		absoluteLayout.AddView(m_LayoutBack.Root);
		m_UicManager.SetDelayCallbackFrm(6);
		m_UicManager.AddRootLayout(m_LayoutBase);
		// Input starts off; the owner turns it on through SetTouchEnable once its fade-in is done.
		m_UicManager.InputEnable = false;
		m_LayoutBase.SetDisp(mode: true);
		m_LayoutBack.SetDisp(mode: true);
	}

	public void SetFinish()
	{
		if (m_Initialized)
		{
			m_LayoutBack.Destroy();
			m_LayoutBase.Destroy();
			m_UicManager.Clear();
			m_LayoutBack = null;
			m_LayoutBase = null;
			m_UicManager = null;
			m_BaseUic = null;
			m_ImageButton = null;
			m_EditTextView = null;
			m_Initialized = false;
			m_InputType = eInputType.NONE;
			m_Code = null;
			UnityTool.GC_Collect(GetType().FullName);
		}
	}

	public void ContMain()
	{
		if (m_Initialized)
		{
			if (m_EditTextView.Text.Length > 0)
			{
				m_EditTextView.Text = ComNgWord.ChkSurrogate(m_EditTextView.Text, string.Empty);
			}
			bool flag = true;
			// For example, a 14-character code sets flag false. The send button is then tinted
			// with the gray-out color, its touch animation is forbidden and its UIC is disabled.
			if (GetCode().Length != 15)
			{
				flag = false;
			}
			m_ImageButton[0].Col = (flag ? Color.white : ComDefineData.m_ButtonGrayOut[1]);
			m_ImageButton[0].TouchAnimeForbid = !flag;
			m_BaseUic[0].IsEnable = flag;
			m_UicManager.Update();
			ContAndroidBack();
			m_LayoutBase.UpdateAll();
			m_LayoutBase.Draw();
		}
	}

	private void ContAndroidBack()
	{
		// The back key acts only when no input is pending, so it cannot overwrite a send that has
		// not yet been handled.
		if (TouchInput.GetAndroidBack() && m_InputType == eInputType.NONE)
		{
			OnButtonBack();
		}
	}

	private void OnButtonSend()
	{
		m_InputType = eInputType.SEND;
	}

	private void OnButtonBack()
	{
		m_InputType = eInputType.BACK;
	}

	public void ClearInputType()
	{
		m_InputType = eInputType.NONE;
	}

	public void SetTouchEnable(bool enable)
	{
		if (m_Initialized)
		{
			m_UicManager.InputEnable = enable;
		}
	}

	public string GetCode()
	{
		if (m_Initialized)
		{
			string text = m_EditTextView.Text;
			return text;
		}
		return string.Empty;
	}

	public void SetCodeDisp(bool disp)
	{
		if (m_Initialized)
		{
			m_EditTextView.enabled = disp;
		}
	}

	public void ResetCode()
	{
		if (m_Initialized)
		{
			m_EditTextView.Text = string.Empty;
		}
	}

	public void ContGuiMain()
	{
		// The edit field is drawn only while input is enabled, which hides it during fades,
		// sending and result windows.
		if (m_Initialized && m_UicManager != null && m_UicManager.InputEnable)
		{
			GUI.color = Color.black;
			m_EditTextView.GUIDraw();
		}
	}
}
