/*
 * Runs a preview screen for a weapon, its spirit and/or a soldier, with a 2D info panel and a back
 * button, one step per call of ContMain. InitStart swaps in a cloned camera and keeps whichever
 * weapon and character params exist. ContMain then walks eMainStep in order: it loads textures and
 * builds the panel, loads each model from asset bundles, and places and animates them. In WAIT it
 * turns the soldier by touch drag until the back button or an error-page request fades out. After
 * the fade, SetFinish restores the cameras and releases everything, and ContMain returns true.
 */
using nsComDisp2DScreen;
using UnityEngine;

/// <summary>
/// An instance can be reused: each run is InitStart, then ContMain every frame until it returns
/// true.
/// </summary>
public class VillageDispWeaponModel {
	private const string BASE_NAME = "-1";
	private const string LABEL_UNIT_BASE = "l_base";
	private const string LABEL_IMAGE_BACK_GROUND = "l_img_bg";
	private const string LABEL_TEXT_SPIRIT_NAME = "l_txt_name";
	private const string LABEL_TEXT_SPIRIT_DETAIL = "l_txt_detail";
	private const string LABEL_TEXT_CHARA_NAME = "l_txt_c_name";
	private const string LABEL_TEXT_CHARA_DETAIL = "l_txt_c_detail";
	private const string LABEL_BACK_BUTTON = "l_back_button";

	/// <summary>
	/// Shared by the info view and the back button; it is enabled in InitFlashData, and each WAIT
	/// frame clears its touch list and updates it.
	/// </summary>
	private Layout2TouchManager	m_TouchManager;
	/// <summary>
	/// One slot per eModelType; a null slot means that model is not shown this run. Load steps
	/// create models hidden, and InitModelStart places them and makes them visible.
	/// </summary>
	private Model[]				m_Model;

	private GameObject			m_DefaultCamera;
	/// <summary>
	/// The EquipCharaCamera culling mask as it was when InitStart ran, written back by SetFinish.
	/// </summary>
	private int					m_EquipCameraMask;
	/// <summary>
	/// Clone of "Main Camera" that draws this screen; SetFinish destroys it.
	/// </summary>
	private GameObject			m_ObjCamera;
	private CameraAnimeController	m_CamAnim;

	private VillageTextureAssetLoader m_TALoader;

	private nsComDisp2DScreen.Disp2DScreen2 m_InfoView;

	private ParamWeapon			m_ParamWeapon;
	private ParamChara			m_ParamChara;
	private Vector3				m_WeaponModelAngle;

	/// <summary>
	/// ContMain and CallbackMenuButton move on with m_MainStep++, so the order of these values is
	/// the order of the steps. LOAD_WEAPON1 and LOAD_WEAPON2 must stay adjacent, and WAIT must sit
	/// directly before FADE_OUT_START.
	/// </summary>
	public enum eMainStep {
		INIT,
		LOAD_TEX_ASSET,
		LOAD_SPIRIT,
		LOAD_WEAPON1,
		LOAD_WEAPON2,
		LOAD_SOLDIER,
		INIT_MODEL,
		SETUP2D,

		WAIT,
		FADE_OUT_START,
		FINISH,

		NUM,
	};
	public eMainStep MainStep{
		get{ return m_MainStep; }
	}

	private eMainStep			m_MainStep = eMainStep.INIT;
	/// <summary>
	/// Soldier yaw in degrees, kept in [0, 360) by ContModelUpdate and reset to 0 by InitStart.
	/// </summary>
	private float				m_ModelRotY = 0;
	/// <summary>
	/// X of the previous touch sample; each drag frame measures its delta against it.
	/// </summary>
	private float				m_TouchPosX;

	/// <summary>
	/// Copied from disp_bg. Besides the background model, it turns on the table rotations and
	/// scales and the height offsets; without it, spirit and soldier keep zero rotation and unit
	/// scale.
	/// </summary>
	private bool				m_DispBgFg = false;
	/// <summary>
	/// Set once SetFinish has run so that FINISH releases only once; INIT clears it, and
	/// ChkDispFinish reports it.
	/// </summary>
	private bool				m_DispFinishFg = false;

	/// <summary>
	/// Slot numbers matter: ContSpiritModelLoad writes slot 0 and ContWeaponModelLoad writes slots
	/// 1 and 2 by number, which must stay SPIRIT, WEAPON_MAIN and WEAPON_SUB.
	/// </summary>
	private enum eModelType {
		SPIRIT,
		WEAPON_MAIN,
		WEAPON_SUB,
		SOLDIER,
		BG,

		NUM,
	};

	// カメラアニメ
	private string[]			m_CamAnimeName = new string[]{
		"list_w_cam",		// 武器01
		"list_u_cam",		// 兵士01
		"list_c_cam",		// 兵士02
	};
	/// <summary>
	/// Only element 0 is read; it is the folder handed to m_CamAnim.InitStart together with the
	/// three clip names above.
	/// </summary>
	private string[]			m_CamAnimePathName = new string[]{
		"3D/Animation/anim/list/" , 		// 宿舎アニメ
	};
	/// <summary>
	/// One row per weapon kind index 0–6, read only when no soldier model exists. Column 0 is the
	/// clip for the main weapon model and column 1 the clip for the sub model; row 2, for example,
	/// plays list_w_11 on the main model and list_w_01 on the sub.
	/// </summary>
	private string[,]			m_WeaponAnimeName = new string[,]{
		{ "list_w_03", "list_w_03" },
		{ "list_w_02", "list_w_02" },
		{ "list_w_11", "list_w_01" },
		{ "list_w_06", "list_w_06" },
		{ "list_w_01", "list_w_01" },
		{ "list_w_04", "list_w_04" },
		{ "list_w_01", "list_w_01" },
	};
	/// <summary>
	/// Resources path of the background model, loaded only when m_DispBgFg is set.
	/// </summary>
	private string[]			m_ModelBgPathName = new string[]{
		"3D/VillageObject/vo_ew_bg/vo_list_bg" , 		// 格納庫
	};

