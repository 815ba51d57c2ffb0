/*
 * Drives the 3D models for a village equipment screen, in one of two modes. The cut-in demo mode
 * is started by LoadDirModel and loads a spirit, up to two weapons and a body; the character mode
 * loads the weapons and the body only. ContMain is meant to be called once per frame: it advances
 * whichever load state machine is active, one asset per step, and once both reach INIT_MODEL it
 * places the models, starts motions and the camera and sets m_IsLoaded. From then on
 * ContModelDirUpdate runs the per-frame countdowns for the spirit, effects, sound effect, face
 * bones, motion looping and touch skip. The SetFinish methods delete the models and reset the
 * state the other methods read.
 */
using UnityEngine;
using LanbeTix;

public class VillageEquipModel {
	/// <summary>
	/// Used in InitCamera as the character camera's field of view, 30 degrees, not as a time.
	/// </summary>
	const float DIR_MAX_SEC = 30.0f;	// カメラアニメキー時間[sec]
	const float	DIR_MIN_SEC = 1.0f;		// カメラアニメキー時間[sec]
	/// <summary>
	/// Effect spawned at the spirit model's position when m_SpiritEffRestFrm reaches zero.
	/// </summary>
	const int DIR_SPIRIT_EFF_ID = 124; //原石のエフェクトID

	/// <summary>
	/// Slot indices into m_Model; the values also appear in weapon model names, e.g. "model_no_1"
	/// for WEAPON_MAIN.
	/// </summary>
	private enum eModelType{
		SPIRIT,
		WEAPON_MAIN,
		WEAPON_SUB,
		CHARA_BODY,
		BG,
		FINISH,
		NUM,
	}

	/// <summary>
	/// The steps are advanced with ++, so the order LOAD_WEAPON1, LOAD_WEAPON2, LOAD_SOLDIER,
	/// INIT_MODEL must stay as declared; IsLoading also relies on INIT through INIT_MODEL being
	/// contiguous.
	/// </summary>
	private enum eCharaLoadStep{
		NONE,
		INIT,
		LOAD_WEAPON1,
		LOAD_WEAPON2,
		LOAD_SOLDIER,
		INIT_MODEL,
		FINISH,
		NUM,
	}
	
	/// <summary>
	/// Same ordering rule as eCharaLoadStep, with an extra LOAD_SPIRIT step between INIT and
	/// LOAD_WEAPON1.
	/// </summary>
	private enum eDirInitStep{
		NONE,
		INIT,
		LOAD_SPIRIT,
		LOAD_WEAPON1,
		LOAD_WEAPON2,
		LOAD_SOLDIER,
		INIT_MODEL,
		FINISH,
		NUM
	}

	private VillageEquipMain	m_EquipMain;
	/// <summary>
	/// Holds one model per eModelType slot; a null entry means that part is absent or not loaded,
	/// and every user null-checks the optional slots.
	/// </summary>
	private int         m_CntStep = -1;

	private Model[]		m_Model;
	private CameraAnimeController m_CamAnim;
	/// <summary>
	/// Indexed by weapon kind (m_WeaponKind, 0 to 6) through CameraAnimeController.SetCameraAnim.
	/// </summary>
	private string[]	m_CamAnimeName =
	{
		"ew_cam03",	//ax
		"ew_cam02",	//sword
		"ew_cam01",	//dagger
		"ew_cam06",	//hammer
		"ew_cam01",	//staff
		"ew_cam04",	//bow
		"ew_cam01",	//harp
	};

	private string[]	m_CamAnimePathName =
	{
		"3D/Animation/anim/ew/",
	};
	private GameObject m_ObjCamera = null;

	private string[]	m_ModelAnimePathName =
	{
		"3D/Animation/ew_chara_all",
	};
	/// <summary>
	/// Row is the weapon kind; column 0 is the demo intro clip and column 1 the clip that loops
	/// after it.
	/// </summary>
	private string[,]	m_ModelAnimeName =
	{
		{"ew_cb03","ew_cb03_loop","ew_ch03","ew_ch03_loop"},
		{"ew_cb02","ew_cb02_loop","ew_ch02","ew_ch02_loop"},
		{"ew_cb01","ew_cb01_loop","ew_ch01","ew_ch01_loop"},
		{"ew_cb06","ew_cb06_loop","ew_ch06","ew_ch06_loop"},
		{"ew_cb01","ew_cb01_loop","ew_ch01","ew_ch01_loop"},
		{"ew_cb04","ew_cb04_loop","ew_ch04","ew_ch04_loop"},
		{"ew_cb01","ew_cb01_loop","ew_ch01","ew_ch01_loop"},
	};

