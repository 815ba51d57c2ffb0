/*
 * Builds and owns a stack of 2D cameras, one per eLayer slot, each drawing a single Unity layer at
 * its own depth above a black clearing camera. It routes sprites, lines, animations and
 * screenshots to the camera for a given layer. It also fits a base-resolution layout to the real
 * screen: SetWindowSize recomputes resolution ratios, then letterbox margins and window mode, then
 * rebuilds the bar sprites that Update queues each frame. Letterbox textures are registered per
 * pattern through SetLetterBoxUse into static arrays.
 */
using UnityEngine;

public class Render2DManager : MonoBehaviour
{
	/// <summary>
	/// Callback run from Update right after the letterbox bars are queued, so anything it adds
	/// comes after them.
	/// </summary>
	public delegate void PostLetterBoxDrawFunc();

	/// <summary>
	/// Values index m_LayerList directly; NUM equals the 15 cameras Awake creates, so each value
	/// from UNDER to DEBUG_FONT has a camera.
	/// </summary>
	public enum eLayer : int
	{
		UNDER = 0,
		UNDER_B,
		BOTTOM,
		BOTTOM_B,
		BOT_CEN,
		BOT_CEN_B,
		CENTER,
		CENTER_B,
		CEN_TOP,
		CEN_TOP_B,
		TOP,
		TOP_B,
		OVER,
		OVER_B,
		DEBUG_FONT,
		NUM,
	};

	/// <summary>
	/// FULL has no bars, LB_UD has top and bottom bars, LB_LR has left and right bars, and FRAME
	/// has all four; SetLetterBoxParam picks the mode from the margins.
	/// </summary>
	public enum eWndMode : int
	{
		FULL = 0,
		LB_UD,
		LB_LR,
		FRAME,
		NUM,
	};

	/// <summary>
	/// Unity layer numbers, used as bit positions in camera culling masks; some are also used as
	/// plain indices into m_LayerList, where only their numeric value counts.
	/// </summary>
	public const int LAYER_PRERENDER_2D = 10;
	public const int LAYER_PRERENDER_3D = 11;
	public const int LAYER_3D_HIT = 12;
	public const int LAYER_3D_BG = 13;
	public const int LAYER_3D_MAIN = 16;
	public const int LAYER_3D_EFFECT = 17;
	public const int LAYER_2D_UNDER = 14;
	public const int LAYER_2D_UNDER_B = 15;
	public const int LAYER_2D_LOW1 = 18;
	public const int LAYER_2D_LOW1_B = 19;
	public const int LAYER_2D_LOW2 = 20;
	public const int LAYER_2D_LOW2_B = 21;
	public const int LAYER_3D_HIGH = 22;
	public const int LAYER_2D_HIGH1 = 23;
	public const int LAYER_2D_HIGH1_B = 24;
	public const int LAYER_2D_HIGH2 = 25;
	public const int LAYER_2D_HIGH2_B = 26;
	public const int LAYER_2D_TOPMOST = 27;
	public const int LAYER_2D_TOPMOST_B = 28;
	public const int LAYER_2D_OVER = 29;
	public const int LAYER_2D_OVER_B = 30;
	public const int LAYER_DEBUG_FONT = 31;

	/// <summary>
	/// Number of letterbox patterns, so valid SetLetterBoxUse types are 0 to 2.
	/// </summary>
	public const int LETTER_BOX_MAX = 3;

	/// <summary>
	/// Camera depth for each m_LayerList slot, in eLayer order; Unity draws lower depths first, so
	/// UNDER (-1) draws first and DEBUG_FONT (22) last.
	/// </summary>
	public static float[] m_CameraDepth = new float[]{-1.0f, -0.5f, 10, 11, 12, 13, 14, 15, 16, 17, 18,  19, 20, 21, 22  };

	/// <summary>
	/// Layer cameras filled in Awake; the routing methods below index it directly with an eLayer
	/// value or an int constant.
	/// </summary>
	private Render2D[] m_LayerList;

	private static Render2DManager m_Instance = null;
	public static Render2DManager Instance
	{
		get { return m_Instance; }
	}

	public Render2D m_Prefab;
	public Render2D m_Prefab2;

