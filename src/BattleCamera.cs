/*
 * Drives the battle's main camera each frame through three modes: a skill-follow animation, a
 * follow of the finishing unit after team A wins, and a default wide view. Initialize finds the
 * camera objects in the scene and loads clips into the CameraAnimeController; Update then checks
 * requests in priority order (skill, torch break, reset), runs the active mode, copies field of
 * view and viewport rect to the second camera, and ticks the controller. Every mode eases the
 * shared m_rootPosNow toward m_rootPosDest and hands the result to the controller's parent root.
 * The zoom unit and zoom id are static so the static callback can read them. Initialize must run
 * before Update, because Update dereferences m_camera and m_camera2.
 */
using UnityEngine;
using System;
public class BattleCamera
{
	const float						WARP_RATIO = 0.1f;//首ねじりの割合
	const float						ANIM_BLEND_SEC = 0.5f;//首ねじりのブレンド 
	const float						POS_BLEND_TO_WIDE = 0.07f;//カメラ位置の補完（味方ワイド）
	/// <summary>
	/// Per-frame interpolation factor in ContTorchBreak for both position and rotation: each frame
	/// covers 10% of the remaining gap, so a 10-unit gap shrinks to 9, then 8.1.
	/// </summary>
	const float						POS_BLEND_TO_SIDE = 0.1f;//カメラ位置の補完（味方横ワイド）
	const float						START_CAMERA_SEC = 6.0f;//始まりのカメラ開始時間
	
	/// <summary>
	/// 戦闘中にカメラで追従するジェスチャーアニメ
	/// </summary>
	public enum eCamAnim
	{
		/// <summary>
		/// Order matters: values are used as ints for SetCameraAnim and as indices into
		/// BattleDefine.S_CAMERA_DATA, and GetAnimNo adds an eCamAnimAction offset to a weapon's
		/// P_SKILL_ATK entry, relying on each weapon block keeping the same member order.
		/// </summary>
		DEF_WIDE,
		TORCH_BREAK_R1,
		TORCH_BREAK_R2,
		TORCH_BREAK_R3,
		TORCH_BREAK_L1,
		TORCH_BREAK_L2,
		TORCH_BREAK_L3,
		WIN1_AX,
		WIN1_SWORD,
		WIN1_SHIELD,
		WIN1_BOW,
		WIN1_CANE,
		WIN1_HAMMER,
		WIN1_LANCE,
		DRAW_AX,//参考にしない
		DRAW_SWORD,//参考にしない
		DRAW_SHIELD,//参考にしない
		DRAW_BOW,//参考にしない
		DRAW_CANE,//参考にしない
		DRAW_HAMMER,//参考にしない
		DRAW_LANCE,//参考にしない
		LOSE1,
		START_NOMALBATTLE,
		START_ARENABATTLE_A,
		START_ARENABATTLE_B,
		DIR_APPEARANCE_03,
		DIR_APPEARANCE_08,
		DIR_APPEARANCE_09,
		DIR_APPEARANCE_10,
		DIR_APPEARANCE_11,
		DIR_APPEARANCE_15,
		DIR_APPEARANCE_23,
		DIR_APPEARANCE_26,
		DIR_APPEARANCE_30,
		DIR_APPEARANCE_33,
		DIR_APPEARANCE_34_35,
		DIR_APPEARANCE_42,
		DIR_APPEARANCE_43,
		DIR_APPEARANCE_44,
		DIR_APPEARANCE_45,
		DIR_APPEARANCE_46,
		DIR_APPEARANCE_47,
		DIR_APPEARANCE_51,
		DIR_APPEARANCE_52,
		DIR_APPEARANCE_53,
		DIR_APPEARANCE_S03,
		AXE1_P_SKILL_ATK,
		AXE1_P_SKILL_AID,
		AXE1_A_SKILL1,
		AXE1_A_SKILL2,
		AXE1_A_SKILL3,
		AXE1_A_SKILL4,
		AXE1_A_SKILL5,
		SWORD1_P_SKILL_ATK,
		SWORD1_P_SKILL_AID,
		SWORD1_A_SKILL1,
		SWORD1_A_SKILL2,
		SWORD1_A_SKILL3,
		SWORD1_A_SKILL4,
		SWORD1_A_SKILL5,
		SHIELD1_P_SKILL_ATK,
		SHIELD1_P_SKILL_AID,
		SHIELD1_A_SKILL1,
		SHIELD1_A_SKILL2,
		SHIELD1_A_SKILL3,
		SHIELD1_A_SKILL4,
		SHIELD1_A_SKILL5,
		BOW1_P_SKILL_ATK,
		BOW1_P_SKILL_AID,
		BOW1_A_SKILL1,
		BOW1_A_SKILL2,
		BOW1_A_SKILL3,
		BOW1_A_SKILL4,
		BOW1_A_SKILL5,
		HAMMER1_P_SKILL_ATK,
		HAMMER1_P_SKILL_AID,
		HAMMER1_A_SKILL1,
		HAMMER1_A_SKILL2,
		HAMMER1_A_SKILL3,
		HAMMER1_A_SKILL4,
		HAMMER1_A_SKILL5,