	/// <summary>
	/// Row is the weapon kind; column 0 is the delay in frames before the character effects spawn,
	/// and columns 1 to 3 are effect IDs where -1 means none. Example: sword waits 124 frames, then
	/// spawns 200 and 201.
	/// </summary>
	private int[,]	m_CharaEffParam =
	{
		{135,202,203,-1},	//ax
		{124,200,201,-1},	//sword
		{140,196,198,199},	//dagger
		{110,206,207,-1},	//hammer
		{140,196,198,199},	//staff
		{125,204,205,-1},	//bow
		{140,196,198,199},	//harp
	};

	/// <summary>
	/// Row is the weapon kind; columns 0-2 are position, 3-5 Euler angles, 6-8 scale, 9 the delay
	/// in seconds before the spirit is enabled, and 10 the delay before its effect spawns.
	/// </summary>
	private float[,] m_ModelSpiritData =
	{
		{2.2f,1.2f,-0.30f,15,330,0,0.95f,0.95f,0.95f,6.67f,6.67f},	//ax
		{1.8f,1.2f,-0.15f, 15,330,0,0.95f,0.95f,0.95f,5.43f,5.43f},	//sword
		{1.8f,1.2f,-0.60f, 15,330,0,0.95f,0.95f,0.95f,6.83f,6.83f},	//dagger
		{1.7f,1.2f,-0.20f, 15,330,0,0.95f,0.95f,0.95f,4.87f,4.87f},	//hammer
		{2.2f,1.2f,-1.10f, 15,330,0,0.95f,0.95f,0.95f,2,2},			//staff
		{1.9f,1.2f,0.0f , 15,330,0,0.95f,0.95f,0.95f,6.20f,6.2f},	//bow
		{2.2f,1.2f,-1.10f, 15,330,0,0.95f,0.95f,0.95f,6.83f,6.83f},	//harp
	};

	private string[] m_ModelBgPathName =
	{
		"3D/VillageObject/vo_ew_bg/vo_ew_bg",
	};

	/// <summary>
	/// Indexed by m_WeaponKind when InitModelStart queues the demo sound effect.
	/// </summary>
	private VillageSoundMain.eSeType[] m_SeTable =
	{
		VillageSoundMain.eSeType.EQ_WEAPON_AXE,		//axe
		VillageSoundMain.eSeType.EQ_WEAPON_SWORD,	//sowrd
		VillageSoundMain.eSeType.EQ_WEAPON_SHIELD,	//sheld
		VillageSoundMain.eSeType.EQ_WEAPON_BOW,		//bow
		VillageSoundMain.eSeType.EQ_WEAPON_SHIELD,	//reed
		VillageSoundMain.eSeType.EQ_WEAPON_HAMMER,	//hammer
		VillageSoundMain.eSeType.EQ_WEAPON_SHIELD,	//staff
	};

	/// <summary>
	/// Holds the effects created from columns 1 to 3 of m_CharaEffParam, at indices 0 to 2, so they
	/// can be deleted on skip or finish.
	/// </summary>
	private EffectObject[] m_CharaEffect;
	private Quaternion m_EffectRot;

	private int m_SelWeaponNo = -1;
	private int m_SelCharaNo = -1;
	private int m_WeaponKind = -1;

	/// <summary>
	/// Frame countdowns; the action fires only on the frame a counter reaches exactly zero, and -1
	/// means inactive.
	/// </summary>
	private int m_SpiritDispRestFrm = -1;
	private int m_SpiritEffRestFrm = -1;
	private int m_ModelFaceAnimeFrm = -1;

	private int m_CharaEffRestFrm = -1;

	/// <summary>
	/// ID returned by PlaySe, kept so a skip can stop the sound; -1 when nothing is playing.
	/// </summary>
	private int m_SeRequest_Id = -1;
	/// <summary>
	/// Frames left before the queued sound effect plays; -1 when none is queued.
	/// </summary>
	private int m_SeRequest_Frame = -1;
	private VillageSoundMain.eSeType m_SeRequest_SeType = VillageSoundMain.eSeType.NUM;

	/// <summary>
	/// False while the one-shot intro motion plays; set true once the loop clip starts, which also
	/// blocks further skip requests.
	/// </summary>
	private bool m_CharaMotLoopFg;
	private bool m_DirSkipPossFg;
	private bool m_IsDirSkip;
	/// <summary>
	/// Set by a touch and consumed at the start of the next ContModelDirUpdate.
	/// </summary>
	private bool m_DirSkipToWait;

	private eDirInitStep m_DirInitStep;
	private eCharaLoadStep m_CharaLoadStep;

	private bool m_IsLoaded;
	private bool m_IsLoadFailed;