	private Vector2 m_ResoPosOffset;		/// <summary>解像度を考慮した座標微調整</summary>
	public Vector2 ResoPosOffset { get { return m_ResoPosOffset; } } 
	private float m_ScreenWidthRatio;		/// <summary>画面の幅と解像度の横幅比</summary>
	private float m_ScreenHeightRatio;		/// <summary>画面の高さと解像度の高さ比</summary>
	private float m_ScreenAspectRatio;		/// <summary>画面のアスペクト比</summary>
	private float m_ScreenScaleRatio;		/// <summary>画面の倍率比(小さい方の値)</summary>
	public float ScreenScaleRatio { get { return m_ScreenScaleRatio; } } 	
	private float m_BaseAspectPerRealAspect;/// <summary>ベースアスペクト比/実機のアスペクト比</summary>
	private float m_RealAspectPerBaseAspect;/// <summary>実機のアスペクト比/ベースアスペクト比 </summary>
	private int m_ScreenWidth;				/// <summary>画面の幅 </summary>
	private int m_ScreenHeight;				/// <summary>画面の高さ </summary>

	/// <summary>
	/// Size in screen pixels of the area the scaled base layout fills; equals the whole screen in
	/// FULL mode.
	/// </summary>
	private Vector2 m_LBScreen;
	public  float	LBScreenWidth  { get { return m_LBScreen.x;	} }
	public  float	LBScreenHeight { get { return m_LBScreen.y;	} }
	private Color m_LBColor;
	/// <summary>
	/// Placement matrices for the four bars, translated in SetLetterBoxSprite and passed by ref to
	/// the sprites each Update.
	/// </summary>
	private Matrix23 m_LBMatrixTop = new Matrix23(0.0f);
	private Matrix23 m_LBMatrixBottom = new Matrix23(0.0f);
	private Matrix23 m_LBMatrixLeft = new Matrix23(0.0f);
	private Matrix23 m_LBMatrixRight = new Matrix23(0.0f);
	private XeSprite m_LBSpriteTop;
	private XeSprite m_LBSpriteBottom;
	private XeSprite m_LBSpriteLeft;
	private XeSprite m_LBSpriteRight;
	private float m_LBMarginUD;
	private float m_LBMarginLR;
	private float m_LBAspect = 1.1f;
	private float m_LBScale = 1.0f;
	private bool m_LetterBoxUse = false;

	private eWndMode m_WndMode;

	/// <summary>
	/// Index into the static letterbox texture arrays; stays -1 until SetLetterBoxUse gets a
	/// non-negative type.
	/// </summary>
	private int m_LBPattern = -1;                   // 現在のパターンナンバー
	private static PostLetterBoxDrawFunc m_PostLetterBoxDrawFunc = null;
	/// <summary>
	/// Static, so registered textures are shared by all instances and outlive them; one slot per
	/// pattern.
	/// </summary>
	private static TextureChain[] m_LBTextureTop = new TextureChain[LETTER_BOX_MAX];
	private static TextureChain[] m_LBTextureBottom = new TextureChain[LETTER_BOX_MAX];
	private static TextureChain[] m_LBTextureLeft = new TextureChain[LETTER_BOX_MAX];
	private static TextureChain[] m_LBTextureRight = new TextureChain[LETTER_BOX_MAX];

	public	float		LBAspect			{	get { return m_LBAspect;	}}
	public	float		LBScale				{	get { return m_LBScale;		}}
	public	float		LBMarginUD			{	get { return m_LBMarginUD;	}}
	public	float		LBMarginLR			{	get { return m_LBMarginLR;	}}
	public	bool		UseLetterBoxFg		{	get { return m_LetterBoxUse;}
												set { m_LetterBoxUse = value; }}
	public	eWndMode	WndMode				{	get { return m_WndMode;		}
												set { m_WndMode = value; }}

	public int LBPattern {
		get { return m_LBPattern; }
	}
	
	/// <summary>
	/// Whole-viewport rect that SetRect gives to the cameras from slot 10 up.
	/// </summary>
	static Rect s_RectMax = new Rect(0, 0, 1, 1);
	public static Rect s_Rect2D = new Rect(0, 0, 1, 1);


	public static void Create(GameObject prefab)
	{
		// Instantiates the prefab only if no object named exactly Render2DManager is found.
		GameObject go = GameObject.Find("Render2DManager");
		if (null == go)
		{
			GameObject.Instantiate(prefab);
		}
	}

	/// <summary>
	/// Sets the singleton at construction, before Awake, so Instance refers to the most recently
	/// constructed manager.
	/// </summary>
	public Render2DManager()
	{
		m_Instance = this;
	}