		/// <summary>
		/// DUMMY fills the weapon table cells that have no dedicated entry; NUM equals the count of
		/// members before it.
		/// </summary>
		DUMMY,
		NUM,
	};

	/// <summary>
	/// Offset added to a weapon's P_SKILL_ATK value in GetAnimNo; for example, SWORD1_P_SKILL_ATK
	/// plus A_SKILL1 (2) lands on SWORD1_A_SKILL1.
	/// </summary>
	public enum eCamAnimAction
	{
		NONE=-1,
		P_SKILL_ATK=0,
		P_SKILL_AID,
		A_SKILL1,
		A_SKILL2,
		A_SKILL3,
		A_SKILL4,
		NUM,
	};
	
	private BattleCalc				m_calc;//計算部参照
	private GameObject				m_camera;
	private GameObject				m_camera2;
	private GameObject				m_cameraParent;
	private CameraControl			m_cameraControl = new CameraControl();

	/// <summary>
	/// Percentage, 0 to 100, that ContWide turns into a depth offset of the wide camera.
	/// </summary>
	private int						m_cameraPosPer;
	private int 					m_cameraRaneNo = -1;
	private int						m_cameraZoomTeam;
	/// <summary>
	/// Static, so every instance and the static CallbackCameraAction share one value; ChkTorchBreak
	/// overwrites it with the finishing unit.
	/// </summary>
	private static long 			m_cameraZoomUnit = -1;
	private eCamAnimAction			m_CamAnimAction = eCamAnimAction.NONE;
	private eCamAnimAction			m_CamAnimActionReq = eCamAnimAction.NONE;
	/// <summary>
	/// Compared against the parsed label in CallbackCameraAction; SetCameraUnit resets it to -1.
	/// </summary>
	private static long 			m_CameraZoomUnitId = -1;
	private long					m_cameraZoomUnitOld = -1;
	private CameraAnimeController	m_camAnimCont;
	/// <summary>
	/// Target root position for the current mode; m_rootPosNow eases toward it each frame, and
	/// m_rootRotNow holds the matching eased rotation.
	/// </summary>
	private Vector3					m_rootPosDest;
	private Vector3					m_rootPosNow;
	private Quaternion				m_rootRotNow = new Quaternion();
	/// <summary>
	/// Incremented on every Update and zeroed when a wide start or a torch break begins.
	/// </summary>
	private int 					m_cameraAnimCnt;
	private int						m_cameraZoomTeamOld;
	private int						m_startCamFrm = 0;