	public VillageEquipModel( VillageEquipMain main ){	
		m_EquipMain   = main;
		m_Model       = new Model[ (int)eModelType.NUM ];
		m_CamAnim     = m_EquipMain.Main.MapModel.CamAnimeCont;
		m_ObjCamera   = null;

		// 28 entries divided by 7 weapon rows gives 4 slots.
		m_CharaEffect = new EffectObject[ m_CharaEffParam.Length / 7 ];
		// An all-zero quaternion is passed as the rotation for every effect created here.
		m_EffectRot = new Quaternion( 0.0f, 0.0f, 0.0f, 0.0f );
		for( int i = 0; i < m_CharaEffect.Length; i++ ){
			m_CharaEffect[i] = null;
		}

		m_CharaLoadStep    = eCharaLoadStep.NONE;
		m_DirInitStep      = eDirInitStep.NONE;
		m_SelWeaponNo      = -1;
		m_SelCharaNo       = -1;
		m_WeaponKind       = -1;
		m_SeRequest_Id     = -1;
		m_SeRequest_Frame  = -1;
		m_SeRequest_SeType = VillageSoundMain.eSeType.NUM;
		m_DirSkipPossFg    = false;
		m_IsDirSkip        = false;
		m_IsLoaded         = false;
		m_IsLoadFailed     = false;
		m_DirSkipToWait    = false;
	}

	public int SelWeaponNo{
		get{ return m_SelWeaponNo; }
		set{ m_SelWeaponNo = value; }
	}
	public int SelCharaNo{
		get{ return m_SelCharaNo; }
		set{ m_SelCharaNo = value; }
	}
	public bool CharaMotLoopFg{
		get{ return m_CharaMotLoopFg; }
		set{ m_CharaMotLoopFg = value; }
	}
	public bool DirSkipPossFg{
		get{ return m_DirSkipPossFg; }
		set{ m_DirSkipPossFg = value; }
	}
	public bool DirSkipToWait{
		get{ return m_DirSkipToWait; }
	}
	public bool IsDirSkip{
		get{ return m_IsDirSkip; }
	}
	public bool IsLoaded{
		get{ return m_IsLoaded; }
	}
	/// <summary>
	/// True while either state machine sits between INIT and INIT_MODEL, i.e. after a load is
	/// requested and before FINISH.
	/// </summary>
	public bool IsLoading{
		get{ return ( ( m_DirInitStep >= eDirInitStep.INIT && m_DirInitStep <= eDirInitStep.INIT_MODEL ) ||
					  ( m_CharaLoadStep >= eCharaLoadStep.INIT && m_CharaLoadStep <= eCharaLoadStep.INIT_MODEL ) );	}
	}
	public bool IsLoadFailed{
		get{ return m_IsLoadFailed; }
	}
	public bool IsSetDirModel{
		get{ return ( m_DirInitStep != eDirInitStep.NONE ); }
	}
	public bool IsSetCharaModel{
		get{ return ( m_CharaLoadStep != eCharaLoadStep.NONE ); }
	}
	/// <summary>
	/// Runs the update only after a load finishes, so it never touches a missing body model; each
	/// load method does nothing while its step is NONE or FINISH.
	/// </summary>
	public void ContMain()
	{
		if( m_IsLoaded ){ ContModelDirUpdate(); }

		ContCharaModelLoad();
		ContDirModelLoad();
	}
	/// <summary>
	/// Full reset. It deletes every model and effect, hides the character camera through a zero
	/// culling mask, and clears all selection, step and flag fields.
	/// </summary>
	public void SetFinish()
	{
		for( int i = 0; i < m_Model.Length; i++ ){
			Model.Delete( m_Model[i] );
			m_Model[i] = null;
		}

		for( int i = 0; i < m_CharaEffect.Length; i++ ){
			if( m_CharaEffect[i] != null ){
				EffectManager.DeleteEffect( m_CharaEffect[i] );
				m_CharaEffect[i] = null;
			}
		}

		// Assumes a "EquipCharaCamera" object exists in the scene; Find returns null otherwise.
		GameObject objCamera = GameObject.Find( "EquipCharaCamera" );
		objCamera.GetComponent<Camera>().cullingMask = 0;

		m_CharaLoadStep    = eCharaLoadStep.NONE;
		m_DirInitStep      = eDirInitStep.NONE;
		m_SelWeaponNo      = -1;
		m_SelCharaNo       = -1;
		m_WeaponKind       = -1;
		m_SeRequest_Id     = -1;
		m_SeRequest_Frame  = -1;
		m_SeRequest_SeType = VillageSoundMain.eSeType.NUM;
		m_DirSkipPossFg    = false;
		m_IsDirSkip        = false;
		m_IsLoaded         = false;
		m_IsLoadFailed     = false;
		m_DirSkipToWait    = false;
	}
	