	/// <summary>
	/// Creates the layer cameras from m_Prefab with depths from m_CameraDepth and no clearing, adds
	/// a black clearing camera beneath them, and gives each camera one Unity layer in its culling
	/// mask. Slots 10 to 14 are indexed with LAYER_PRERENDER_2D, LAYER_PRERENDER_3D, LAYER_3D_HIT,
	/// LAYER_3D_BG and LAYER_2D_UNDER, whose values 10 to 14 match TOP through DEBUG_FONT.
	/// </summary>
	private void Awake()
	{
		DontDestroyOnLoad(this);
		// カメラ作成
		m_LayerList = new Render2D[(int)LAYER_2D_UNDER_B];
		// Array length is LAYER_2D_UNDER_B, 15, one camera per eLayer value before NUM.
		for (int i = 0; i < LAYER_2D_UNDER_B; ++i)
		{
			m_LayerList[i] = (Render2D)Instantiate(m_Prefab);
			m_LayerList[i].name = "Render2d_" + i;
			m_LayerList[i].EnabledGuiLayer = true;
			m_LayerList[i].GetComponent<Camera>().depth = m_CameraDepth[i];
			// Without clearing, each camera composites over everything drawn at lower depths.
			m_LayerList[i].GetComponent<Camera>().clearFlags = CameraClearFlags.Nothing;
		}

		// 安全のため、一番下にカラーバッファをクリアするだけのカメラを作成しておく
		GameObject bg_clear = new GameObject("Render2d_Start");
		if( bg_clear != null )
		{
			GameObject.DontDestroyOnLoad(bg_clear);
			Camera cameraComponent = bg_clear.AddComponent<Camera>();
			if (cameraComponent != null)
			{
				// One below slot 0 gives depth -2, so this camera runs before every layer camera;
				// its empty culling mask means it only clears to black.
				cameraComponent.depth = m_LayerList[0].GetComponent<Camera>().depth - 1;
				cameraComponent.clearFlags = CameraClearFlags.SolidColor;
				cameraComponent.backgroundColor = new Color(0, 0, 0, 1.0f);
				cameraComponent.cullingMask = 0x00000000;
			}
		}

		// 2DUNDER(CULL)
		m_LayerList[0].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_UNDER;

		// 2DUNDER(NOCULL)
		m_LayerList[1].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_UNDER_B;

		// BOTTOM
		m_LayerList[2].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_LOW1;

		// BOTTOM_B
		m_LayerList[3].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_LOW1_B;

		// BOT_CEN
		m_LayerList[4].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_LOW2;

		// BOT_CEN_B
		m_LayerList[5].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_LOW2_B;

		// CENTER
		m_LayerList[6].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_HIGH1;

		// CENTER_B
		m_LayerList[7].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_HIGH1_B;

		//	CEN_TOP
		m_LayerList[8].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_HIGH2;

		//	CEN_TOP_B
		m_LayerList[9].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_HIGH2_B;

		//	TOP
		m_LayerList[(int)LAYER_PRERENDER_2D].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_TOPMOST;

		//	TOP_B
		m_LayerList[(int)LAYER_PRERENDER_3D].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_TOPMOST_B;

		//	OVER
		m_LayerList[(int)LAYER_3D_HIT].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_OVER;

		//	OVER_B
		m_LayerList[(int)LAYER_3D_BG].GetComponent<Camera>().cullingMask = 1 << LAYER_2D_OVER_B;

		//	DEBUG_FONT
		m_LayerList[(int)LAYER_2D_UNDER].GetComponent<Camera>().cullingMask = 1 << LAYER_DEBUG_FONT;

		// The letterbox is still off here, so this yields zero margins and FULL mode.
		SetLetterBoxParam();

		m_LBColor = new UnityEngine.Color(0, 0, 0, 1);
		// In FULL mode neither branch of SetLetterBoxSprite indexes the texture arrays, so the
		// still-negative m_LBPattern is not used.
		SetLetterBoxSprite();
	}

	// 初期化
	public void Start()
	{
		// Rebuilds the bar sprites from whatever mode, margins and pattern are current.
		SetLetterBoxSprite();
	}

	// 更新
	public void Update()
	{
		// Relies on the bar sprites built by the last SetLetterBoxSprite for this mode. Each bar
		// is updated with its matrix and then queued through AddSpriteLetterBox. In FRAME mode
		// both blocks run, so the post callback is called twice per frame.
		if ((WndMode == eWndMode.LB_UD) || (WndMode == eWndMode.FRAME))
		{
			m_LBSpriteTop.Update(ref m_LBMatrixTop);
			AddSpriteLetterBox(Render2D.SpriteGroupType.Default, m_LBSpriteTop);
			m_LBSpriteBottom.Update(ref m_LBMatrixBottom);
			AddSpriteLetterBox(Render2D.SpriteGroupType.Default, m_LBSpriteBottom);

			// レターボックスの直後に描画したいものがあるとき用
			if (m_PostLetterBoxDrawFunc != null)
			{
				m_PostLetterBoxDrawFunc();
			}
		}

		if ((WndMode == eWndMode.LB_LR) || (WndMode == eWndMode.FRAME))
		{
			m_LBSpriteLeft.Update(ref m_LBMatrixLeft);
			AddSpriteLetterBox(Render2D.SpriteGroupType.Default, m_LBSpriteLeft);
			m_LBSpriteRight.Update(ref m_LBMatrixRight);
			AddSpriteLetterBox(Render2D.SpriteGroupType.Default, m_LBSpriteRight);

			if (m_PostLetterBoxDrawFunc != null)
			{
				m_PostLetterBoxDrawFunc();
			}
		}
	}