	/// <summary>
	/// Rows are weapon kinds, and InitModelStart reads the columns this way. The soldier uses
	/// column 0 when a weapon param exists and column 3 when not. The spirit uses column 1 when a
	/// soldier model exists and column 2 when not. Weapon models are always put at the origin
	/// instead. For example, with weapon kind 5 and a soldier loaded, the spirit goes to (0.50,
	/// 1.80, 1.45).
	/// </summary>
	private Vector3[,]			m_ModelPosData = new Vector3[,] {
		//	weapon_pos					spirit_pos					chara_pos					chara_pos(weaponless)
		{ new Vector3( 0.32f, 0.22f, 3.40f ), new Vector3( 1.07f, 1.80f, 1.45f ), new Vector3( 0.75f, 1.70f, 2.80f ), new Vector3( 0.10f, 0.19f, 2.55f ) },		// ソード
		{ new Vector3( 0.32f, 0.22f, 3.40f ), new Vector3( 1.07f, 1.80f, 1.45f ), new Vector3( 0.75f, 1.70f, 2.80f ), new Vector3( 0.10f, 0.19f, 2.55f ) },		// ランス
		{ new Vector3( 0.32f, 0.22f, 3.40f ), new Vector3( 1.07f, 1.80f, 1.45f ), new Vector3( 1.00f, 1.70f, 2.80f ), new Vector3( 0.10f, 0.19f, 2.55f ) },		// スピア
		{ new Vector3( 0.32f, 0.22f, 3.40f ), new Vector3( 1.07f, 1.80f, 1.45f ), new Vector3( 0.75f, 1.70f, 2.80f ), new Vector3( 0.10f, 0.19f, 2.55f ) },		// ボウ
		{ new Vector3( 0.32f, 0.22f, 3.40f ), new Vector3( 1.07f, 1.80f, 1.45f ), new Vector3( 0.75f, 1.70f, 2.80f ), new Vector3( 0.10f, 0.19f, 2.55f ) },		// ブーメラン
		{ new Vector3( 0.83f, 0.22f, 3.40f ), new Vector3( 0.50f, 1.80f, 1.45f ), new Vector3( 0.75f, 1.70f, 2.80f ), new Vector3( 0.10f, 0.19f, 2.55f ) },		// ゲイボルグ
		{ new Vector3( 0.32f, 0.22f, 3.40f ), new Vector3( 1.07f, 1.80f, 1.45f ), new Vector3( 1.00f, 1.70f, 2.80f ), new Vector3( 0.10f, 0.19f, 2.55f ) },		// つるぎ
	};
	/// <summary>
	/// Read only when m_DispBgFg is set: columns 0 and 1 when a soldier model exists, columns 2 and
	/// 3 when the spirit is shown without one.
	/// </summary>
	private Vector3[,]			m_SpiritRotScale = new Vector3[,] {
		//	rot(weapon)					scale(weapon)				rot(weaponless)				scale(weaponless)
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 0.90f, 0.90f, 0.90f ), new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ソード
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 0.90f, 0.90f, 0.90f ), new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ランス
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 0.90f, 0.90f, 0.90f ), new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// スピア
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 0.90f, 0.90f, 0.90f ), new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ボウ
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 0.90f, 0.90f, 0.90f ), new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ブーメラン
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 0.90f, 0.90f, 0.90f ), new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ゲイボルグ
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 0.90f, 0.90f, 0.90f ), new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// つるぎ
	};
	/// <summary>
	/// InitModelStart uses columns 0 and 1 when a weapon param exists and columns 2 and 3 when not,
	/// only with m_DispBgFg. ContModelUpdate rebuilds the rotation from column 0 every WAIT frame
	/// with y replaced by m_ModelRotY, so the -10 weaponless yaw is gone once WAIT starts.
	/// </summary>
	private Vector3[,]			m_CharaRotScale = new Vector3[,] {
		//	rot(weapon)					scale(weapon)				rot(weaponless)				scale(weaponless)
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ), new Vector3( 0.00f, -10.0f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ソード
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ), new Vector3( 0.00f, -10.0f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ランス
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ), new Vector3( 0.00f, -10.0f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// スピア
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ), new Vector3( 0.00f, -10.0f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ボウ
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ), new Vector3( 0.00f, -10.0f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ブーメラン
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ), new Vector3( 0.00f, -10.0f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// ゲイボルグ
		{ new Vector3( 0.00f, 0.00f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ), new Vector3( 0.00f, -10.0f, 0.00f ), new Vector3( 1.00f, 1.00f, 1.00f ) },		// つるぎ
	};

	/// <summary>
	/// Soldier clip from list_chara_all, used when a weapon param exists; indexed by weapon kind.
	/// </summary>
	private string[]			m_CharaMotionName1 = new string[]{
		"list_u_03",		// ソード
		"list_u_02",		// ランス
		"list_u_01",		// スピア
		"list_u_06",		// ボウ
		"list_u_01",		// ブーメラン
		"list_u_04",		// ゲイボルグ
		"list_u_01",		// つるぎ
	};
	/// <summary>
	/// Soldier clip from list_chara2_all, used when no weapon param exists; indexed by weapon kind.
	/// </summary>
	private string[]			m_CharaMotionName2 = new string[]{
		"list_c_03",		// ソード
		"list_c_02",		// ランス
		"list_c_01",		// スピア
		"list_c_06",		// ボウ
		"list_c_01",		// ブーメラン
		"list_c_04",		// ゲイボルグ
		"list_c_01",		// つるぎ
	};

	/// <summary>
	/// Hold the ids passed to InitStart; a negative value means none was given.
	/// </summary>
	private int				m_WeaponMasterId = -1;
	private int				m_CharaMasterId = -1;

	/// <summary>
	/// The layout texture and UV list are only registered here. They load when LOAD_TEX_ASSET polls
	/// LoadAndReference, and their names match the TexUVPath entries that InitFlashData builds its
	/// layouts from.
	/// </summary>
	public VillageDispWeaponModel()
	{
		m_TouchManager	= new Layout2TouchManager();
		m_Model			= new Model[ (int)eModelType.NUM ];
		m_WeaponModelAngle = new Vector3();

		m_TALoader = new VillageTextureAssetLoader( this.ToString());
		m_TALoader.AddLoadLayoutTexture( "info_unit_pack" );
		m_TALoader.AddLoadLayoutUvList( "info_unit_pack_uvlist" );
	}

	~VillageDispWeaponModel()
	{
		m_Model			= null;
	}

	// 開始
	public void InitStart( int weapon_no, int chara_no = -1, bool disp_bg = false )
	{
		// カメラ作成
		GameObject cam = GameObject.Find( "EquipCharaCamera" );
		// The equip camera is given an empty culling mask so it renders nothing while this screen
		// is open; SetFinish gives it back the mask it had.
		m_EquipCameraMask = cam.GetComponent<Camera>().cullingMask;
		cam.GetComponent<Camera>().cullingMask = 0;

		// The main camera is cloned so this screen gets a camera with the same settings. The
		// original stays disabled until SetFinish turns it back on.
		m_DefaultCamera = GameObject.Find( "Main Camera" );
		m_ObjCamera = GameObject.Instantiate( m_DefaultCamera ) as GameObject;
		m_DefaultCamera.GetComponent<Camera>().enabled = false;
		m_ObjCamera.name = "Weapon Camera";
		// The clone draws only layers 13 and 17, and every model this class creates is set to
		// layer 13.
		m_ObjCamera.layer = 13;
		m_ObjCamera.GetComponent<Camera>().enabled = true;
		m_ObjCamera.GetComponent<Camera>().cullingMask = (1 << 13) | (1 << 17);
		// The clone copies every component of Main Camera, whose listener stays enabled. Turning
		// off the clone's listener and sources keeps a single active listener and stops duplicated
		// sound.
		AudioListener listener = m_ObjCamera.GetComponent<AudioListener>();
		if( listener != null ){
			listener.enabled = false;
		}
		AudioSource[] source = m_ObjCamera.GetComponents<AudioSource>();
		if( source != null ){
			for( int i=0; i<source.Length; i++ ){
				source[i].enabled = false;
			}
		}

	    // Created after the clone is renamed, because the controller is handed the clone's name
	    // "Weapon Camera".
	    m_CamAnim = new CameraAnimeController( "Weapon Camera" );

		// カスタマイズデータ含めて武器情報を取得
		if( weapon_no >= 0 ){
			m_ParamWeapon = ParamCommon.GetWeaponFromWeaponId( weapon_no );
		}else{
			m_ParamWeapon = null;
		}

		if( chara_no >= 0 ){
			m_ParamChara = ParamCommon.GetCharaFromDataNo( chara_no );
		}else{
			m_ParamChara = null;
		}

		// モデル含むデータ初期化
		for( int i=0; i<m_Model.Length; i++ ){
			m_Model[i] = null;
		}

		m_WeaponMasterId	= weapon_no;
		m_CharaMasterId		= chara_no;

		m_DispBgFg			= disp_bg;
		m_MainStep			= eMainStep.INIT;

		m_ModelRotY			= 0.0f;
	}

	// 終了
	public void SetFinish()
	{
		// Camera state is restored before the models and layout are released; the copied camera
		// object is disabled, destroyed and its reference dropped.
		m_DefaultCamera.GetComponent<Camera>().enabled = true;
		m_ObjCamera.GetComponent<Camera>().enabled = false;
		GameObject.Find( "EquipCharaCamera" ).GetComponent<Camera>().cullingMask = m_EquipCameraMask;

	    // Runs once per run, from FINISH guarded by m_DispFinishFg. The camera controller is
	    // released before the camera object it was bound to is destroyed.
	    m_CamAnim.SetRelease();
		m_CamAnim			= null;

		m_DefaultCamera		= null;
		GameObject.Destroy( m_ObjCamera );
		m_ObjCamera			= null;

		// モデル含むデータ初期化
		for( int i=0; i<m_Model.Length; i++ ){
			if( m_Model[i] != null ){
				Model.Delete( m_Model[i] );
			}
		}

		// m_InfoView exists here because FINISH is reached only after LOAD_TEX_ASSET has built it.
		m_InfoView.Release();	// flash

		// オブジェクトアンロード
		m_InfoView = null;

		// テクスチャアセットアンロード
		m_TALoader.EndReference();
		// Pairs with LoadAndReference in LOAD_TEX_ASSET: the reference is dropped, then the
		// textures are unloaded.
		m_TALoader.Unload();
	}

	// 2D初期化
	public void InitFlashData()
	{
		// All three layouts draw from the same texture pack and UV list that m_TALoader loaded.
		UnitLayoutPath title = new UnitLayoutPath(
			"Layout/layout/info/info_aegis_dtl_layout",
			new TexUVPath[]{
				new TexUVPath( "info_unit_pack", "info_unit_pack_uvlist" ),
			}
		);
		UnitLayoutPath title2 = new UnitLayoutPath(
			"Layout/layout/info/info_unit_dtl_layout",
			new TexUVPath[]{
				new TexUVPath( "info_unit_pack", "info_unit_pack_uvlist" ),
			}
		);
		UnitLayoutPath title3 = new UnitLayoutPath(
			"Layout/layout/info/info_sol_dtl_layout",
			new TexUVPath[]{
				new TexUVPath( "info_unit_pack", "info_unit_pack_uvlist" ),
			}
		);
		
		// Five background variants for the image control; Setup2D chooses one by a number taken
		// from the weapon's rarity.
		string[] cbkEffectName = new string[ 5 ] {
				"parts_info_unit_back_bro_02",
				"parts_info_unit_back_sil_02",
				"parts_info_unit_back_gol_02",
				"parts_info_unit_back_pla_02",
				"parts_info_unit_back_dia_02",
		};
		
		m_InfoView	= new Disp2DScreen2( m_TouchManager );
		UnitLayout2 Dialog;
		// Both params give the unit layout with character texts, spirit texts and background. Only
		// a character gives the soldier layout with character texts. Otherwise (weapon only, or
		// neither) the aegis layout gets spirit texts and background. Setup2D fills only controls
		// whose param exists, which matches this choice.
		if ( m_ParamWeapon != null && m_ParamChara != null ) {
			UnitLayoutResource	resource	= new UnitLayoutResource( title2 );
			Dialog = m_InfoView.CreateUnit( LABEL_UNIT_BASE, resource, (uint)1, Render2DManager.eLayer.BOTTOM );
			Dialog.SetRootDisp( true );
			Dialog.AddTextCtrl( LABEL_TEXT_CHARA_NAME, Utility.GetStringList( new object[]{ "info_unit_sol_dtl", "tx_info_unit_sol_name" } ), "" );
			Dialog.AddTextCtrl( LABEL_TEXT_CHARA_DETAIL, Utility.GetStringList( new object[]{ "info_unit_sol_dtl", "tx_info_unit_sol_dtl" } ), "" );
			Dialog.AddTextCtrl( LABEL_TEXT_SPIRIT_NAME, Utility.GetStringList( new object[]{ "info_unit_aegis_dtl", "tx_info_unit_aegis_name" } ), "" );
			Dialog.AddTextCtrl( LABEL_TEXT_SPIRIT_DETAIL, Utility.GetStringList( new object[]{ "info_unit_aegis_dtl", "tx_info_unit_aegis_dtl" }), "" );
			Dialog.AddImageCtrl( LABEL_IMAGE_BACK_GROUND, Utility.GetStringList( new object[]{"info_unit_aegis_dtl", "parts_info_unit_back_02" }), cbkEffectName, 0 );
		}else if ( m_ParamChara != null ) {
			UnitLayoutResource	resource	= new UnitLayoutResource( title3 );
			Dialog = m_InfoView.CreateUnit( LABEL_UNIT_BASE, resource, (uint)1, Render2DManager.eLayer.BOTTOM );
			Dialog.SetRootDisp( true );
			Dialog.AddTextCtrl( LABEL_TEXT_CHARA_NAME, Utility.GetStringList( new object[] { "info_unit_sol_dtl", "tx_info_unit_sol_name" } ), "" );
			Dialog.AddTextCtrl( LABEL_TEXT_CHARA_DETAIL, Utility.GetStringList( new object[] { "info_unit_sol_dtl", "tx_info_unit_sol_dtl" } ), "" );
		}else{
			UnitLayoutResource	resource	= new UnitLayoutResource( title );
			Dialog = m_InfoView.CreateUnit( LABEL_UNIT_BASE, resource, (uint)1, Render2DManager.eLayer.BOTTOM );
			Dialog.SetRootDisp( true );
			Dialog.AddTextCtrl( LABEL_TEXT_SPIRIT_NAME, Utility.GetStringList( new object[] { "info_unit_aegis_dtl", "tx_info_unit_aegis_name" } ), "" );
			Dialog.AddTextCtrl( LABEL_TEXT_SPIRIT_DETAIL, Utility.GetStringList( new object[] { "info_unit_aegis_dtl", "tx_info_unit_aegis_dtl" } ), "" );
			Dialog.AddImageCtrl( LABEL_IMAGE_BACK_GROUND, Utility.GetStringList( new object[] { "info_unit_aegis_dtl", "parts_info_unit_back_02" } ), cbkEffectName, 0 );
		}

		// The back button's root is attached under the dialog's "common_hd_bt_back" view, so it is
		// laid out and drawn with the dialog; presses go to CallbackMenuButton.
		ComCommBtnBackUnitLayout2	backBtn = new ComCommBtnBackUnitLayout2(false, m_InfoView);
		backBtn.CreateUnit( "back", -1, Render2DManager.eLayer.BOT_CEN, false, m_TouchManager,
						    new Layout2TouchInfo.EventCallback( CallbackMenuButton ) );

		AbsoluteView2 childRoot = Dialog.GetViewBase( Utility.GetStringList ( new object[] { "common_hd_bt_back"} ), true ) as AbsoluteView2;
		childRoot.AddView( backBtn.UnitLayout.Layout.Root, true, false );

		// Touch and display are switched on only after every control and the back button exist.
		m_InfoView.SetTouchCheck( true );	// タッチ有効
		m_TouchManager.Enable = true;			// タッチ有効
		m_InfoView.SetDisp( true );			// 表示有効
	}
	
	// 戻るボタン選択コールバック
	private void CallbackMenuButton( Layout2TouchInfo info ){
		// Only moves WAIT on to FADE_OUT_START. Presses in any other step are ignored, so loading
		// cannot be cut short and a repeat press during the fade does nothing.
		if( info.ID == "comm_btn_back" && m_MainStep == eMainStep.WAIT ){
			m_MainStep++;
		}
	}
	
	//// 内部処理 ////
	// テクスチャロード待ち
	private bool ContTexAssetLoad()
	{
		// Polled once per frame. The layout is built only after the textures report loaded, and
		// because the step then advances, InitFlashData runs once per run.
		if( m_TALoader.LoadAndReference()){
			InitFlashData();
			return( true );
		}
		return( false );
	}

	// 精霊モデルロード待ち
	private bool ContSpiritModelLoad()
	{
		GameObject obj;
		string path;
		int model_index = -1;
		// Without a weapon there is no spirit; the slot stays null from InitStart.
		if (m_ParamWeapon == null){
			return(true);
		}
		model_index = m_ParamWeapon.GetParam( ParamWeapon.SPIRIT_NO);
		// Spirit number 0 or below means no spirit.
		if( model_index <= 0 ) {
			m_Model[0] = null;
			return(true);
		}

		// The bundle is requested by the asset file name, but the object is taken from it by the
		// resource file name.
		path = ParamCommon.GetSpirit( model_index ).GetAssetFileName();

		int state = AssetBundleData.ContReadReq( path, false );
		if( state == (int)VillageResManager.eState.COMPLETE ){
			path = ParamCommon.GetSpirit( model_index ).GetResourceFileName();
			obj = AssetBundleData.InitData( path , null ) as GameObject;
			m_Model[0] = Model.Create( obj, "mod_spirit" );
			m_Model[0].Layer = 13;
			m_Model[0].Enable = true;
			m_Model[0].Visible = false;

			// A billboard on the spirit, if there is one, is pointed at the cloned camera by its
			// name.
			BillboardComponent bc = m_Model[0].GetComponent<BillboardComponent>();
			if (bc != null) {
				bc.SetTargetCameraName("Weapon Camera");
			}

			return(true);
		}else if( state == (int)VillageResManager.eState.ERROR ){
			m_MainStep = eMainStep.FINISH;	// エラー出たらループ抜け
		}else if( state == (int)VillageResManager.eState.NON){
			return(true);
		}else{
			ComDispIcon.Instance.SetDispLoadingReq ();
		}

		return( false );
	}

	// 武器モデルロード待ち
	private bool ContWeaponModelLoad()
	{
		GameObject obj;
		int model_index = -1;
		int model_type_index = 1;
		if (m_ParamWeapon == null){
			return(true);
		}

		// 武器ロード
		if( m_MainStep == eMainStep.LOAD_WEAPON1 ){
			model_index = m_ParamWeapon.GetParam( ParamWeapon.MODEL_MAIN_NO);
			model_type_index = 1;
		}else{
			model_index = m_ParamWeapon.GetParam( ParamWeapon.MODEL_SUB_NO);
			model_type_index = 2;
		}
		// Only negative numbers mean no model for that hand; unlike the spirit, 0 is a valid
		// index.
		if( model_index < 0 ) {
			m_Model[model_type_index] = null;
			return(true);
		}

		int state = AssetBundleData.ContReadWeaponModelReq( model_index, false );
		if( state == (int)VillageResManager.eState.COMPLETE ){
			obj = AssetBundleData.InitWeaponModelData( model_index ) as GameObject;
			m_Model[model_type_index] = Model.Create( obj, "model_no_" + model_type_index );
			m_Model[model_type_index].Layer = 13;
			m_Model[model_type_index].Enable = true;
			m_Model[model_type_index].Visible = false;
			m_WeaponModelAngle.x = 0;
			m_WeaponModelAngle.y = 0;
			m_WeaponModelAngle.z = 20.0f;
			return(true);
		}else if( state == (int)VillageResManager.eState.ERROR ){
			m_MainStep = eMainStep.FINISH;	// エラー出たらループ抜け
		}else if( state == (int)VillageResManager.eState.NON){
			return(true);
		}else{
			ComDispIcon.Instance.SetDispLoadingReq ();
		}
		return( false );
	}

	// 兵士モデルロード待ち
	private bool ContSoldierModelLoad()
	{
		GameObject obj;
		int model_index;
		int weapon_type = (int)eWeaponKind.SWORD;
		if (m_ParamChara == null){
			return(true);
		}

		// Weapon kind comes from the weapon param if there is one. Otherwise it is the first of
		// seven weapon-skill slots with skill above 0, else SWORD. InitModelStart and
		// ContModelUpdate repeat this rule so all three read the same table row.
		if( m_ParamWeapon != null ){
			weapon_type = m_ParamWeapon.GetParam( ParamWeapon.KIND );
		}else{
			for( int i=0; i<7; i++ ){
				if( m_ParamChara.GetWeaponSkill( i ) > 0 ){
					weapon_type = i;
					break;
				}
			}
		}
		int ai_chara = m_ParamChara.GetParam( ParamChara.CHARA_UNIQUE_ID );
		// The soldier's body bundle index depends on both the weapon kind and the character's
		// unique id; negative means no body.
		model_index = ParamCommon.GetCharaBodyOffset( weapon_type, ai_chara );	// 装備武器タイプの体捜査
		if( model_index < 0 ) {
			m_Model[(int)eModelType.SOLDIER] = null;
			return(true);
		}

		int state = AssetBundleData.ContReadReq( ComResources.GetSoldierAssetBundleKind(), model_index, false );
		if( state == (int)VillageResManager.eState.COMPLETE ){
			obj = AssetBundleData.InitData( ComResources.GetSoldierAssetBundleKind(), model_index ) as GameObject;
			m_Model[(int)eModelType.SOLDIER] = Model.Create( obj, "mod_chara" );
			m_Model[(int)eModelType.SOLDIER].Layer = 13;
			m_Model[(int)eModelType.SOLDIER].Enable = true;
			m_Model[(int)eModelType.SOLDIER].Visible = false;
			return(true);
		}else if( state == (int)VillageResManager.eState.ERROR ){
			m_MainStep = eMainStep.FINISH;	// エラー出たらループ抜け
		}else if( state == (int)VillageResManager.eState.NON){
			return(true);
		}else{
			ComDispIcon.Instance.SetDispLoadingReq ();
		}
		return( false );
	}

	// 画面一式初期化
	private void InitModelStart()
	{
		GameObject animeobj;
		GameObject bgobj;
		GameObject chara2obj;
		string resource_name;
		string anime_name;
		int weapon_type = (int)eWeaponKind.SWORD;
		int chara_ok_flag = 0;		// charaモデル
		int rot_scale_index = 0;
		
		// Same weapon-kind rule as ContSoldierModelLoad.
		if( m_ParamWeapon != null ){
			weapon_type = m_ParamWeapon.GetParam( ParamWeapon.KIND );
		}else{
			for( int i=0; i<7; i++ ){
				if( m_ParamChara.GetWeaponSkill( i ) > 0 ){
					weapon_type = i;
					break;
				}
			}
		}

		// モデル表示
		if( m_DispBgFg == true ){
			// bgモデル
			if( m_Model[(int)eModelType.BG] == null ){
				// The background is loaded synchronously from Resources the first time and reset
				// to the origin with unit scale on each call.
				bgobj = ResLoad.ResourcesLoad( m_ModelBgPathName[0] ) as GameObject;
				m_Model[(int)eModelType.BG] = Model.Create( bgobj, "model_bg" );
				m_Model[(int)eModelType.BG].Layer = 13;
				m_Model[(int)eModelType.BG].Enable = true;
			}
			if( m_Model[(int)eModelType.BG] != null ){
				m_Model[(int)eModelType.BG].transform.position = Vector3.zero;
				m_Model[(int)eModelType.BG].transform.eulerAngles = Vector3.zero;
				m_Model[(int)eModelType.BG].transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			}
		}

		// spiritモデル
		if( m_Model[(int)eModelType.SPIRIT] != null ){
			Vector3	rot = Vector3.zero;
			Vector3	scale = Vector3.one;
			// The spirit's position follows whether a soldier model actually loaded, not whether a
			// character param was given.
			if( m_Model[(int)eModelType.SOLDIER] != null ){
				m_Model[(int)eModelType.SPIRIT].transform.position = m_ModelPosData[weapon_type,1];
			}else{
				m_Model[(int)eModelType.SPIRIT].transform.position = m_ModelPosData[weapon_type,2];
			}
			if( m_DispBgFg == true ){
				if( m_Model[(int)eModelType.SOLDIER] != null ){
					rot_scale_index = 0;
				}else{
					rot_scale_index = 2;
				}
				rot			= m_SpiritRotScale[weapon_type,rot_scale_index];
				scale		= m_SpiritRotScale[weapon_type,rot_scale_index+1];
			}
			m_Model[(int)eModelType.SPIRIT].transform.eulerAngles = rot;
			m_Model[(int)eModelType.SPIRIT].transform.localScale = scale;
			m_Model[(int)eModelType.SPIRIT].Visible = true;
		}

		// 武器モデル
		if( m_Model[(int)eModelType.WEAPON_MAIN] != null ){
			// Weapons start at the origin. With a soldier they are combined into it further down;
			// without one they play their own clips.
			m_Model[(int)eModelType.WEAPON_MAIN].transform.position = Vector3.zero;
			m_Model[(int)eModelType.WEAPON_MAIN].transform.eulerAngles = Vector3.zero;
			m_Model[(int)eModelType.WEAPON_MAIN].Visible = true;

			if( m_Model[(int)eModelType.SOLDIER] == null ){
				// アニメーション再生(武器のみ)
				anime_name = m_WeaponAnimeName[weapon_type,0];
				resource_name = "3D/Animation/list_w_all"; 
				animeobj = ResLoad.ResourcesLoad( resource_name ) as GameObject;
				m_Model[(int)eModelType.WEAPON_MAIN].SetAnimation( animeobj );
				m_Model[(int)eModelType.WEAPON_MAIN].PlayMotion( anime_name, 0.0f, true, false );
			}
		}

		// 武器モデル
		if( m_Model[(int)eModelType.WEAPON_SUB] != null ){
			m_Model[(int)eModelType.WEAPON_SUB].transform.position = Vector3.zero;
			m_Model[(int)eModelType.WEAPON_SUB].transform.eulerAngles = Vector3.zero;
			m_Model[(int)eModelType.WEAPON_SUB].Visible = true;
			
			if( m_Model[(int)eModelType.SOLDIER] == null ){
				// アニメーション再生(武器のみ)
				anime_name = m_WeaponAnimeName[weapon_type,1];
				resource_name = "3D/Animation/list_w_all"; 
				chara2obj = ResLoad.ResourcesLoad( resource_name ) as GameObject;
				m_Model[(int)eModelType.WEAPON_SUB].SetAnimation( chara2obj );
				m_Model[(int)eModelType.WEAPON_SUB].PlayMotion( anime_name, 0.0f, true, false );
			}
		}

		// キャラモデル
		if( m_Model[(int)eModelType.SOLDIER] != null ){
			// chara_ok_flag goes to SetCameraAnim. It is 0 for no soldier, 2 for a soldier with no
			// weapon param, and 1 once any weapon model is combined. A soldier whose weapon param
			// has no loaded model stays at 0.
			if( m_ParamWeapon == null )		chara_ok_flag = 2;

			if( m_Model[(int)eModelType.WEAPON_MAIN] != null ){
				// The main weapon goes to the soldier's "Rweapon" bone and the sub weapon to
				// "Lweapon".
				m_Model[(int)eModelType.SOLDIER].CombineModel( m_Model[(int)eModelType.WEAPON_MAIN], "Rweapon" );
				chara_ok_flag = 1;
			}
			if( m_Model[(int)eModelType.WEAPON_SUB] != null ){
				m_Model[(int)eModelType.SOLDIER].CombineModel( m_Model[(int)eModelType.WEAPON_SUB], "Lweapon" );
				chara_ok_flag = 1;
			}

			Vector3	pos;
			Vector3	rot;
			Vector3	scale;
			if( m_ParamWeapon == null ){
				pos = m_ModelPosData[weapon_type,3];
			}else{
				pos = m_ModelPosData[weapon_type,0];
			}
			rot		= Vector3.zero;
			scale	= Vector3.one;
			if( m_DispBgFg == true ){
				// Height offsets apply only with m_DispBgFg. Example: a weaponless soldier takes y
				// 0.19 from column 3; size 0 with WOMAN lowers it by 0.125 to 0.065. Size 1 MAN
				// raises it by 0.065, and any other size with MAN raises it by 0.130.
				int height = m_ParamChara.GetParam( ParamChara.CHARA_SIZE );
				ECharaKind sex = (ECharaKind)m_ParamChara.GetParam( (int)BattleDefine.eCharDataColumn.CHARA_KIND );
				if( height == 0 ){
					if ( sex == ECharaKind.MAN ){
						// 標準
					}
					if ( sex == ECharaKind.WOMAN ){
						pos.y -= 0.125f;
					}
				}else if( height == 1 ){
					if ( sex == ECharaKind.MAN ){
						pos.y += 0.065f;	// 巨人
					}
					if ( sex == ECharaKind.WOMAN ){
						pos.y -= 0.033f;
					}
				}else{
					if ( sex == ECharaKind.MAN ){
						pos.y += 0.130f;	// 小人
					}
					if ( sex == ECharaKind.WOMAN ){
						pos.y += 0.000f;
					}
				}
				if( m_ParamWeapon != null ){
					rot_scale_index = 0;
				}else{
					rot_scale_index = 2;
				}
				rot		= m_CharaRotScale[weapon_type,rot_scale_index];
				scale	= m_CharaRotScale[weapon_type,rot_scale_index+1];
			}
			m_Model[(int)eModelType.SOLDIER].transform.position = pos;
			m_Model[(int)eModelType.SOLDIER].transform.eulerAngles = rot;
			m_Model[(int)eModelType.SOLDIER].transform.localScale = scale;
			m_Model[(int)eModelType.SOLDIER].Visible = true;
			
			// アニメーション再生(キャラ)
			if( m_ParamWeapon != null ){
				// The clip set depends on the weapon param, not on loaded weapon models; the clip
				// inside it is chosen by weapon kind.
				resource_name = "3D/Animation/list_chara_all"; 
				anime_name = m_CharaMotionName1[weapon_type]; 
			}else{
				resource_name = "3D/Animation/list_chara2_all"; 
				anime_name = m_CharaMotionName2[weapon_type]; 
			}
			chara2obj = ResLoad.ResourcesLoad( resource_name ) as GameObject;
			m_Model[(int)eModelType.SOLDIER].SetAnimation( chara2obj );
			m_Model[(int)eModelType.SOLDIER].PlayMotion( anime_name, 0.0f, true, false );
		}

		// カメラアニメセットアップ
		m_CamAnim.InitStart( m_CamAnimeName, m_CamAnimePathName[0], "" );
		m_CamAnim.SetCameraAnim( chara_ok_flag, null, 0.0f, false );
		m_CamAnim.SetParentRoot( Vector3.zero, Vector3.zero );
	}

	// 2D表示初期化
	private void Setup2D()
	{
		// With a weapon, the spirit name control shows the weapon's GetShortName and the detail
		// control shows the spirit's info text. The background image index is derived from the
		// weapon rarity.
		if( m_ParamWeapon != null ){
			int SpiritIndex = m_ParamWeapon.GetParam( ParamWeapon.SPIRIT_NO );
			ParamSpirit SpiritParam = ParamCommon.GetSpirit(SpiritIndex);
			m_InfoView.GetUnit( LABEL_UNIT_BASE , true).SetTextCtrlTextData( LABEL_TEXT_SPIRIT_NAME, m_ParamWeapon.GetShortName() );
			m_InfoView.GetUnit( LABEL_UNIT_BASE , true).SetTextCtrlTextData( LABEL_TEXT_SPIRIT_DETAIL, SpiritParam.GetInfoText() );

			int DataAddress = ImageIdPurser.Instance.GetRareToIdx(m_ParamWeapon.GetParam( ParamWeapon.RARITY ), ImageIdPurser.TypeId.ID_WEAPON);
			m_InfoView.GetUnit( LABEL_UNIT_BASE , true).SetImageCtrlNo( LABEL_IMAGE_BACK_GROUND, DataAddress );
		}

		if( m_ParamChara != null ){
			m_InfoView.GetUnit( LABEL_UNIT_BASE , true).SetTextCtrlTextData( LABEL_TEXT_CHARA_NAME, m_ParamChara.GetName() );
			m_InfoView.GetUnit( LABEL_UNIT_BASE , true).SetTextCtrlTextData( LABEL_TEXT_CHARA_DETAIL, m_ParamChara.GetInfoText() );
		}
	}

	// キャラ顔モデル処理
	private int				m_ModelFaceAnimeFrm = -1;
	/// <summary>
	/// Called every WAIT frame while a soldier exists, and it toggles face bones by scale. The
	/// counter starts at -1, so the first call rolls a new interval.
	/// </summary>
	private void ContCharaFaceModel()
	{
		Transform animeobj1 = m_Model[(int)eModelType.SOLDIER].GetBone( "face1" );
		Transform animeobj2 = m_Model[(int)eModelType.SOLDIER].GetBone( "face2" );
		Transform animeobj3 = m_Model[(int)eModelType.SOLDIER].GetBone( "face3" );
		Transform animeobj4 = m_Model[(int)eModelType.SOLDIER].GetBone( "face4" );

		if( m_ModelFaceAnimeFrm <= 0 ){
			m_ModelFaceAnimeFrm = MathUtil.RandNextInt(90)+15;	// 15-105Frmごとにパチパチ
		}
		// Example: a roll of 20 counts down frame by frame; at 2, 1 and 0 the eyes-closed bone is
		// shown. The next call after 0 rolls again, so each blink lasts three frames.
		m_ModelFaceAnimeFrm--;
		if( m_ModelFaceAnimeFrm < 3 ){
			if( animeobj1 != null )		animeobj1.localScale = new Vector3( 0.0f, 0.0f, 0.0f);	// Faceのみ
			if( animeobj2 != null )		animeobj2.localScale = new Vector3( 1.0f, 1.0f, 1.0f);	// Eye閉じ
		}else{
			if( animeobj1 != null )		animeobj1.localScale = new Vector3( 1.0f, 1.0f, 1.0f);	// Face
			if( animeobj2 != null )		animeobj2.localScale = new Vector3( 0.0f, 0.0f, 0.0f);	// Eye閉じ
		}
		// face3 and face4 are hidden on every frame.
		if( animeobj3 != null )		animeobj3.localScale = new Vector3( 0.0f, 0.0f, 0.0f);
		if( animeobj4 != null )		animeobj4.localScale = new Vector3( 0.0f, 0.0f, 0.0f);
	}

	// モデル更新
	private void ContModelUpdate()
	{
		int weapon_type = (int)eWeaponKind.SWORD;
		
		if( m_ParamWeapon != null ){
			weapon_type = m_ParamWeapon.GetParam( ParamWeapon.KIND );
		}else{
			for( int i=0; i<7; i++ ){
				if( m_ParamChara.GetWeaponSkill( i ) > 0 ){
					weapon_type = i;
					break;
				}
			}
		}

		// キャラローテーション処理
		float	touchx, touchy;
		// A new touch only records x, so the drag's first frame cannot jump by the distance from
		// the previous drag.
		if( GameInput.GetTouchStart( out touchx, out touchy ) == true ){	// タッチ開始
			m_TouchPosX = touchx;
		}else if( GameInput.GetTouchNow( out touchx, out touchy ) == true ){		// タッチ中
			float dif_x = touchx - m_TouchPosX;
			m_TouchPosX = touchx;
			
			// Example: a drag from x 100 to 160 gives 60 * 0.3 = 18, and yaw 0 becomes -18. That
			// wraps to 342. One wrap keeps the range only while a single frame turns less than 360
			// degrees.
			m_ModelRotY -= dif_x * 0.3f;
			if( m_ModelRotY < 0.0f ){
				m_ModelRotY += 360.0f;
			}
			if( m_ModelRotY >= 360.0f ){
				m_ModelRotY -= 360.0f;
			}
		}
		// Rotation x and z come from column 0 of m_CharaRotScale, and y is replaced by the drag
		// yaw.
		if( m_Model[(int)eModelType.SOLDIER] != null ){
			Vector3	rot	= m_CharaRotScale[weapon_type,0];
			rot.y = m_ModelRotY;
			m_Model[(int)eModelType.SOLDIER].transform.eulerAngles = rot;
		}
	}

	// ループ処理
	// trueで終了
	public bool ContMain()
	{
		// Returns true on every call once FINISH has seen the fade complete.
		bool	FinishFg = false;
		switch( m_MainStep )
		{
		case eMainStep.INIT:
			m_DispFinishFg = false;
			m_MainStep++;
		    break;
		case eMainStep.LOAD_TEX_ASSET:
			if( ContTexAssetLoad() ){
				m_MainStep++;
			}
		    break;
		case eMainStep.LOAD_SPIRIT:
			if( ContSpiritModelLoad() ){
				m_MainStep++;
			}
		    break;
		// Both weapon steps share this case; ContWeaponModelLoad reads m_MainStep to tell main
		// from sub.
		case eMainStep.LOAD_WEAPON1:
		case eMainStep.LOAD_WEAPON2:
			if( ContWeaponModelLoad() ){
				m_MainStep++;
			}
		    break;
		case eMainStep.LOAD_SOLDIER:
			if( ContSoldierModelLoad() ){
				m_MainStep++;
			}
		    break;
		// Placement and animation run once, after every load step has finished or been skipped.
		case eMainStep.INIT_MODEL:
			InitModelStart();
			m_MainStep++;
		    break;
		case eMainStep.SETUP2D:
			Setup2D();
			m_MainStep++;
			// Fades in only if the screen is currently faded out.
			if( Fader.ChkFadeOut()) {
				Fader.StartFadeIn();	// フェード開始
			}
		    break;
		case eMainStep.WAIT:
			if( m_Model[(int)eModelType.SOLDIER] != null ){
				ContCharaFaceModel();	// まばたき表情アニメ
			}
			ContModelUpdate();	// ローテーションとか
			m_CamAnim.Update();
			
			// The touch list is cleared before the view updates and draws, and the manager updates
			// after them.
			m_TouchManager.TouchCheckListClear();
		    m_InfoView.Update( AppEnv.GetFrameSec(), false );
		    m_InfoView.Draw( false );
			m_TouchManager.Update();
			
			// Re-checking WAIT stops a second increment when the back button has already moved the
			// step on this frame, which would skip FADE_OUT_START.
			if( m_MainStep == eMainStep.WAIT && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() ) {
				m_MainStep++;
			}
		    break;
		// Lasts one frame: it starts the fast fade and keeps drawing the panel.
		case eMainStep.FADE_OUT_START:
		    m_InfoView.Update( AppEnv.GetFrameSec(), false );
		    m_InfoView.Draw( false );
			Fader.StartFadeOutFast();	// フェード高速
			m_MainStep++;
		    break;
		case eMainStep.FINISH:
			// The panel keeps updating and drawing until the fade-out completes; only then is
			// SetFinish called.
			if( Fader.ChkFadeOut()) {
				if( m_DispFinishFg == false ){
					m_DispFinishFg = true;
					SetFinish();
				}
				FinishFg = true;
			}else{
			    m_InfoView.Update( AppEnv.GetFrameSec(), false );
			    m_InfoView.Draw( false );
			}
		    break;
		}
		return( FinishFg );
	}

	/// <summary>
	/// True from the frame SetFinish has run until the next INIT step.
	/// </summary>
	public bool ChkDispFinish()
	{
		return( m_DispFinishFg );
	}

	// DEBUGGUI表示
	public void ContGuiMain()
	{
	}
}