	//============================================================================
	//! キャラモデル読み込み処理
	//============================================================================
	public void ContCharaModelLoad()
	{
		switch( m_CharaLoadStep ){
			case eCharaLoadStep.INIT:
				// Deletes models left over from a previous load, so every slot starts empty.
				for( int i = 0; i < m_Model.Length; i++ ){
					Model.Delete( m_Model[i] );
					m_Model[i] = null;
				}

				m_CharaLoadStep++;
				break;

			case eCharaLoadStep.LOAD_WEAPON1 :
			case eCharaLoadStep.LOAD_WEAPON2 :
				// With no weapon selected, both weapon steps are skipped and loading goes straight
				// to the body.
				if( m_SelWeaponNo == -1 ){
					m_CharaLoadStep = eCharaLoadStep.LOAD_SOLDIER;
				} else {
					if( ContWeaponModelLoad() ){
						m_CharaLoadStep++;
					}
				}
				break;

			case eCharaLoadStep.LOAD_SOLDIER :
				if( ContSoldierModelLoad() ){
					m_CharaLoadStep++;
				}
				break;
			
			case eCharaLoadStep.INIT_MODEL :
				// Runs after the weapon and body steps, so the body slot is filled when
				// InitModelStart reads it.
				InitModelStart();
				m_CharaLoadStep = eCharaLoadStep.FINISH;
				m_IsLoaded = true;
				break;
		}
	}
	/// <summary>
	/// Deletes the character-mode models, hides the character camera and sets m_IsLoaded to false
	/// so ContMain stops updating.
	/// </summary>
	public void SetFinishCharaModel()
	{
		for( int i = 0; i < m_Model.Length; i++ ){
			Model.Delete( m_Model[i] );
		}

		GameObject objCamera = GameObject.Find( "EquipCharaCamera" );
		objCamera.GetComponent<Camera>().cullingMask = 0;

		m_CharaLoadStep = eCharaLoadStep.NONE;
		m_IsLoaded = false;
	}
	//============================================================================
	//! カットインデモモデル読み込み処理（キャラ、武器アセット）
	//! weapon_no  : 武器ListNo
	//! chara_no   : キャラListNo
	//============================================================================
	public void LoadDirModel( int chara_no, int weapon_no )
	{
		// Either index at -1 leaves all state untouched and starts no load.
		if( chara_no == -1 ){ return; }
		if( weapon_no == -1 ){ return; }

		m_SelCharaNo		= chara_no;
		m_SelWeaponNo		= weapon_no;
		// Parameter 2 of the weapon becomes the weapon kind, which is used as the row index into
		// every per-weapon table, so it must be 0 to 6.
		m_WeaponKind		= ComUser.GetWeaponListNoToParamWeapon(m_SelWeaponNo).GetParam(2);
		m_DirInitStep = eDirInitStep.INIT;

		// Clears the character-mode machine so ContCharaModelLoad stays idle while the demo loads.
		m_CharaLoadStep  = eCharaLoadStep.NONE;
		m_DirSkipPossFg  = false;
		m_IsDirSkip      = false;
		m_IsLoaded       = false;
	}

	//============================================================================
	//! デモモデル読み込み処理
	//============================================================================
	public void ContDirModelLoad()
	{
		switch( m_DirInitStep ){
			case eDirInitStep.INIT:
				//モデルの破棄
				for( int i = 0; i < m_Model.Length; i++ ){
					Model.Delete( m_Model[i] );
					m_Model[i] = null;
				}
				m_DirInitStep++;
				break;

			case eDirInitStep.LOAD_SPIRIT :
				if( ContSpiritModelLoad() ){
					m_DirInitStep++;
				}
				break;

			case eDirInitStep.LOAD_WEAPON1 :
			case eDirInitStep.LOAD_WEAPON2 :
				if( ContWeaponModelLoad() ){
					m_DirInitStep++;
				}
				break;

			case eDirInitStep.LOAD_SOLDIER :
				if( ContSoldierModelLoad() ){
					m_DirInitStep++;
				}
				break;

			case eDirInitStep.INIT_MODEL :
				InitModelStart();
				m_DirInitStep = eDirInitStep.FINISH;
				m_IsLoaded = true;
				break;
		}
	}
		
	/// <summary>
	/// Besides deleting the demo models and clearing its flags, asks the resource manager to unload
	/// assets no longer referenced.
	/// </summary>
	public void SetFinishDirModel()
	{
		for( int i = 0; i < m_Model.Length; i++ ){
			Model.Delete( m_Model[i] );
			m_Model[i] = null;
		}
		m_DirInitStep = eDirInitStep.NONE;
		m_DirSkipPossFg = false;
		m_IsDirSkip     = false;
		m_IsLoaded      = false;
		ResourceManager.Instance.UnloadUnusedAssets();
	}
	