	// メッセージからレターボックススプライトを再設定する
	public void SetWindowSize()
	{
		// 解像度データの設定
		SetResolutionData();
		// Order matters: the mode and margins set here decide which bars SetLetterBoxSprite builds
		// and how large they are, and the m_LBScale set here is what each layer receives below.
		SetLetterBoxParam();
		// レターボックススプライトの再作成
		SetLetterBoxSprite();

		// Render2Dに左右上下レターボックス有りかどうかを送る
		for (int i = 0; i < LAYER_2D_UNDER_B; i++)
		{
			// Every layer camera gets the new scale.
			m_LayerList[i].UpdateWindowSize(m_LBScale);
		}
	}
	/*!
	 * 解像度データ取得
	 */
	void SetResolutionData()
	{
		float aspect_per = 0.0f;

		m_ScreenWidth = Screen.width;
		m_ScreenHeight = Screen.height;
		// Each ratio compares the real screen size with the base resolution. The smaller one
		// becomes the scale ratio; equal ratios give that shared ratio.
		m_ScreenWidthRatio = m_ScreenWidth / AppEnv.BaseWidth;
		m_ScreenHeightRatio = m_ScreenHeight / AppEnv.BaseHeight;
		m_ScreenAspectRatio = (float)m_ScreenWidth / (float)m_ScreenHeight;

		// 画面が倍率基準
		if (m_ScreenWidthRatio < m_ScreenHeightRatio)
		{
			m_ScreenScaleRatio = m_ScreenWidthRatio;
		}
		else if (m_ScreenWidthRatio > m_ScreenHeightRatio)
		{
			m_ScreenScaleRatio = m_ScreenHeightRatio;
		}
		else
		{
			m_ScreenScaleRatio = m_ScreenWidthRatio;
		}
		// 基準比、比率
		m_BaseAspectPerRealAspect = AppEnv.BaseAspect / m_ScreenAspectRatio;
		m_RealAspectPerBaseAspect = m_ScreenAspectRatio / AppEnv.BaseAspect;

		// 解像度の位置オフセットを計算
		m_ResoPosOffset.x = 0.0f;
		m_ResoPosOffset.y = 0.0f;
		// Narrower than the base aspect means the vertical edges get the offset: a real/base ratio
		// of 0.75 on a 1000 px-high screen gives round(1000 × 0.25 × 0.5) = 125 px. This offset
		// does not depend on m_LetterBoxUse.
		if (m_ScreenAspectRatio < AppEnv.BaseAspect)
		{
			aspect_per = 1.0f - m_RealAspectPerBaseAspect;	// アスペクト比の実機比
			m_ResoPosOffset.y = Mathf.Round(m_ScreenHeight * aspect_per * 0.5f);	// 比から引いた後に縁だけを出すので1/2をかける
		}
		else
		{
			// Otherwise the horizontal edges get it, and equal aspects give 0: base/real 0.8 on a
			// 2000 px-wide screen gives round(2000 × 0.2 × 0.5) = 200 px.
			aspect_per = 1.0f - m_BaseAspectPerRealAspect;	// アスペクト比の実機比
			m_ResoPosOffset.x = Mathf.Round(m_ScreenWidth * aspect_per * 0.5f);	// 比から引いた後に縁だけを出すので1/2をかける
		}
	}

	/// <summary>
	/// A negative type only clears the use flag and returns without SetWindowSize, so margins and
	/// mode stay as they were until the next SetWindowSize. Otherwise type must be below
	/// LETTER_BOX_MAX. Each non-null path is loaded through ResourceManager into that pattern's
	/// slot, and a null path empties the slot.
	/// </summary>
	public void SetLetterBoxUse(int type, Color col, string top, string bottom, string left, string right)
	{
		if (type < 0)
		{
			m_LetterBoxUse = false;
			return;
		}

		m_LetterBoxUse	= true;
		m_LBColor		= col;
		m_LBPattern		= type;
		
		if (top != null)	{		m_LBTextureTop[type] = TextureChain.CreateTextureChain(ResourceManager.Instance.Load(top));
		}else{					m_LBTextureTop[type] = null;
		}
		if (bottom != null)	{		m_LBTextureBottom[type] = TextureChain.CreateTextureChain(ResourceManager.Instance.Load(bottom));
		}else{					m_LBTextureBottom[type] = null;
		}
		// The left path fills the right-side slot and the right path fills the left-side slot.
		if (left != null)	{		m_LBTextureRight[type] = TextureChain.CreateTextureChain(ResourceManager.Instance.Load(left));
		}else{					m_LBTextureRight[type] = null;
		}
		if (right != null)	{		m_LBTextureLeft[type] = TextureChain.CreateTextureChain(ResourceManager.Instance.Load(right));
		}else{					m_LBTextureLeft[type] = null;
		}

		// テクスチャが設定されたらレターボックスのモードも切り替える
		SetWindowSize();
	}