	/// <summary>
	/// Rows are indexed by (int)unit.kind and columns by side (0 for SIDE_A, 1 otherwise); there
	/// are eleven rows and the side-B column is all DUMMY. Example: a SIDE_A unit whose kind casts
	/// to 1 gets SWORD1_P_SKILL_ATK.
	/// </summary>
	private int[,]  m_camAnimWeaponTbl = new int[,]{
			{ (int)eCamAnim.AXE1_P_SKILL_ATK,				(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.SWORD1_P_SKILL_ATK,				(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.SHIELD1_P_SKILL_ATK, 			(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.BOW1_P_SKILL_ATK,				(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.DUMMY, 							(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.HAMMER1_P_SKILL_ATK,			(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.DUMMY, 							(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.SWORD1_P_SKILL_ATK, 			(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.SWORD1_P_SKILL_ATK, 			(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.SWORD1_P_SKILL_ATK, 			(int)eCamAnim.DUMMY, },
			{ (int)eCamAnim.SWORD1_P_SKILL_ATK, 			(int)eCamAnim.DUMMY, },
	};

	//bc_100sは未対応
	public static string[] m_camAnimTbl = {
								"bc_000/bc_00001","bc_000/bc_00021_1","bc_000/bc_00021_2","bc_000/bc_00021_3","bc_000/bc_00021_4","bc_000/bc_00021_5","bc_000/bc_00021_6"
								,"bc_000/bc_00022_3","bc_000/bc_00022_2","bc_000/bc_00022_1","bc_000/bc_00022_6",null,"bc_000/bc_00022_4",null
								,"bc_000/bc_00023_3","bc_000/bc_00023_2","bc_000/bc_00023_1","bc_000/bc_00023_6",null,"bc_000/bc_00023_4",null,"bc_000/bc_00032"
								,"bc_000/bc_00011_2","bc_000/bc_00011_3","bc_000/bc_00011_4"
								,"bc_000/bc_00041_03","bc_000/bc_00041_08","bc_000/bc_00041_09","bc_000/bc_00041_10","bc_000/bc_00041_11","bc_000/bc_00041_15","bc_000/bc_00041_23","bc_000/bc_00041_26","bc_000/bc_00041_30","bc_000/bc_00041_33"
								,"bc_000/bc_00041_34","bc_000/bc_00041_42","bc_000/bc_00041_43","bc_000/bc_00041_44","bc_000/bc_00041_45","bc_000/bc_00041_46","bc_000/bc_00041_47","bc_000/bc_00041_51","bc_000/bc_00041_52","bc_000/bc_00041_53","bc_000/bc_00041_s03"
								,"bc_003/bc_00314","bc_003/bc_00315","bc_003/bc_00311_2","bc_003/bc_00312_2","bc_003/bc_00314","bc_003/bc_00315","bc_003/bc_00316"
								,"bc_002/bc_00214","bc_002/bc_00215","bc_002/bc_00211_2","bc_002/bc_00212_2","bc_002/bc_00214","bc_002/bc_00215","bc_002/bc_00216"
								,"bc_001/bc_00114","bc_001/bc_00115","bc_001/bc_00111_2","bc_001/bc_00112_2","bc_001/bc_00114","bc_001/bc_00115","bc_001/bc_00116"
								,"bc_006/bc_00614","bc_006/bc_00615","bc_006/bc_00611_2","bc_006/bc_00612_2","bc_006/bc_00614","bc_006/bc_00615","bc_006/bc_00616"
								,"bc_004/bc_00414","bc_004/bc_00415","bc_004/bc_00411_2","bc_004/bc_00412_2","bc_004/bc_00414","bc_004/bc_00415","bc_004/bc_00416","bc_004/bc_00411_2"
								};																							

	//===========================================================
	/*! CONST */
	//===========================================================

	/// <summary> アニメーションコントローラー管理者</summary>
	public CameraAnimeController CamAnimCont { get { return m_camAnimCont; } }

	/// <summary> MainCameraゲッター </summary>
	public Camera camera { get { return m_camera.GetComponent<Camera>(); } }

	/// <summary> MainCamera親ゲッター </summary>
	public GameObject cameraParent { get { return m_cameraParent; } }

	/// <summary> 
	/// セット:再リセット要求
	/// リセット処理から処理
	/// </summary> 
	public bool resetReq { set{m_resetReq = value;}get{return m_resetReq;} }

	/// <summary> 
	/// セット:再検索準備できた
	/// 初め処理から処理
	/// </summary> 
	public bool battleInitReq { set{m_battleInitReq = value;}get{return m_battleInitReq;} }

	/// <summary>
	/// Last field of view set by ContWide or SetWideStart; SetWideStart(true) restores it so the
	/// pinch zoom survives a skill animation.
	/// </summary>
	private float					m_fieldOfView;
	private bool					m_battleInitReq;
	private bool					m_resetReq;
	/// <summary>
	/// Once ChkTorchBreak sets this, only Initialize clears it, so the torch-break mode lasts for
	/// the rest of the battle.
	/// </summary>
	private bool					m_torchBreak;
	private bool					m_activeSkillFlag;

	private float					m_blend = 0.5f;//アニメーションの継続フレーム数値

	public long cameraZoomUnitOld { set{m_cameraZoomUnitOld = value;} }
	public int cameraZoomTeamOld { set{m_cameraZoomTeamOld = value;} }

	public Vector3 rootPosDest { get{return m_rootPosDest;} }
	public Vector3 rootPosNow { get{return m_rootPosNow;} }
	public bool ActiveSkillFlag { get {return m_activeSkillFlag;} set { m_activeSkillFlag = value; }}
	//===========================================================
	/*! KARI */
	//===========================================================
	private long					m_skillUnit = -1;
	/// <summary>
	/// Kept between frames so that, when the selected unit is within 0.01 of the camera, the
	/// previous look rotation stays in use.
	/// </summary>
	private Vector3 m_cont_wide_diff = Vector3.zero;
	private Quaternion m_cont_wide_qua = Quaternion.identity;
	//============================================================
	/**
	 * コンストラクタ
	 */
	//============================================================
	public BattleCamera(BattleCalc calc)
	{
		m_calc = calc;
		// The controller is bound to the object named "Main Camera" here, but it gets no clips
		// until Initialize calls InitStart.
		m_camAnimCont = new CameraAnimeController("Main Camera");
	}

	~BattleCamera()
	{
	}
	public void SetCameraRaneNo(int no){
		m_cameraRaneNo = no;
	}

	/// <summary>
	/// Expected range is 0 to 100; see ContWide for how the value maps to depth.
	/// </summary>
	public void SetCameraPosPer(int per){
		m_cameraPosPer = per;
	}

	public int GetCameraPosPer(){
		return m_cameraPosPer;
	}
	//============================================================
	/**
	 * 破棄
	 */
	//============================================================
	public void Delete()
	{
		// m_camera2 is a child of m_camera after Initialize, so Unity destroys it along with the
		// main camera. After Delete, Update and the camera property would throw
		// NullReferenceException.
		UnityEngine.Object.Destroy(m_camera);
		UnityEngine.Object.Destroy(m_cameraParent);
		m_cameraControl.Delete();
		m_camAnimCont.SetRelease();

		m_calc = null;
		m_camera = null;
		m_cameraControl = null;
		m_camAnimCont = null;
	}

	public void SetCameraUnit(eTeamSide side = eTeamSide.SIDE_A, long unit = -1, bool middle = false)
	{
		// The zoom unit and zoom id are static, so this affects every instance; clearing the id
		// makes CallbackCameraAction ignore labels until an id is set.
		m_cameraZoomTeam = (int)side;
		m_cameraZoomUnit = unit;
		m_CameraZoomUnitId = -1;
	}

	public void GetCameraUnit(out int side, out long unit)
	{
		side = m_cameraZoomTeam;
		unit = m_cameraZoomUnit;
	}

	//===========================================================
	/*! @brief 初期化 */
	//===========================================================
	public void Initialize()
	{
		// GameObject.Find returns null for missing or inactive objects, and the lines after it
		// would then throw.
		m_camera = GameObject.Find("Main Camera");
		m_camera2 = GameObject.Find("Main Camera 2");
		// Parenting makes the second camera follow every move and turn of the main camera.
		m_camera2.transform.parent = m_camera.transform;
		m_cameraControl.Initialize(m_camera);
		m_camera.GetComponent<Camera>().cullingMask = 0x30000;

		// Falls back to loading clips by the path table when ComBattle has no prepared clip list.
		if(ComBattle.CamAnimClipList == null){
			m_camAnimCont.InitStart(m_camAnimTbl ,null);
		}else{
			m_camAnimCont.InitStart(ComBattle.CamAnimClipList);
		}
		// Makes the next Update run InitBattleStart once.
		m_battleInitReq = true;
		m_torchBreak = false;

		m_rootPosDest = Vector3.zero;
		m_rootPosNow = Vector3.zero;
		m_rootRotNow = Quaternion.identity;
		m_activeSkillFlag = false;

		//カメラの親オブジェクト
		m_cameraParent = GameObject.Find("MainCameraParent");
	}

	//===========================================================
	/*! @brief 計算 */
	//===========================================================
	public void Update()
	{
		// Runs only on the first Update after Initialize, or after battleInitReq is set from
		// outside.
		if(m_battleInitReq){
			InitBattleStart();
		}

		//追従キャラ決定は優先度が高いので、それ以外の追従要求は後回しとなる
		if(ChkSkillUnit() == true){

		}else if(ChkTorchBreak() == true){

		}else if(m_resetReq){
			// A reset is honoured only when neither a skill nor a torch break claims the frame; it
			// returns the camera to the default wide field of view.
			m_blend = 0;
			SetWideStart();
		}

		m_cameraAnimCnt++;
		// The mode comes from persistent state, not from which check matched this frame:
		// m_skillUnit stays set until ContSkillUnit sees the animation end, and m_torchBreak stays
		// true.
		if(m_skillUnit >= 0){
			ContSkillUnit();
		}else if(m_torchBreak){
			ContTorchBreak();
		}else{
			ContWide();
		}

		// Both requests last one frame. A resetReq raised while a skill or torch break is being
		// checked is cleared without taking effect.
		m_battleInitReq = false;
		m_resetReq = false;

		//Main Camera の st aheight の値を common に転写
		Camera camera = m_camera.GetComponent<Camera>();
		Camera camera2 = m_camera2.GetComponent<Camera>();
		// Copied after the mode code has run, so the second camera matches this frame's zoom and
		// viewport.
		camera2.fieldOfView = camera.fieldOfView;
		camera2.rect = camera.rect;

		m_camAnimCont.Update();

	}

	


	//===========================================================
	//===========================================================
	private void InitBattleStart(){
		// Zeroes the start-camera frame counter; it runs from Update when m_battleInitReq is set.
		m_startCamFrm = 0;
	}

	/// <summary>
	/// Returns table[kind, side] plus the timing offset. Example: a SIDE_A unit in row 0 with
	/// A_SKILL2 (3) gives AXE1_P_SKILL_ATK + 3 = AXE1_A_SKILL2. A kind value past row 10 throws
	/// IndexOutOfRangeException.
	/// </summary>
	private int GetAnimNo(BattleUnitInfo unit, eCamAnimAction timing){
		int side = 1;
		if(unit.side == eTeamSide.SIDE_A){
			side = 0;
		}
		int no = m_camAnimWeaponTbl[(int)unit.kind,side];
					
		no += (int)timing;

		return no;
	}

	private void SetWideStart(bool skill = false){

		// Detaches the camera and stops any running animation so the wide mode starts from a free
		// camera.
		m_camAnimCont.DetachCamera();
		m_camAnimCont.StopCameraAnim();
		m_cameraAnimCnt = 0;

		//視野角
		Camera camera = m_camera.GetComponent<Camera>();
		// skill=true keeps the zoom stored before the skill. Otherwise the field of view resets to
		// camera data 0's view plus 10 (a view of 30 gives 40) and is stored.
		if(skill){
			camera.fieldOfView = m_fieldOfView;
		}else{
			camera.fieldOfView = BattleDefine.S_CAMERA_DATA[0].view+10.0f;
			m_fieldOfView = camera.fieldOfView;
		}
	}
	//===========================================================
	//===========================================================
	private void ContWide()
	{
		float addz;
		float blend;
		Camera camera=m_camera.GetComponent<Camera>();
		//戦闘中ワイドカメラのconstを取得
		addz=(m_cameraPosPer / 100.0f)* (0.0056f * m_calc.field_max_width) - (0.0056f * m_calc.field_max_width ) / 2.0f;
		m_rootPosDest=BattleDefine.S_CAMERA_DATA[0].offset;
		m_rootPosDest.z+=addz;
		// The local position is reset to lookAt every frame; the movement comes from the parent
		// root set at the end of this method.
		m_camera.transform.localPosition =BattleDefine.S_CAMERA_DATA[0].lookAt;
		//戦闘中ワイドカメラのsetを取得
		Vector3 sp_rot=BattleDefine.S_CAMERA_DATA[0].rotation;

		// 視野角計算
		camera.fieldOfView += m_calc.pinchDelta * 20.0f;

		if(BattleDefine.S_CAMERA_DATA[0].view > camera.fieldOfView){
			camera.fieldOfView = BattleDefine.S_CAMERA_DATA[0].view;
		}
		if(50.0f < camera.fieldOfView){
			camera.fieldOfView = 50.0f;
		}

		// 値を共有
		m_fieldOfView = camera.fieldOfView;
		
		// With a unit selected, the camera turns toward that unit's model, covering half the
		// remaining angle each frame.
		if(m_calc.selectUnit != -1){
			m_cont_wide_diff = m_calc.GetUnitInfo(m_calc.selectUnit).charModel.ModelPos - m_camera.transform.position;
			// Skips a near-zero vector, which LookRotation cannot turn into a direction.
			if( m_cont_wide_diff.magnitude > 0.01f ){
				m_cont_wide_qua = Quaternion.LookRotation( m_cont_wide_diff );
				m_rootRotNow = Quaternion.Slerp( m_rootRotNow , m_cont_wide_qua , 0.5f );
			}
			m_camera.transform.rotation = m_rootRotNow;
			// localRotation is written last, so the stored rotation ends up relative to the
			// parent.
			m_camera.transform.localRotation = m_rootRotNow;
			
			// Slow positional follow while a unit is selected.
			blend = 0.05f;
		}else{
			m_camera.transform.rotation = MathUtil.QuaternionFromVector(sp_rot);
			m_camera.transform.localRotation = MathUtil.QuaternionFromVector(sp_rot);
			m_rootRotNow = m_camera.transform.rotation;
			// In WIN the camera snaps to its target with blend 1, so no lag is shown during the
			// scripted victory.
			if(m_calc.GameState == BattleCalc.EStateType.WIN){
				// m_activeSkillFlag below still overrides this with 0.05.
				blend = 1.0f;
			}else{
				// A faster horizontal drag gives a smaller blend: no drag gives 0.4, a 40-pixel
				// drag gives 0.4 - 0.2 = 0.2, and anything from 60 pixels up is capped at 0.4 -
				// 0.3 = 0.1.
				float bairitsu = Math.Abs(m_calc.touchPressX - m_calc.touchPressX_old) * 0.005f;
				if( bairitsu >= 0.3f ) bairitsu = 0.3f;
				bairitsu = 0.4f - bairitsu;
				blend = bairitsu;
			}
			if(m_activeSkillFlag){
				blend = 0.05f;
			}
		}

		// Eases the root position toward the wide target by the chosen blend, then hands it to the
		// controller.
		m_rootPosNow = MathUtil.SplineLinear(m_rootPosNow, m_rootPosDest, blend);
		m_camAnimCont.SetParentRoot(m_rootPosNow, Vector3.zero);
	}

	//===========================================================
	/*! WAZAオンリー追従対象を見つける */
	//===========================================================
	private bool ChkSkillUnit(){
		// Scans the units in order, skipping empty slots (id -1) and side B; the first side-A unit
		// that matches wins.
		for (int i = 0; i < m_calc.unitLength; i++)	{
			BattleUnitInfo bUnit = m_calc.GetUnitInfo(i);
			if (bUnit.id == -1){
				continue;
			}
			if(bUnit.side == eTeamSide.SIDE_B)	continue;
			int wazaId = 0;
			// Five slots are read, but only slots 0 to 3 map to skill ids, and the last slot in
			// the MOT step wins. If none is, wazaId stays 0 and skill 0 is looked up.
			for (int n = 0; n < 5; n++){
				BattleSkill.InvoSkill tempSkillInfo = bUnit.GetSkillNow(n);	
				if (tempSkillInfo.step == BattleSkill.InvoSkill.EInvoSkillStep.MOT){
					if (n == 0)
						wazaId = m_calc.GetPlayerData(bUnit.id).skill0_id;
					if (n == 1)
						wazaId = m_calc.GetPlayerData(bUnit.id).skill1_id;
					if (n == 2)
						wazaId = m_calc.GetPlayerData(bUnit.id).skill2_id;
					if (n == 3)
						wazaId = m_calc.GetPlayerData(bUnit.id).skill3_id;
				}
			}
			
			ParamSkill skillP = ParamCommon.GetSkill(wazaId);
			// Parameter 222 of the skill picks the camera clip: 42 gives A_SKILL1, 45 gives
			// A_SKILL2, 30 gives A_SKILL3, 31 gives A_SKILL4 and 32 gives A_SKILL5; any other
			// value leaves the camera alone.
			int parameter = skillP.GetParam(222);
			//mecanimによるアニメーション追従
			if (bUnit.tateStep == BattleMotion.EMotionStep.SKILL_ATK){
				if (parameter == 42){
					m_skillUnit = bUnit.id;
					if(bUnit.charModel != null && bUnit.charModel.Body != null){
						// CANE and LANCE reuse the sword clips; any kind without its own case,
						// including AX, uses the axe clips.
						switch(bUnit.kind){
						default:	m_camAnimCont.SetCameraAnim((int)eCamAnim.AXE1_A_SKILL1, bUnit.charModel.Body.gameObject);break;
						case EWeaponKind.SWORD:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL1, bUnit.charModel.Body.gameObject);break;
						case EWeaponKind.SHIELD:	m_camAnimCont.SetCameraAnim((int)eCamAnim.SHIELD1_A_SKILL1, bUnit.charModel.Body.gameObject);break;
						case EWeaponKind.BOW:		m_camAnimCont.SetCameraAnim((int)eCamAnim.BOW1_A_SKILL1, bUnit.charModel.Body.gameObject);break;
						case EWeaponKind.CANE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL1, bUnit.charModel.Body.gameObject);break;
						case EWeaponKind.HAMMER:	m_camAnimCont.SetCameraAnim((int)eCamAnim.HAMMER1_A_SKILL1, bUnit.charModel.Body.gameObject);break;
						case EWeaponKind.LANCE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL1, bUnit.charModel.Body.gameObject);break;
						}
					}
					return true;
				}
				if (parameter == 45){
					m_skillUnit = bUnit.id;
					switch(bUnit.kind){
					default:	m_camAnimCont.SetCameraAnim((int)eCamAnim.AXE1_A_SKILL2, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SWORD:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL2, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SHIELD:	m_camAnimCont.SetCameraAnim((int)eCamAnim.SHIELD1_A_SKILL2, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.BOW:		m_camAnimCont.SetCameraAnim((int)eCamAnim.BOW1_A_SKILL2, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.CANE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL2, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.HAMMER:	m_camAnimCont.SetCameraAnim((int)eCamAnim.HAMMER1_A_SKILL2, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.LANCE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL2, bUnit.charModel.Body.gameObject);break;
					}
					return true;
				}
				if (parameter == 30){
					m_skillUnit = bUnit.id;
					switch(bUnit.kind){
					default:	m_camAnimCont.SetCameraAnim((int)eCamAnim.AXE1_A_SKILL3, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SWORD:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL3, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SHIELD:	m_camAnimCont.SetCameraAnim((int)eCamAnim.SHIELD1_A_SKILL3, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.BOW:		m_camAnimCont.SetCameraAnim((int)eCamAnim.BOW1_A_SKILL3, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.CANE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL3, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.HAMMER:	m_camAnimCont.SetCameraAnim((int)eCamAnim.HAMMER1_A_SKILL3, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.LANCE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL3, bUnit.charModel.Body.gameObject);break;
					}
					return true;
				}
				if(parameter == 32){
					m_skillUnit = bUnit.id;
					switch(bUnit.kind){
					default:	m_camAnimCont.SetCameraAnim((int)eCamAnim.AXE1_A_SKILL5, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SWORD:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL5, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SHIELD:	m_camAnimCont.SetCameraAnim((int)eCamAnim.SHIELD1_A_SKILL5, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.BOW:		m_camAnimCont.SetCameraAnim((int)eCamAnim.BOW1_A_SKILL5, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.CANE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL5, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.HAMMER:	m_camAnimCont.SetCameraAnim((int)eCamAnim.HAMMER1_A_SKILL5, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.LANCE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL5, bUnit.charModel.Body.gameObject);break;
					}
					return true;
				}
				if(parameter == 31){
					m_skillUnit = bUnit.id;
					switch(bUnit.kind){
					default:	m_camAnimCont.SetCameraAnim((int)eCamAnim.AXE1_A_SKILL4, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SWORD:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL4, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.SHIELD:	m_camAnimCont.SetCameraAnim((int)eCamAnim.SHIELD1_A_SKILL4, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.BOW:		m_camAnimCont.SetCameraAnim((int)eCamAnim.BOW1_A_SKILL4, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.CANE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL4, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.HAMMER:	m_camAnimCont.SetCameraAnim((int)eCamAnim.HAMMER1_A_SKILL4, bUnit.charModel.Body.gameObject);break;
					case EWeaponKind.LANCE:		m_camAnimCont.SetCameraAnim((int)eCamAnim.SWORD1_A_SKILL4, bUnit.charModel.Body.gameObject);break;
					}
					return true;
				}			
			}
		}

		// No qualifying unit, so Update falls through to the torch-break and reset checks.
		return false;
	}	

	//===========================================================
	/*! WAZAオンリー追従開始 */
	//===========================================================
	private void ContSkillUnit(){
		//モーション進行&モーション終了
		if (m_camAnimCont.ChkCameraAnimEnd()){			
			// Snaps the position, then restores the previous selection, restarts wide mode with
			// the kept zoom, and runs ContWide once so the camera is placed this same frame;
			// clearing m_skillUnit leaves skill mode.
			m_camAnimCont.ParentObject.transform.position = m_rootPosNow = m_rootPosDest;//カメラ位置を一瞬で止める
			m_calc.selectUnit = m_calc.selectUnitOld;
			//前準備
			m_blend = 0;
			SetWideStart(true);
			ContWide();
			m_skillUnit = -1;
		}
	}

	//===========================================================
	/*! トーチブレイク誘拐 */
	//===========================================================
	private bool ChkTorchBreak(){
		// Holds only while game time is positive, the state is WIN and team A won; returning true
		// on every such frame keeps a reset from being honoured.
		if(m_calc.GameTime>0 && m_calc.GameState == BattleCalc.EStateType.WIN && m_calc.Win == BattleCalc.EWinType.TEAM_A){
			// The setup runs once per battle because m_torchBreak is cleared only by Initialize.
			if(!m_torchBreak){//準備
				//まずはカメラを停止
				m_camAnimCont.StopCameraAnim();
				m_cameraAnimCnt = 0;
				
				//追従対象の決定
				m_cameraZoomUnit =m_calc.finishUnitId;
				if(m_calc.finishUnitId2 != -1){
					m_calc.finishUnitId = m_calc.finishUnitId2;
				}
				m_torchBreak = true;
			}
			return true;
		}

		return false;
	}

	//===========================================================
	/*!
	 *  トーチブレイク追従カメラ
	 */
	//===========================================================
	private void ContTorchBreak()
	{
		// If the unit is not found, the position keeps easing toward the last target but is not
		// pushed to the controller.
		BattleUnitInfo unit = m_calc.GetUnitInfo(m_cameraZoomUnit);
		Camera camera=m_camera.GetComponent<Camera>();
		int camNo = 0;

		if(unit == null){
			m_rootPosNow = MathUtil.SplineLinear(m_rootPosNow, m_rootPosDest, POS_BLEND_TO_SIDE);//滑らかに補間
			return;
		}
		//視野角
		//攻撃者
		if(m_calc.raidFlag && m_calc.GetPlayerData(unit.id).winTargetFlag){
			camNo=(int)eCamAnim.WIN1_AX;
		}
		else if(unit.rane == eBattleRane.RANE_1){
			// The lane side picks the L or R set. On lane 1, line 1 maps to L3 and the numbers
			// run in reverse order; on the other side they match the line.
			if(unit.GetLine(0) == eBattleLine.LINE_1){
				camNo=(int)eCamAnim.TORCH_BREAK_L3;
			}else if(unit.GetLine(0) == eBattleLine.LINE_2){
				camNo=(int)eCamAnim.TORCH_BREAK_L2;
			}else{
				camNo=(int)eCamAnim.TORCH_BREAK_L1;
			}
		}else{
			if(unit.GetLine(0) == eBattleLine.LINE_1){
				camNo=(int)eCamAnim.TORCH_BREAK_R1;
			}else if(unit.GetLine(0) == eBattleLine.LINE_2){
				camNo=(int)eCamAnim.TORCH_BREAK_R2;
			}else{
				camNo=(int)eCamAnim.TORCH_BREAK_R3;
			}
		}
		
		// The field of view snaps to the chosen entry, while position and rotation ease in at
		// POS_BLEND_TO_SIDE.
		camera.fieldOfView = BattleDefine.S_CAMERA_DATA[camNo].view;

		//位置合わせ
		Vector3 addPos=BattleDefine.S_CAMERA_DATA[camNo].offset;
		// Targets the unit's waist plus the chosen offset, so the camera follows the model as it
		// moves.
		m_rootPosDest=unit.charModel.trans_waist.position+addPos;
		m_rootPosNow = MathUtil.SplineLinear(m_rootPosNow, m_rootPosDest, POS_BLEND_TO_SIDE);//滑らかに補間
		m_rootRotNow = MathUtil.QuaternionSlerp(m_rootRotNow, MathUtil.QuaternionFromVector(BattleDefine.S_CAMERA_DATA[camNo].rotation), POS_BLEND_TO_SIDE);//回転
		m_camAnimCont.SetParentRoot(m_rootPosNow,Vector3.zero);
		m_camera.transform.localPosition = BattleDefine.S_CAMERA_DATA[camNo].lookAt;
		m_camera.transform.localRotation = m_rootRotNow;
	}

	//===========================================================
	//===========================================================
	public static void CallbackCameraAction(string name, string label)
	{
		// The label must be an integer; Int32.Parse throws FormatException on any other text
		// before the target checks run. The checks read the static zoom fields set by
		// SetCameraUnit and ChkTorchBreak.
		int tmp = System.Int32.Parse(label);

		// 無効なターゲット。
		if(m_cameraZoomUnit < 0)
		{
			return;
		}
		
		// 該当のユニットでない。
		if(tmp != m_CameraZoomUnitId)
		{
			return;
		}
	}
}