	//============================================================================
	//! 原石のモデル読み込み
	//============================================================================
	private bool ContSpiritModelLoad()
	{
		GameObject objData;
		string asset_path;
		int spirit_no = -1;

		// Parameter 5 of the selected weapon gives the spirit number; zero or less means there is
		// no spirit, and the step completes with an empty slot.
		spirit_no = ComUser.GetWeaponListNoToParamWeapon( m_SelWeaponNo ).GetParam( 5 );
		if( spirit_no <= 0 ){	//スピリットが装備されていない
			m_Model[0] = null;	//空のモデル
			return true;
		}

		//モデルを読みに行く
		asset_path = ParamCommon.GetSpirit( spirit_no ).GetAssetFileName();
		// Result 1 builds the model, hidden and disabled until its countdown; 2 ends the step with
		// no model; 3 sets the failure flag; any other value shows the loading icon. Every case
		// but 1 and 2 returns false, so the same step runs again next frame.
		switch( AssetBundleData.ContReadReq( asset_path ) ){
			case 1:
				asset_path = ParamCommon.GetSpirit( spirit_no ).GetResourceFileName();
				objData = AssetBundleData.InitData( asset_path ) as GameObject;
				m_Model[0] = Model.Create( objData, "mod_spirit" );
				m_Model[0].Layer = 16;
				m_Model[0].Enable = false;
				m_Model[0].Visible = false;
				return true;
			case 3:
				m_IsLoadFailed = true;
				break;
			case 2:
				return true;
			default:
				ComDispIcon.Instance.SetDispLoadingReq();
				break;
		}

		return false;
	}

	//============================================================================
	//! 武器のモデル読み込み
	//============================================================================
	private bool ContWeaponModelLoad()
	{
		GameObject	objData;
		int weapon_no = -1;
		int asset_type = ( int )eModelType.WEAPON_MAIN;

		// The main-hand pass, in either mode, reads weapon parameter 6 into WEAPON_MAIN; the other
		// pass reads parameter 7 into WEAPON_SUB.
		if( m_DirInitStep     == eDirInitStep.LOAD_WEAPON1 ||	//右手用のモデル読み込み
			m_CharaLoadStep == eCharaLoadStep.LOAD_WEAPON1 ){
			weapon_no = ComUser.GetWeaponListNoToParamWeapon( m_SelWeaponNo ).GetParam( 6 );
			asset_type = ( int )eModelType.WEAPON_MAIN;
		} else {	//左手用のモデル読み込み
			weapon_no = ComUser.GetWeaponListNoToParamWeapon( m_SelWeaponNo ).GetParam( 7 );
			asset_type = ( int )eModelType.WEAPON_SUB;
		}

		// A negative model number completes the step with that slot left empty.
		if( weapon_no < 0 ){	//武器が装備されていない
			m_Model[asset_type] = null;	//空のモデル
			return true;
		}

		//モデルを読みに行く
		switch( AssetBundleData.ContReadWeaponModelReq( weapon_no ) ){
			case 1:
				objData = AssetBundleData.InitWeaponModelData( weapon_no ) as GameObject;
				m_Model[asset_type] = Model.Create( objData, "model_no_" + asset_type.ToString() );
				m_Model[asset_type].Layer = 16;
				m_Model[asset_type].Enable = true;
				m_Model[asset_type].Visible = false;

				return true;
			case 3:
				m_IsLoadFailed = true;
				break;
			case 2:
				return true;
			default:
				ComDispIcon.Instance.SetDispLoadingReq();
				break;
		}
		return false;
	}

	//============================================================================
	//! キャラクターのモデル
	//============================================================================
	private bool ContSoldierModelLoad()
	{
		GameObject	objData;
		int body_asset_no = -1;
		// The body asset is chosen from the weapon kind together with parameter 8 of the
		// character.
		int equip_no = ComUser.GetCharaListNoToParamChara( m_SelCharaNo ).GetParam( 8 );
		body_asset_no = ParamCommon.GetCharaBodyOffset( m_WeaponKind, equip_no );

		switch( AssetBundleData.ContReadReq( ComResources.GetSoldierAssetBundleKind(), body_asset_no ) ){
			case 1:
				objData = AssetBundleData.InitData( ComResources.GetSoldierAssetBundleKind(), body_asset_no ) as GameObject;
				m_Model[(int)eModelType.CHARA_BODY] = Model.Create( objData, "model_body" );
				m_Model[(int)eModelType.CHARA_BODY].Layer = 16;
				m_Model[(int)eModelType.CHARA_BODY].Enable = true;
				m_Model[(int)eModelType.CHARA_BODY].Visible = false;

				return true;
			case 3:
				m_IsLoadFailed = true;
				break;
			// Unlike the spirit and weapon loads, result 2 does not finish this step, so the
			// machine waits until the body reports 1.
			case 2:
				break;
			default:
				ComDispIcon.Instance.SetDispLoadingReq();
				break;
		}
		return false;
	}