	/// <summary>
	/// Computes the scale, the content size and the margins in screen pixels, then the mode. With a
	/// base of 800×450 on a 1600×1600 screen, the screen is narrower than the base aspect, so the
	/// scale is 2, the content is 1600×900, each top and bottom margin is (1600 − 900) / 2 = 350,
	/// and the mode is LB_UD. Equal aspects keep the zero defaults and end in FULL.
	/// </summary>
	void SetLetterBoxParam()
	{
		m_LBScale = Screen.width / AppEnv.BaseWidth;
		m_LBScreen.x = Screen.width;
		m_LBScreen.y = Screen.height;
		m_LBMarginUD = 0;
		m_LBMarginLR = 0;

		if (m_LetterBoxUse)
		{
			float currentAspect = (float)Screen.width / (float)Screen.height;

			if (currentAspect < AppEnv.BaseAspect)
			{
				m_LBScale = Screen.width / AppEnv.BaseWidth;
				m_LBScreen.x = AppEnv.BaseWidth * m_LBScale;
				m_LBScreen.y = AppEnv.BaseHeight * m_LBScale;
				m_LBMarginUD = (Screen.height - m_LBScreen.y) / 2;
				m_LBMarginLR = 0;
			}
			else if (currentAspect > AppEnv.BaseAspect)
			{

				m_LBScale = Screen.height / AppEnv.BaseHeight;
				m_LBScreen.x = AppEnv.BaseWidth * m_LBScale;
				m_LBScreen.y = AppEnv.BaseHeight * m_LBScale;
				m_LBMarginUD = 0;
				m_LBMarginLR = (Screen.width - m_LBScreen.x) / 2;

			}

		}
		else
		{
			m_LBMarginUD = 0;
			m_LBMarginLR = 0;
		}

		// Margins under one pixel count as none.
		if (m_LBMarginUD < 1)
		{
			m_LBMarginUD = 0;
		}

		if (m_LBMarginLR < 1)
		{
			m_LBMarginLR = 0;
		}

		// With no margins the content fills the screen again.
		if (m_LBMarginUD == 0 && m_LBMarginLR == 0)
		{
			m_LBScale = Screen.width / AppEnv.BaseWidth;
			m_LBScreen.x = Screen.width;
			m_LBScreen.y = Screen.height;
			m_WndMode = eWndMode.FULL;
		}
		else if (m_LBMarginUD != 0 && m_LBMarginLR != 0)
		{
			m_WndMode = eWndMode.FRAME;
		}
		else if (m_LBMarginUD != 0 && m_LBMarginLR == 0)
		{
			m_WndMode = eWndMode.LB_UD;
		}
		else
		{
			m_WndMode = eWndMode.LB_LR;
		}
	}

