/*
 * Stages and plays a gacha result presentation from a reward: a background, a weapon spirit, main
 * and sub weapon models, an effect and a camera animation. A caller passes the reward to
 * InitStart, then calls InitWait once per frame until it returns true. Each InitWait call moves a
 * step counter through asset-bundle loads for the spirit and both weapon models, Resources loads
 * for the background and effect, and a final pose and camera setup. After that, Update is called
 * each frame and returns a frame count that the caller compares with eStep, and the models are
 * revealed at fixed frames. Rewards without weapon parameters skip the three bundle loads and show
 * an item icon instead of weapon models.
 */
using UnityEngine;

/// <summary>
/// ガチャモデルデータ･リザルト
/// </summary>
public class GachaModelDataResult
{
	/// <summary>
	/// Filled by InitStart. Update and InitWait both call Get_Weapon_Param_WAC on it, so InitStart
	/// must run before either of them.
	/// </summary>
	public LayoutParam_Reward	m_Reward;			// 報酬
	private Model				m_Model_Bg;			// 背景モデル
	private TexUVMaterial		m_Model_Bg_TexUVMaterial;	// 背景2Dモデル
	private GameObject			m_Model_Bg_ItemEffect;		// 背景2Dモデルエフェクト
	private Model				m_Model_Weapon_Spirit;		// 武器の精霊のモデル
	private Model				m_Model_Weapon_Main;		// 武器のモデル(メイン)
	private Model				m_Model_Weapon_Sub;			// 武器のモデル(サブ)
	private Model				m_Model_Effect;				// エフェクト
	private Camera				m_MainCamera;				// カメラの参照
	private CameraAnimeController m_CameraAnimeController;	// カメラアニメコントローラー

	// Update()の返すフレームの演出タイミング(1:エフェクト開始 35:モデル表示)
	public enum eStep { CUTIN_BEF_ANIME = 1, OPEN_ANIME = 35, RESULT_SE }

	/// <summary>
	/// 0 clears old models, 1 to 3 load bundles, 4 builds the background, 5 builds the effect and 6
	/// does the final setup. Step 6 does not advance the counter, so any later InitWait call
	/// repeats step 6 and returns true again.
	/// </summary>
	private int m_InitStep;							// Init()用のステップ
	/// <summary>
	/// Set to zero at the end of InitWait step 6 and incremented at the start of each Update, so
	/// the first Update after setup returns 1.
	/// </summary>
	private int m_Frame;							// Update()用のフレーム
	/// <summary>
	/// Non-null while a bundle request for steps 1 to 3 is pending. Null means the next InitWait
	/// call issues a new request for the current step.
	/// </summary>
	private DataReferenceAssetBundle.LoadItem	m_AssetBundle_LoadItem;	// RetryPage判定用

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public GachaModelDataResult()
	{
		// カメラの参照
		GameObject objMainCamera = GameObject.Find("Main Camera");
		// Found by object name once, in the constructor. Update and InitWait step 6 then use this
		// cached reference.
		if(objMainCamera != null){ m_MainCamera = objMainCamera.GetComponent<Camera>(); } else { m_MainCamera = null; }
		// カメラアニメコントローラー
		m_CameraAnimeController = VillageDefine.VillageMain.MapModel.CamAnimeCont;

		m_Model_Bg						= null;
		m_Model_Bg_TexUVMaterial		= null;
		m_Model_Bg_ItemEffect			= null;
		m_Model_Weapon_Spirit			= null;
		m_Model_Weapon_Main				= null;
		m_Model_Weapon_Sub				= null;
		m_Model_Effect					= null;
	}