	/// <summary>
	/// Picks the body motion for the active mode; the demo is checked first, so it wins if both
	/// steps are set.
	/// </summary>
	private void InitCharaMotion()
	{
		m_CharaEffRestFrm = -1;
		GameObject objData;
		if( m_DirInitStep != eDirInitStep.NONE ){
			objData = ResLoad.ResourcesLoad( m_ModelAnimePathName[0] ) as GameObject;
			m_Model[(int)eModelType.CHARA_BODY].SetAnimation( objData );
			// Plays the intro clip (column 0) without looping and starts the character effect
			// countdown from column 0 of m_CharaEffParam.
			m_Model[(int)eModelType.CHARA_BODY].PlayMotion( m_ModelAnimeName[m_WeaponKind, 0], 0.0f, false, false );

			m_CharaEffRestFrm = m_CharaEffParam[m_WeaponKind,0];
			m_CharaMotLoopFg = false;

		} else if( m_CharaLoadStep != eCharaLoadStep.NONE ){
			string[] motion_name;
			int mot_no;

			// 武器ありなら0
			// なしなら102
			if( m_SelWeaponNo != -1 ){
				mot_no = 0;
			} else {
				mot_no = 102;
			}
			objData = ResLoad.ResourcesLoad( BattleDefine.S_CHARA_DATA[ m_WeaponKind ].motionFile ) as GameObject;
			m_Model[(int)eModelType.CHARA_BODY].SetAnimationWithGetClipList( out motion_name, objData );
			m_Model[(int)eModelType.CHARA_BODY].PlayMotion( motion_name[mot_no], 0.20f, false, false );
			m_Model[(int)eModelType.CHARA_BODY].IsLoop = true;
		}
	}

	/// <summary>
	/// The demo branch hides the character camera and drives the main camera through the animation
	/// for this weapon kind. The character branch shows the character camera and places it in front
	/// of the body.
	/// </summary>
	private void InitCamera()
	{
		if( m_DirInitStep != eDirInitStep.NONE ){
			GameObject objCamera = GameObject.Find( "EquipCharaCamera" );
			objCamera.GetComponent<Camera>().cullingMask = 0;

			m_ObjCamera = GameObject.Find( "Main Camera" );

			// カメラアニメーション初期化
			m_CamAnim.InitStart( m_CamAnimeName, m_CamAnimePathName[0], "eq" );
			m_CamAnim.SetCameraAnim( m_WeaponKind, null, 0, false );
			m_CamAnim.SetParentRoot( Vector3.zero, Vector3.zero );
		} else if( m_CharaLoadStep != eCharaLoadStep.NONE ){
			m_ObjCamera = GameObject.Find( "EquipCharaCamera" );
			// 196608 is 2^16 + 2^17, so this camera renders only layers 16 and 17, and the models
			// here are put on layer 16.
			m_ObjCamera.GetComponent<Camera>().cullingMask = 196608;
			
			m_ObjCamera.GetComponent<Camera>().transform.eulerAngles = new Vector3( 0.0f, 180.0f, 0.0f );
			m_ObjCamera.GetComponent<Camera>().fieldOfView = DIR_MAX_SEC;
			m_ObjCamera.GetComponent<Camera>().transform.localPosition = new Vector3( 0.0f, 0.64f, 2.5f );

			// When a "Waist" bone exists, it replaces the fixed position with the waist's local
			// position moved 3 units along z.
			Transform bip_waist = m_Model[(int)eModelType.CHARA_BODY].GetBone( "Waist" );
			if( bip_waist != null ){
				Vector3 position = bip_waist.localPosition;
				position.z += 3.0f;
				m_ObjCamera.GetComponent<Camera>().transform.localPosition = position;
			}
		}
	}