	/// <summary>
	/// Discards the old bars and builds fresh ones for the current mode, converting pixel margins
	/// into base units for sprite size and position.
	/// </summary>
	void SetLetterBoxSprite()
	{
		m_LBSpriteTop = null;
		m_LBSpriteBottom = null;
		m_LBSpriteLeft = null;
		m_LBSpriteRight = null;

		if ((WndMode == eWndMode.LB_UD) || (WndMode == eWndMode.FRAME))
		{
			// Pixel margin in base units: 350 px on a 1600 px-high screen with base height 450
			// gives about 98.4.
			float lbMarginUD = m_LBMarginUD / Screen.height * AppEnv.BaseHeight;

			if (m_LBSpriteTop == null)
			{
				m_LBSpriteTop = new XeSprite();
			}

			if (m_LBTextureTop[m_LBPattern] != null)
			{
				m_LBSpriteTop.SetTexture(m_LBTextureTop[m_LBPattern]);
				
				// Crops the texture so that, stretched to screen width, it fills only the margin
				// height. An 800×200 texture on a 1600-wide screen shows 400 px tall; a 350 px
				// margin covers 0.875 of it, or 175 texels. The top bar takes the last 175 texels
				// starting at 25, and the bottom bar below takes the first 175.
				float scale		= (float)Screen.width / (float)m_LBTextureTop[m_LBPattern].width;
				float height	= m_LBTextureTop[m_LBPattern].height * scale;

				float lbrate	= m_LBMarginUD / height;
				float after		= m_LBTextureTop[m_LBPattern].height * lbrate;

				float pos		= m_LBTextureTop[m_LBPattern].height - after;	
				m_LBSpriteTop.SetUVPos(0f, pos);
				m_LBSpriteTop.SetUVSize(m_LBTextureTop[m_LBPattern].width, after);
				m_LBSpriteTop.SetMainTextureWrapMode(TextureWrapMode.Clamp);
			}

			m_LBMatrixTop.Translate(0.0f, 0.0f);
			m_LBSpriteTop.SetBaseColor(ref m_LBColor);
			m_LBSpriteTop.SetSize(AppEnv.BaseWidth, lbMarginUD);
			m_LBSpriteTop.SetMatrix(ref m_LBMatrixTop);

			if (m_LBSpriteBottom == null)
			{
				m_LBSpriteBottom = new XeSprite();
			}

			if (m_LBTextureBottom[m_LBPattern] != null)
			{
				m_LBSpriteBottom.SetTexture(m_LBTextureBottom[m_LBPattern]);

				float scale		= (float)Screen.width / (float)m_LBTextureBottom[m_LBPattern].width;
				float height	= m_LBTextureBottom[m_LBPattern].height * scale;

				float lbrate	= m_LBMarginUD / height;
				float after		= m_LBTextureBottom[m_LBPattern].height * lbrate;

				m_LBSpriteBottom.SetUVPos(0, 0);
				m_LBSpriteBottom.SetUVSize(m_LBTextureBottom[m_LBPattern].width, after);
				m_LBSpriteBottom.SetMainTextureWrapMode(TextureWrapMode.Clamp);
			}

			// Places the bottom bar so that it ends at the base height.
			m_LBMatrixBottom.Translate(0.0f, AppEnv.BaseHeight - lbMarginUD);
			m_LBSpriteBottom.SetBaseColor(ref m_LBColor);
			m_LBSpriteBottom.SetSize(AppEnv.BaseWidth, lbMarginUD);
			m_LBSpriteBottom.SetMatrix(ref m_LBMatrixBottom);
		}

		if ((WndMode == eWndMode.LB_LR) || (WndMode == eWndMode.FRAME))
		{
			float lbMarginLR = m_LBMarginLR / Screen.width * AppEnv.BaseWidth;

			if (m_LBSpriteLeft == null)
			{
				m_LBSpriteLeft = new XeSprite();
			}

			if (m_LBTextureLeft[m_LBPattern] != null)
			{
				m_LBSpriteLeft.SetTexture(m_LBTextureLeft[m_LBPattern]);

				// Same cropping on the other axis: the texture is scaled to screen height, the
				// left bar takes the last `after` texels in width and the right bar takes the
				// first.
				float scale = (float)Screen.height / (float)m_LBTextureLeft[m_LBPattern].height;
				float width = m_LBTextureLeft[m_LBPattern].width * scale;

				float lbrate = m_LBMarginLR / width;
				float after = m_LBTextureLeft[m_LBPattern].width * lbrate;

				float pos = m_LBTextureLeft[m_LBPattern].width - after;
				
				m_LBSpriteLeft.SetUVPos(pos, 0f);
				m_LBSpriteLeft.SetUVSize(after,m_LBTextureLeft[m_LBPattern].height);
				m_LBSpriteLeft.SetMainTextureWrapMode(TextureWrapMode.Clamp);
			}
			
			m_LBMatrixLeft.Translate(0.0f, 0.0f);
			m_LBSpriteLeft.SetBaseColor(ref m_LBColor);
			m_LBSpriteLeft.SetSize(lbMarginLR, AppEnv.BaseHeight);
			m_LBSpriteLeft.SetMatrix(ref m_LBMatrixLeft);

			if (m_LBSpriteRight == null)
			{
				m_LBSpriteRight = new XeSprite();
			}

			if (m_LBTextureRight[m_LBPattern] != null)
			{
				m_LBSpriteRight.SetTexture(m_LBTextureRight[m_LBPattern]);

				float scale		= (float)Screen.height / (float)m_LBTextureRight[m_LBPattern].height;
				float width		= m_LBTextureRight[m_LBPattern].width * scale;

				float lbrate	= m_LBMarginLR / width;
				float after		= m_LBTextureRight[m_LBPattern].width * lbrate;

				m_LBSpriteRight.SetUVPos(0f, 0);
				m_LBSpriteRight.SetUVSize( after, m_LBTextureRight[m_LBPattern].height);
				m_LBSpriteRight.SetMainTextureWrapMode(TextureWrapMode.Clamp);
			}

			// Places the right bar so that it ends at the base width.
			m_LBMatrixRight.Translate(AppEnv.BaseWidth - lbMarginLR, 0.0f);
			m_LBSpriteRight.SetBaseColor(ref m_LBColor);
			m_LBSpriteRight.SetSize(lbMarginLR, AppEnv.BaseHeight);
			m_LBSpriteRight.SetMatrix(ref m_LBMatrixRight);
		}
	}
	// スプライト追加
	public void AddSprite(eLayer layer, Render2D.SpriteGroupType a_spritegroup_type, XeSprite a_sprite)
	{
		// Render2D操作
		Render2D render2d = m_LayerList[(int)layer];

		// The eLayer value is the m_LayerList index.
		render2d.AddSprite( a_spritegroup_type, a_sprite );
	}
	// 下に添付
	public void AddSpriteBottom(Render2D.SpriteGroupType a_spritegroup_type, XeSprite a_sprite)
	{
		// Render2D操作
		Render2D render2d = m_LayerList[(int)eLayer.BOTTOM];

		// BOTTOM is slot 2.
		render2d.AddSprite(a_spritegroup_type, a_sprite);
	}
	// 上に添え.
	public void AddSpriteTop(Render2D.SpriteGroupType a_spritegroup_type, XeSprite sprite)
	{
		// Render2D操作
		Render2D render2d = m_LayerList[(int)LAYER_PRERENDER_2D];

		// LAYER_PRERENDER_2D is slot 10, the TOP camera.
		render2d.AddSprite(a_spritegroup_type, sprite);
	}