	/// <summary>
	/// 終了処理
	/// </summary>
	public void SetFinish()
	{
		// Models are removed through Model.Delete, while the icon material and the item effect are
		// only cleared from their fields. Every field is nulled, so a second call only repeats the
		// camera reset.
		if(m_Model_Bg != null){ Model.Delete(m_Model_Bg); }
		m_Model_Bg						= null;
		m_Model_Bg_TexUVMaterial		= null;
		m_Model_Bg_ItemEffect			= null;
		if(m_Model_Weapon_Spirit != null){ Model.Delete(m_Model_Weapon_Spirit); }
		m_Model_Weapon_Spirit			= null;
		if(m_Model_Weapon_Main != null){ Model.Delete(m_Model_Weapon_Main); }
		m_Model_Weapon_Main				= null;
		if(m_Model_Weapon_Sub != null){ Model.Delete(m_Model_Weapon_Sub); }
		m_Model_Weapon_Sub				= null;
		if(m_Model_Effect != null){ Model.Delete(m_Model_Effect); }
		m_Model_Effect					= null;

		// Returns the village map camera animation to CONSTRUCT mode. InitWait step 6 does the
		// same before it starts the gacha camera clip.
		VillageDefine.VillageMain.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
	}

	/// <summary>
	/// 更新
	/// </summary>
	public int Update()
	{
		// Counting starts from the zero set in step 6, so frame 1 matches eStep.CUTIN_BEF_ANIME
		// and frame 35 matches eStep.OPEN_ANIME. RESULT_SE takes the value 36 by enum numbering
		// and is not handled here.
		m_Frame++;
		if(m_Frame == 1)
		{
			// エフェクトのONタイミング
			if(m_Model_Effect != null) { m_Model_Effect.Enable = true; }
		}
		else if(m_Frame == 35)
		{
			if(m_Model_Weapon_Spirit != null) { m_Model_Weapon_Spirit.Enable = true; }
			if(m_Model_Weapon_Main != null) { m_Model_Weapon_Main.Enable = true; }
			if(m_Model_Weapon_Sub != null) { m_Model_Weapon_Sub.Enable = true; }
			// A reward without weapon parameters has no weapon models. At frame 35 it shows the
			// hidden item icon material and the ef_icon object instead.
			if(m_Reward.Get_Weapon_Param_WAC() == null)
			{
				if(m_Model_Bg_TexUVMaterial != null){ m_Model_Bg_TexUVMaterial.Visible = true; }
				if(m_Model_Bg_ItemEffect != null){ m_Model_Bg_ItemEffect.SetActive(true); }
			}
		}

		// カメラアニメ.
		if(m_CameraAnimeController != null){ m_CameraAnimeController.Update(); }

// 背景モデルの位置補正(完了画面に入ると別の場所になるので、ここで補正しています).
if(m_Model_Bg != null)
{
	// Runs on every frame after the camera animation update, so the background follows the camera
	// at a world-space offset of (0, -1.2, -6) and takes its local rotation.
	m_Model_Bg.transform.position = m_MainCamera.transform.position + (new Vector3(0.0f, -1.2f, -6.0f));
	m_Model_Bg.transform.localRotation = m_MainCamera.transform.localRotation;
}

		// The caller times its own steps by comparing this count with the eStep values.
		return m_Frame;
	}

	/// <summary>
	/// 初期化(開始)
	/// </summary>
	public void InitStart(LayoutParam_Reward a_reward)
	{
		// The values go into a fresh instance, so the presentation works from its own reward
		// object and not the caller's.
		m_Reward = new LayoutParam_Reward();
		m_Reward.Copy( a_reward );

		// Restarts the InitWait sequence at the clearing step.
		m_InitStep = 0;
	}