	/// <summary>
	/// Run once at the end of either load. It places the background, spirit and weapons, offsets
	/// the body by height, starts motion and camera, and queues the sound effect.
	/// </summary>
	private void InitModelStart()
	{
		Transform headBoneObj = m_Model[(int)eModelType.CHARA_BODY].GetBone( "face1" );
		Transform headBoneObj2 = m_Model[(int)eModelType.CHARA_BODY].GetBone( "face2" );
		GameObject objData;
		Vector3 pos = Vector3.zero;
		ECharaKind chara_kind;

		// The INIT steps clear this slot, so the background is rebuilt on every load.
		if( m_Model[(int)eModelType.BG] == null){
			objData = ResLoad.ResourcesLoad( m_ModelBgPathName[0] ) as GameObject;
			m_Model[(int)eModelType.BG] = Model.Create( objData, "model_bg" );
			m_Model[(int)eModelType.BG].Layer = 16;
			m_Model[(int)eModelType.BG].Enable = true;
		}
		if( m_Model[(int)eModelType.BG] != null ){
			m_Model[(int)eModelType.BG].transform.position			= new Vector3( 0.0f, 0.0f, 0.0f );
			m_Model[(int)eModelType.BG].transform.eulerAngles		= new Vector3( 0.0f, 0.0f, 0.0f );
			m_Model[(int)eModelType.BG].transform.localScale		= new Vector3( 1.0f, 1.0f, 1.0f );
		}

		if( m_Model[(int)eModelType.SPIRIT] != null ){
			int type = m_WeaponKind;
			m_Model[(int)eModelType.SPIRIT].transform.position = new Vector3( m_ModelSpiritData[type, 0],	m_ModelSpiritData[type, 1], m_ModelSpiritData[type, 2] );
			m_Model[(int)eModelType.SPIRIT].transform.eulerAngles = new Vector3( m_ModelSpiritData[type, 3],	m_ModelSpiritData[type, 4], m_ModelSpiritData[type, 5] );
			m_Model[(int)eModelType.SPIRIT].transform.localScale = new Vector3( m_ModelSpiritData[type, 6],	m_ModelSpiritData[type, 7], m_ModelSpiritData[type, 8] );
			m_Model[(int)eModelType.SPIRIT].Visible = true;
			// Seconds are turned into frames. Example: sword has 5.43 seconds, so at a frame rate
			// of 30 it gives (int)162.9 = 162 frames.
			m_SpiritDispRestFrm = ( int )( m_ModelSpiritData[type,9] * AppEnv.GetFrameRate() );
			m_SpiritEffRestFrm = ( int )( m_ModelSpiritData[type,10] * AppEnv.GetFrameRate() );
		} else {
			m_SpiritDispRestFrm = -1;
			m_SpiritEffRestFrm = -1;
		}
		
		if( m_Model[(int)eModelType.WEAPON_MAIN] != null ){
			// Attaches the weapons to the body's "Rweapon" and "Lweapon" bones before they are
			// shown.
			m_Model[(int)eModelType.CHARA_BODY].CombineModel( m_Model[(int)eModelType.WEAPON_MAIN], "Rweapon" );			
			m_Model[(int)eModelType.WEAPON_MAIN].Visible = true;
		}
		
		if( m_Model[(int)eModelType.WEAPON_SUB] != null ){
			m_Model[(int)eModelType.CHARA_BODY].CombineModel( m_Model[(int)eModelType.WEAPON_SUB], "Lweapon" );
			m_Model[(int)eModelType.WEAPON_SUB].Visible = true;
		}

		// Vertical offset chosen from character parameter 9 (height class 0, 1 or other) and
		// parameter 2 (kind). Example: class 1 with WOMAN gives y = -0.033.
		int height = ComUser.GetOwnerChara( m_SelCharaNo ).GetParamChara().GetParam( 9 );
		chara_kind = (ECharaKind)ComUser.GetOwnerChara( m_SelCharaNo ).GetParamChara().GetParam( 2 );
		if( height == 0 ){
			if( chara_kind == ECharaKind.MAN ){
				// なにもなし
			}
			if( chara_kind == ECharaKind.WOMAN ){
				pos.y -= 0.125f;
			}
		} else if( height == 1 ){
			if( chara_kind == ECharaKind.MAN ){
				pos.y += 0.065f;
			}
			if( chara_kind == ECharaKind.WOMAN ){
				pos.y -= 0.033f;
			}
		} else {
			if( chara_kind == ECharaKind.MAN ){
				pos.y += 0.130f;
			}
			if( chara_kind == ECharaKind.WOMAN ){
				pos.y = pos.y;
			}
		}
		m_Model[(int)eModelType.CHARA_BODY].Position = pos;
		m_Model[(int)eModelType.CHARA_BODY].Visible = true;

		// Must follow the body being positioned and shown, and precede InitCamera, which reads the
		// body's waist bone.
		InitCharaMotion();
		
		if( headBoneObj != null ){
			// Both face bones start hidden; ContModelDirUpdate then toggles the face3 and face4
			// bones instead.
			headBoneObj.localScale = Vector3.zero;
		}
		if( headBoneObj2 != null ){
			headBoneObj2.localScale = Vector3.zero;
		}

		InitCamera();

		m_SeRequest_SeType = m_SeTable[m_WeaponKind];
		// Delay in update frames before the weapon sound plays, 15 in standalone mode and 3
		// otherwise.
		if( AppEnv.ChkStandAlone() ){
			m_SeRequest_Frame = 15;
		} else {
			m_SeRequest_Frame = 3;
		}
	}
	