	//Letterbox用
	public void AddSpriteLetterBox(Render2D.SpriteGroupType a_spritegroup_type, XeSprite sprite)
	{
		// Render2D操作
		Render2D render2d = m_LayerList[(int)LAYER_2D_UNDER];

		// LAYER_2D_UNDER is slot 14, the DEBUG_FONT camera, which renders Unity layer 31 at depth
		// 22, the highest in m_CameraDepth.
		render2d.AddSprite(a_spritegroup_type, sprite);
	}

	/// <summary>スプライトを飛ばす</summary>
	public void AddFlashSprite(eLayer layer, XeSprite sprite)
	{
		// Render2D操作
		Render2D render2d = m_LayerList[(int)layer];

		// Forwarded to that layer's flash sprite list.
		render2d.AddFlashSpriteList(sprite);
	}

	// ライン追加
	public void AddLine(eLayer layer, Line line)
	{
		Render2D render2d = m_LayerList[(int)layer];

		render2d.AddLine(line);
	}

	/// <summary>スクリーンキャプチャ開始</summary>
	public void TakeScreenShot(eLayer layer, Color color)
	{
		Render2D render2d = m_LayerList[(int)layer];

		// The capture happens inside Render2D; GetScreenShotTexture reads the result from the same
		// layer.
		render2d.TakeScreenShot(color);
	}

	/// <summary>スクリーンショット先を返す</summary>
	public Texture2D GetScreenShotTexture(eLayer layer)
	{
		Render2D render2d = m_LayerList[(int)layer];

		return render2d.ScreenShotTexture;
	}

	public Camera GetCamera(eLayer layer)
	{
		Render2D render2d = m_LayerList[(int)layer];
		return render2d.GetComponent<Camera>();
	}

	public float GetCameraDepth(eLayer layer)
	{
		Camera camera = GetCamera(layer);
		return camera.depth;
	}
	
	public float GetCameraTopDepth()
	{
		// TOP is slot 10, depth 18.
		return GetCameraDepth(eLayer.TOP);
	}
	
	public float GetCameraBottomDepth()
	{
		// BOTTOM is slot 2, depth 10.
		return GetCameraDepth(eLayer.BOTTOM);
	}

	/// <summary>アニメーション追加</summary>
	public void AddAnime(eLayer layer, string name, SpriteAnime anime, int pri)
	{
		Render2D render2d = m_LayerList[(int)layer];

		// The anime is tagged with its layer before being registered under name with priority pri.
		anime.Layer = layer;
		render2d.Flash.AddAnime(name, anime, pri);
	}

	/// <summary>アニメーション除外</summary>
	public void RemoveAnime(eLayer layer, string name)
	{
		Render2D render2d = m_LayerList[(int)layer];

		render2d.Flash.RemoveAnime(name);
	}

	/// <summary>フラッシュ管理情報取得</summary>
	public FlashManager GetFlash(eLayer layer)
	{
		Render2D render2d = m_LayerList[(int)layer];

		return render2d.Flash;
	}