	/// <summary>
	/// 初期化(待ち)
	/// </summary>
	public bool InitWait()
	{
		// Asks for the loading indicator on every call, except while the retry dialog flag is set.
		if(AssetBundleData.RetryDialogFg != true) { ComDispIcon.Instance.SetDispLoadingReq(); }

		// Clearing comes first so that models from an earlier result are deleted before new ones
		// are stored into the same fields.
		if(m_InitStep == 0)
		{
			SetFinish();
			m_AssetBundle_LoadItem = null;
			m_InitStep++;
		}
		// 武器の精霊.
		else if(m_InitStep == 1)
		{
			// Each load step runs in two phases. A null load item means the request has not been
			// issued yet, and a non-null one is polled until its result leaves None. The step only
			// advances once the result arrives, whatever it is.
			if(m_AssetBundle_LoadItem == null)
			{
				// For a reward without weapon parameters, the step advances in the same call
				// without issuing a request. Steps 2 and 3 do the same.
				if(m_Reward.Get_Weapon_Param_WAC() != null) {
					m_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
					m_AssetBundle_LoadItem.SetParam_SpritModel( m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId );
					m_AssetBundle_LoadItem.Set_ErrorPageRequest(true);
				} else {
					m_InitStep++;				// ステップ自動更新(何もせずに終了).
				}
			} else if(m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
			{
				// A negative image number creates no spirit model and loads no voice, but the step
				// still advances.
				long l_ImageDataNo = m_AssetBundle_LoadItem.Get_Weapon_ImageDataNo();
				if(l_ImageDataNo >= 0) {
					string assetName = ParamCommon.GetSpirit((int)l_ImageDataNo).GetResourceFileName();
					if(assetName != null) {
						GameObject prefab = AssetBundleData.InitData(assetName, null) as GameObject;
						if(prefab != null) {
							m_Model_Weapon_Spirit = Model.Create(prefab, "mod_spirit");
							if(m_Model_Weapon_Spirit != null) {
								m_Model_Weapon_Spirit.Layer = 16;
								// Each created model starts hidden at the origin with zero
								// rotation. Update enables the weapon and spirit models at frame
								// 35.
								m_Model_Weapon_Spirit.Enable = false;
								m_Model_Weapon_Spirit.transform.position = Vector3.zero;
								m_Model_Weapon_Spirit.transform.eulerAngles = Vector3.zero;
							}
						}
					}
					// 精霊ボイスの読み込み.
					ComVoice.ContAssetSpiritVoiceLoad2( (int)l_ImageDataNo );
				}
				m_AssetBundle_LoadItem = null;
				m_InitStep++;				// ステップ更新(AssetBundle処理が完了したので次に進みます).
			}
		}
		// 武器(メイン).
		else if(m_InitStep == 2)
		{
			if(m_AssetBundle_LoadItem == null)
			{
				if(m_Reward.Get_Weapon_Param_WAC() != null) {
					m_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
					m_AssetBundle_LoadItem.SetParam_WeaponMainModel( m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId );
					m_AssetBundle_LoadItem.Set_ErrorPageRequest(true);
				} else {
					m_InitStep++;				// ステップ自動更新(何もせずに終了).
				}
			} else if(m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
			{
				long lWeaponMainModelAssetBundleName = m_AssetBundle_LoadItem.Get_Weapon_MainModelNo();
				// A negative model number leaves m_Model_Weapon_Main null, and the later steps
				// skip it through their null checks.
				if(lWeaponMainModelAssetBundleName >= 0) {
					GameObject prefab = AssetBundleData.InitWeaponModelData((int)lWeaponMainModelAssetBundleName) as GameObject;
					if(prefab != null) {
						m_Model_Weapon_Main = Model.Create(prefab, "model_no_0");
						if(m_Model_Weapon_Main != null) {
							m_Model_Weapon_Main.Layer = 16;
							m_Model_Weapon_Main.Enable = false;
							m_Model_Weapon_Main.transform.position = Vector3.zero;
							m_Model_Weapon_Main.transform.eulerAngles = Vector3.zero;
						}
					}
				}
				m_AssetBundle_LoadItem = null;
				m_InitStep++;				// ステップ更新(AssetBundle処理が完了したので次に進みます).
			}
		}
		// 武器(サブ)
		else if(m_InitStep == 3)
		{
			if(m_AssetBundle_LoadItem == null)
			{
				if(m_Reward.Get_Weapon_Param_WAC() != null) {
					m_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
					m_AssetBundle_LoadItem.SetParam_WeaponSubModel( m_Reward.Get_Weapon_Param_WAC().m_WeaponMasterId );
					m_AssetBundle_LoadItem.Set_ErrorPageRequest(true);
				} else {
					m_InitStep++;				// ステップ自動更新(何もせずに終了).
				}
			} else if(m_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None)
			{
				long lWeaponSubModelAssetBundleName = m_AssetBundle_LoadItem.Get_Weapon_SubModelNo();
				// Same rule as the main weapon: a negative number leaves the sub model null.
				if(lWeaponSubModelAssetBundleName >= 0) {
					GameObject prefab = AssetBundleData.InitWeaponModelData((int)lWeaponSubModelAssetBundleName) as GameObject;
					if(prefab != null) {
						m_Model_Weapon_Sub = Model.Create(prefab, "model_no_1");
						if(m_Model_Weapon_Sub != null) {
							m_Model_Weapon_Sub.Layer = 16;
							m_Model_Weapon_Sub.Enable = false;
							m_Model_Weapon_Sub.transform.position = Vector3.zero;
							m_Model_Weapon_Sub.transform.eulerAngles = Vector3.zero;
						}
					}
				}
				m_AssetBundle_LoadItem = null;
				m_InitStep++;				// ステップ更新(AssetBundle処理が完了したので次に進みます).
			}
		}
		// 背景モデル.
		else if(m_InitStep == 4)
		{
			string l_ModelName = "vo_cw_bg_03";
			if(m_Reward.Get_Weapon_Param_WAC() != null)
			{
				// Background by rarity: 0 or less and 1 use vo_cw_bg, 2 uses vo_cw_bg_02, 3 and 4
				// share vo_cw_bg_03, 5 uses vo_cw_bg_06, and 6 or more use vo_cw_bg_07. These
				// branches cover every rarity value, so the starting name is always replaced.
				if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity <= 0){					l_ModelName = "vo_cw_bg";
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 1){			l_ModelName = "vo_cw_bg";
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 2){			l_ModelName = "vo_cw_bg_02";
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 3 ||
						  m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 4){			l_ModelName = "vo_cw_bg_03";
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 5){			l_ModelName = "vo_cw_bg_06";
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity >= 6){			l_ModelName = "vo_cw_bg_07";
				}
			} else {
				// Item rewards use a dedicated item background.
				l_ModelName = "vo_cw_bg_item";
			}
			// The Resources load completes within this call, so the step finishes in one frame.
			// The background is enabled at once, unlike the other models.
			GameObject prefab = ResLoad.ResourcesLoad( "3D/VillageObject/vo_ew_bg/"+ l_ModelName ) as GameObject;
			if(prefab != null) {
				m_Model_Bg = Model.Create(prefab, "model_bg");
				if(m_Model_Bg != null) {
					m_Model_Bg.Layer = 16;
					m_Model_Bg.Enable = true;
				}
			}
			// Cleared here as well so that no stale request remains after the bundle steps.
			m_AssetBundle_LoadItem = null;
			m_InitStep++;				// ステップ更新(AssetBundle処理が完了したので次に進みます).
		}
		// エフェクト.
		else if(m_InitStep == 5)
		{
			GameObject l_Prefab = null;
			if(m_Reward.Get_Weapon_Param_WAC() != null)
			{
				// A rarity of 0 or less gets no effect. Otherwise the grouping follows the
				// background: for example, rarity 4 falls into the 3-or-4 branch and loads
				// ef_gacha_03.
				if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity <= 0){					l_Prefab = null;
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 1){			l_Prefab = ResLoad.ResourcesLoad( "3D/Effect/ef_gacha/ef_gacha_01" ) as GameObject;
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 2){			l_Prefab = ResLoad.ResourcesLoad( "3D/Effect/ef_gacha/ef_gacha_02" ) as GameObject;
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 3 ||
						  m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 4){			l_Prefab = ResLoad.ResourcesLoad( "3D/Effect/ef_gacha/ef_gacha_03" ) as GameObject;
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity == 5){			l_Prefab = ResLoad.ResourcesLoad( "3D/Effect/ef_gacha/ef_gacha_06" ) as GameObject;
				} else if(m_Reward.Get_Weapon_Param_WAC().m_Weapon_Rarity >= 6){			l_Prefab = ResLoad.ResourcesLoad( "3D/Effect/ef_gacha/ef_gacha_07" ) as GameObject;
				}
			} else {
				// Item rewards use the same effect as rarity 1.
				l_Prefab = ResLoad.ResourcesLoad( "3D/Effect/ef_gacha/ef_gacha_01" ) as GameObject;
			}
			if(l_Prefab != null) {
				m_Model_Effect = Model.Create(l_Prefab, "effect");
				if(m_Model_Effect != null) {
					m_Model_Effect.Layer = 16;
					// The effect stays hidden until Update enables it at frame 1.
					m_Model_Effect.Enable = false;
				}
			}
			m_InitStep++;				// ステップ更新(AssetBundle処理が完了したので次に進みます).
		}
		// ポーズの再生処理.
		else if(m_InitStep == 6)
		{
			// ポーズの初期化.
			if(m_Model_Weapon_Spirit != null)
			{
				// Poses are set to zero again and the weapon models stay hidden, so they only
				// appear when Update enables them at frame 35.
				m_Model_Weapon_Spirit.transform.position = Vector3.zero;
				m_Model_Weapon_Spirit.transform.eulerAngles = Vector3.zero;
				m_Model_Weapon_Spirit.Enable = false;
			}
			if(m_Model_Weapon_Main != null)
			{
				m_Model_Weapon_Main.transform.position = Vector3.zero;
				m_Model_Weapon_Main.transform.eulerAngles = Vector3.zero;
				m_Model_Weapon_Main.Enable = false;
			}
			if(m_Model_Weapon_Sub != null)
			{
				m_Model_Weapon_Sub.transform.position = Vector3.zero;
				m_Model_Weapon_Sub.transform.eulerAngles = Vector3.zero;
				m_Model_Weapon_Sub.Enable = false;
			}

			// 背景モデル.
			if(m_Model_Bg != null)
			{
				// The background is placed at the origin with unit scale and stays visible. Update
				// then moves it relative to the camera on every frame.
				m_Model_Bg.transform.position = Vector3.zero;
				m_Model_Bg.transform.eulerAngles = Vector3.zero;
				m_Model_Bg.transform.localScale = Vector3.one;
				m_Model_Bg.Enable = true;
			}

			if(m_Reward.Get_Weapon_Param_WAC() != null)
			{
				/* 何もしない。 */
			}
			else
			{
				// Builds the icon from the reward's icon number, taken from the com_item_ico_xxx
				// texture package. The icon is created hidden and is shown at frame 35.
				UvData_And_Texture l_UvData = StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx").GetItem(m_Reward.Get_IconNo() );
				m_Model_Bg_TexUVMaterial = new TexUVMaterial();
				m_Model_Bg_TexUVMaterial.Init("icon_model", "icon_m");
				m_Model_Bg_TexUVMaterial.SetTexture(l_UvData, new TexUVList(), true);
				m_Model_Bg_TexUVMaterial.Visible = false;
			}
			// ef_icon is looked up by name in the scene and switched off. If it is not found the
			// field stays null, and Update skips it.
			m_Model_Bg_ItemEffect = GameObject.Find("ef_icon");
			if(m_Model_Bg_ItemEffect != null){ m_Model_Bg_ItemEffect.SetActive(false); }

			// 武器(メイン)
			if(m_Model_Weapon_Main != null) {
				// Both weapon models load the same animation set. The kind is checked against 0 to
				// 6 before the cast, so a kind outside that range plays no motion.
				GameObject l_WeaponAnimation = ResLoad.ResourcesLoad( "3D/Animation/cw_wp_all" ) as GameObject;
				if(l_WeaponAnimation != null) {
					m_Model_Weapon_Main.SetAnimation( l_WeaponAnimation );
					if(m_Reward.Get_Weapon_Param_WAC() != null) {
						long weapon_kind = m_Reward.Get_Weapon_Param_WAC().m_Weapon_Kind;
						if(0 <= weapon_kind && weapon_kind <= 6) {
							switch( (eWeaponKind)weapon_kind ) {
							case eWeaponKind.BOW:			// 弓
								m_Model_Weapon_Main.PlayMotion( "cw_wp03", 0.0f, true, false );
								break;
							case eWeaponKind.AXE:			// 斧
								m_Model_Weapon_Main.PlayMotion( "cw_wp02", 0.0f, true, false );
								break;
							case eWeaponKind.HAMMER:			// 鎚
								// For the main model a hammer uses motion cw_wp11, while the sub
								// model's hammer case uses cw_wp01.
								m_Model_Weapon_Main.PlayMotion( "cw_wp11", 0.0f, true, false );
								break;
							case eWeaponKind.CANE:			// 杖
								m_Model_Weapon_Main.PlayMotion( "cw_wp06", 0.0f, true, false );
								break;
							case eWeaponKind.SWORD:			// 剣
								m_Model_Weapon_Main.PlayMotion( "cw_wp01", 0.0f, true, false );
								break;
							case eWeaponKind.SPEAR:			// 槍
								m_Model_Weapon_Main.PlayMotion( "cw_wp04", 0.0f, true, false );
								break;
							case eWeaponKind.SHIELD:		// 盾
								m_Model_Weapon_Main.PlayMotion( "cw_wp01", 0.0f, true, false );
								break;
							}
						}
					}
				}
				// Disabled again after the motion starts, so the model stays hidden until frame 35
				// whatever path ran above.
				m_Model_Weapon_Main.Enable = false;
			}
			// 武器(サブ)
			if(m_Model_Weapon_Sub != null) {
				GameObject l_WeaponAnimation = ResLoad.ResourcesLoad( "3D/Animation/cw_wp_all" ) as GameObject;
				if(l_WeaponAnimation != null) {
					m_Model_Weapon_Sub.SetAnimation( l_WeaponAnimation );
					if(m_Reward.Get_Weapon_Param_WAC() != null) {
						long weapon_kind = m_Reward.Get_Weapon_Param_WAC().m_Weapon_Kind;
						if(0 <= weapon_kind && weapon_kind <= 6) {
							switch( (eWeaponKind)weapon_kind ) {
							case eWeaponKind.BOW:			// 弓
								m_Model_Weapon_Sub.PlayMotion( "cw_wp03", 0.0f, true, false );
								break;
							case eWeaponKind.AXE:			// 斧
								m_Model_Weapon_Sub.PlayMotion( "cw_wp02", 0.0f, true, false );
								break;
							case eWeaponKind.HAMMER:			// 鎚
								m_Model_Weapon_Sub.PlayMotion( "cw_wp01", 0.0f, true, false );
								break;
							case eWeaponKind.CANE:			// 杖
								m_Model_Weapon_Sub.PlayMotion( "cw_wp06", 0.0f, true, false );
								break;
							case eWeaponKind.SWORD:			// 剣
								m_Model_Weapon_Sub.PlayMotion( "cw_wp01", 0.0f, true, false );
								break;
							case eWeaponKind.SPEAR:			// 槍
								m_Model_Weapon_Sub.PlayMotion( "cw_wp04", 0.0f, true, false );
								break;
							case eWeaponKind.SHIELD:		// 盾
								m_Model_Weapon_Sub.PlayMotion( "cw_wp01", 0.0f, true, false );
								break;
							}
						}
					}
				}
				m_Model_Weapon_Sub.Enable = false;
			}

			// カメラアニメ初期化.
			VillageDefine.VillageMain.MapModel.InitCameraAnime(VillageDefine.eMapMode.CONSTRUCT);
			// The camera is moved back to the origin after the map camera is re-initialized. The
			// controller is then rooted at the origin and given the cw_cam clip from
			// 3D/Animation/anim/cw/.
			if(m_MainCamera != null) {
				m_MainCamera.transform.localPosition = Vector3.zero;
				m_MainCamera.transform.position = Vector3.zero;
			}
			if(m_CameraAnimeController != null) {
				m_CameraAnimeController.SetParentRoot(Vector3.zero, Vector3.zero);
				m_CameraAnimeController.InitStart(new string[]{"cw_cam"}, "3D/Animation/anim/cw/", "cr" );
				m_CameraAnimeController.SetCameraAnim( 0, null, 0.0f, false );
			}
			// Reset here so that the first Update call returns 1 and the effect switches on at
			// that frame.
			m_Frame = 0;
			// AssetBundleUnloadFormBundleName()やAssetBundleUnloadAll()を使用したいだけのためフラグを切ります.
			AssetBundleData.SetDeleteAll(false);
			// This is the only path that returns true. The step counter stays at 6.
			return true;
		}
		// Steps 0 to 5 return false, including calls that only poll a pending bundle load.
		return false;
	}
}