	//============================================================================
	//! Update
	//============================================================================
	private void ContModelDirUpdate()
	{
		Transform headBoneObj = m_Model[(int)eModelType.CHARA_BODY].GetBone( "face3" );
		Transform headBoneObj2 = m_Model[(int)eModelType.CHARA_BODY].GetBone( "face4" );
	
		// A skip jumps the body to the loop clip and resets the camera time rate to 1. It removes
		// character effects and cancels their countdown, and stops the sound effect. The spirit
		// counters are set to 1 so the decrements below bring them to zero this same frame.
		if( m_DirSkipToWait ){
			m_Model[(int)eModelType.CHARA_BODY].PlayMotion( m_ModelAnimeName[m_WeaponKind, 1], 0.0f, true, false );
			m_CharaMotLoopFg = true;

			m_SpiritDispRestFrm = 1;
			m_SpiritEffRestFrm = 1;
			
			m_CamAnim.SetTimeRate( 1.0f );
			
			m_CharaEffRestFrm = 0;
			for( int i = 0; i < m_CharaEffect.Length; i++ ){
				if( m_CharaEffect[i] != null ){
					EffectManager.DeleteEffect( m_CharaEffect[i] );
					m_CharaEffect[i] = null;
				}
			}

			if( m_SeRequest_Id >= 0 ){
				m_EquipMain.Main.SoundMain.StopSe( m_SeRequest_Id );
				m_SeRequest_Id      = -1;
				m_SeRequest_Frame   = -1;
				m_SeRequest_SeType  = VillageSoundMain.eSeType.NUM;
			}

			m_DirSkipToWait		= false;
		}


		// Example: a delay of 3 becomes 2, 1, then 0, so the sound plays on the third update, and
		// -1 stops further counting.
		if( m_SeRequest_Frame >= 0 ){
			m_SeRequest_Frame--;
			if( m_SeRequest_Frame <= 0 ){
				m_SeRequest_Frame = -1;
				m_SeRequest_Id = m_EquipMain.Main.SoundMain.PlaySe( m_SeRequest_SeType );
			}
		}

		// Both counters keep falling below zero after firing, so the enable and the effect happen
		// only once per load.
		if( m_Model[( int )eModelType.SPIRIT] != null ){
			m_SpiritDispRestFrm--;
			m_SpiritEffRestFrm--;
			if( m_SpiritDispRestFrm == 0 ){
				m_Model[( int )eModelType.SPIRIT].Enable = true;
			}

			if( m_SpiritEffRestFrm == 0 ){
				EffectManager.CreateEffect( DIR_SPIRIT_EFF_ID, 
										   m_Model[( int )eModelType.SPIRIT].transform.position, m_EffectRot );
			}
		}

		if( m_CharaEffRestFrm > 0 ){
			m_CharaEffRestFrm--;
			if( m_CharaEffRestFrm == 0 ){
				// Columns 1 to 3 map to m_CharaEffect[0..2]; -1 entries are skipped.
				for( int i = 1; i < 4; i++ ){
					if( m_CharaEffParam[m_WeaponKind,i] != -1 ){
						m_CharaEffect[i-1] = EffectManager.CreateEffect( m_CharaEffParam[m_WeaponKind,i],
																		 m_Model[(int)eModelType.CHARA_BODY].transform.position,
																		 m_EffectRot );
					}
				}

			}
		}

		if( !m_CharaMotLoopFg) {
			// When less than 0.1 seconds of the intro clip remain, blends over 0.2 seconds into
			// the looping clip.
			float motion_rest_time = m_Model[(int)eModelType.CHARA_BODY].CurrentMotionLength - m_Model[(int)eModelType.CHARA_BODY].CurrentMotionTime;
			if( motion_rest_time < 0.1f ) {
				m_Model[(int)eModelType.CHARA_BODY].PlayMotion( m_ModelAnimeName[m_WeaponKind, 1], 0.2f, true, false );
				m_CharaMotLoopFg = true;
			}
		}

		// Starts a new random interval whenever the counter runs out; during the last frames of
		// each interval, while the count is below 3, face3 is hidden and face4 shown.
		if( m_ModelFaceAnimeFrm <= 0 ){
			m_ModelFaceAnimeFrm = ( MathUtil.RandNextInt( 90 ) + 15 );
		}
		m_ModelFaceAnimeFrm--;
		if( m_ModelFaceAnimeFrm < 3 ){
			if( headBoneObj != null ){
				headBoneObj.localScale = Vector3.zero;
			}
			if( headBoneObj2 != null ){
				headBoneObj2.localScale = Vector3.one;
			}
		} else {
			if( headBoneObj != null ){
				headBoneObj.localScale = Vector3.one;
			}
			if( headBoneObj2 != null ){
				headBoneObj2.localScale = Vector3.zero;
			}
		}
		

		// The camera animation is driven only in demo mode; the character camera stays static.
		if ( IsSetDirModel ) { 
			m_CamAnim.Update();
		}
		
		// A touch requests a skip only when skipping is allowed and the intro has not yet reached
		// its loop; the request is handled at the start of the next update.
		if( m_DirSkipPossFg && GameInput.ChkTouchStart() ) {
			if( !m_CharaMotLoopFg ) {
				m_DirSkipToWait = true;
			} else if( m_CharaMotLoopFg ) {
				
			}
		}
	}
}