	/// <summary>レンダー直接追加専用</summary>
	public Render2D CreateRender2D(string name, float depth)
	{
		// The camera is not added to m_LayerList, so the caller owns it; with an empty culling
		// mask it draws no scene layer.
		Render2D render2d = (Render2D)Instantiate(m_Prefab);
		render2d.name = "Render2d_" + name;
		render2d.EnabledGuiLayer = true;
		// カメラの表示順序を下げる
		render2d.GetComponent<Camera>().depth = depth;
		render2d.GetComponent<Camera>().cullingMask = 0x00000000;

		return render2d;
	}
	// 用の場合
	public Render2D CreateRender2D(string name, float depth, int layer)
	{
		// layer must be a Unity layer from 0 to 31 for the bit to be meaningful.
		int layer_bit = (1 << layer);
		Render2D render2d = (Render2D)Instantiate(m_Prefab);
		render2d.name = "Render2d_" + name;
		render2d.EnabledGuiLayer = true;
		// カメラの表示順序を下げる
		render2d.GetComponent<Camera>().depth = depth;
		// The main camera then stops drawing that layer, so only this camera renders it;
		// Camera.main is null when no camera is tagged MainCamera.
		render2d.GetComponent<Camera>().cullingMask = layer_bit;

		// メインから該当bitを除去
		Camera.main.cullingMask = Camera.main.cullingMask & ~layer_bit;

		return render2d;
	}

	/// <summary>3DHIIGHレイヤーの間のDepthを取得(結構いる)</summary>
	public float Get3DHighLayerDepth()
	{
		// (14 − 10) / 2 + 10 = 12, halfway between the BOTTOM and CENTER cameras and equal to the
		// BOT_CEN depth.
		float depth = m_CameraDepth[(int)eLayer.CENTER] - m_CameraDepth[(int)eLayer.BOTTOM];
		depth = depth / 2 + m_CameraDepth[(int)eLayer.BOTTOM];

		return depth;
	}

	/// <summary>2Dレイヤーのレイヤー取得</summary>
	/// <param name="layer">2Dレイヤー型</param>
	public int Get2DLayerDepth(eLayer layer)
	{
		// Returns a Unity layer number, not a camera depth; UNDER, UNDER_B, OVER_B, DEBUG_FONT and
		// NUM all fall through to LAYER_2D_OVER_B, 30.
		int layer_num = (int)LAYER_2D_OVER_B;
		switch (layer)
		{
		case eLayer.BOTTOM:
			layer_num = (int)LAYER_2D_LOW1;
			break;
		case eLayer.BOTTOM_B:
			layer_num = (int)LAYER_2D_LOW1_B;
			break;
		case eLayer.BOT_CEN:
			layer_num = (int)LAYER_2D_LOW2;
			break;
		case eLayer.BOT_CEN_B:
			layer_num = (int)LAYER_2D_LOW2_B;
			break;
		case eLayer.CENTER:
			layer_num = (int)LAYER_2D_HIGH1;
			break;
		case eLayer.CENTER_B:
			layer_num = (int)LAYER_2D_HIGH1_B;
			break;
		case eLayer.CEN_TOP:
			layer_num = (int)LAYER_2D_HIGH2;
			break;
		case eLayer.CEN_TOP_B:
			layer_num = (int)LAYER_2D_HIGH2_B;
			break;
		case eLayer.TOP:
			layer_num = (int)LAYER_2D_TOPMOST;
			break;
		case eLayer.TOP_B:
			layer_num = (int)LAYER_2D_TOPMOST_B;
			break;
		case eLayer.OVER:
			layer_num = (int)LAYER_2D_OVER;
			break;
		}
		return layer_num;
	}

	/// <summary>RectをRenderクラスに渡す、1Pと2Pのためにある</summary>
	public void SetRect(ref Rect rect)
	{
		// Static, so the last rect can be read without an instance.
		s_Rect2D = rect;

		// 2Dのカメラだけ新しいRectを設定
		for (int i = 0; i < (int)LAYER_PRERENDER_2D; ++i)
		{
			// Slots 0 to 9, UNDER through CEN_TOP_B, take the given rect.
			m_LayerList[i].GetComponent<Camera>().rect = rect;

		}
		// 他は画面全体を収めたRectを設定
		for (int i = (int)LAYER_PRERENDER_2D; i < (int)LAYER_2D_UNDER_B; ++i)
		{
			// Slots 10 to 14, TOP through DEBUG_FONT, keep the whole viewport.
			m_LayerList[i].GetComponent<Camera>().rect = s_RectMax;
		}
	}

	/// <summary>letterbox処理の後に描画するかどうかのフラグ用関数</summary>
	public void SetpostLetterBoxDrawFunc(PostLetterBoxDrawFunc func)
	{
		// Static, so one callback serves all instances; passing null stops the calls.
		m_PostLetterBoxDrawFunc = func;
	}
}
