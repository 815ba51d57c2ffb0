/*
 * Loads and owns the village map's 3D assets. These are the chip prefabs from the "vi000" bundle
 * and per-chip bundles, the cursor and arrow models from Resources, the box collider instances,
 * and the skeleton and town background models. ContModelLoad is polled each frame. It waits for
 * the bundle download, steps through the LOAD_ALL, FACI, CONST and COLL stages, and only at FINISH
 * builds the cursors and arrows and returns true. The loaders share m_ChipLoadIndex to resume
 * partway through the chip table. They also share m_BgLoadFailed, which a download error sets and
 * which stops later chip and background reads. The Set*AssetModel callbacks place each loaded
 * prefab by matching its asset name against VillageMapTable's name tables.
 */
using UnityEngine;
using System;

//=============================================================================
/*!
 *	@brief	拠点マップのモデル関連の管理
 */
//=============================================================================
public class VillageMapModelResource
{
	//=========================================================================
	/*!
	 *	種別
	 */
	//=========================================================================
	// カーソルの種別
	public enum eCursorType
	{
		MAIN = 0,	// メイン
		SUB,		// サブ
		NUM
	};

	// 各サイズの矢印
	public enum eArrowType
	{
		SIZE2x2 = 0,	//!< 2x2
		SIZE3x3,		//!< 3x3
		SIZE2x3,		//!< 2x3
		SIZE3x2,		//!< 3x2
		NUM
	}

	// 各サイズBoxCollider
	public enum eBoxCollType
	{
		/// <summary>
		/// Values index m_ObjBoxCollider and m_BoxCollider, and the COLL stage uses the asset name
		/// slot number as this index.
		/// </summary>
		SIZE2x2 = 0,	//!< 2x2
		SIZE3x3,		//!< 3x3
		SIZE2x3,		//!< 2x3
		SIZE3x2,		//!< 3x2
		NUM
	}

	//=========================================================================
	/*!
	 *	定義
	 */
	//=========================================================================
	private delegate void SetChipAsset(GameObject prefab, int data_no, int no);
	/// <summary>
	/// LOAD_ALL advances with ++, so FACI must stay directly after it.
	/// </summary>
	private enum eChipLoadStep
	{
		NONE = 0,
		LOAD_ALL ,
		FACI,
		CONST,
		COLL,
		FINISH,
	}

	//=========================================================================
	/*!
	 *	データ
	 */
	//=========================================================================
	// レース読み込みID
	private string[] m_ModelOtherName = new string[]
	{
		"3D/Effect/ef_grid/ef_grid",
		"3D/VillageObject/vo_area/vo_area"
	};
	/// <summary>
	/// -1 means no skeleton is loaded yet; ContDragonSkeletonModelLoad compares against it to
	/// decide whether the old model must be dropped.
	/// </summary>
	private int		m_SkeletonNo = -1;
	private int		m_TownNo = -1;
	/// <summary>
	/// Sized [ModelName rows, 4] in ContModelLoad; rows follow the MODEL column of the chip table.
	/// </summary>
	public GameObject[,]	m_ObjData;				//!< チップモデルデータ
	public GameObject		m_ObjCursor;			//!< カーソルモデルデータ
	/// <summary>
	/// Fixed 5x3 grid, matching the range SetConstAssetModel scans in m_ConstructionModelName.
	/// </summary>
	public GameObject[,]	m_ObjConstData;			//!< 建築チップモデルデータ
	public GameObject[]		m_ObjArrow;				//!< 矢印モデルデータ
	public GameObject		m_ObjDevArea;			//!< 開拓地情報エリア
	private GameObject		m_ObjMapRoot;			//!< マップのルート
	/// <summary>
	/// Prefabs only; the instantiated copies live in m_BoxCollider, and only those copies are
	/// destroyed in Release.
	/// </summary>
	private GameObject[]	m_ObjBoxCollider;		//!< 当たり判定用BoxCollider
	
	private Model			m_ModSkeleton;			//!< スケルトンモデルデータ
	private Model			m_ModTown;				//!< 街モデルデータ
	private Model[]			m_ModCursor;			//!< カーソルモデルデータ
	private Model[]			m_ModArrow;				//!< 矢印モデルデータ
	private GameObject[]	m_BoxCollider;

	/// <summary>
	/// Set on a download error. Afterwards ChipAssetLoad returns 2 without reading and
	/// ContBgModelLoad returns false. Initialize and ContChangeScene clear it.
	/// </summary>
	private bool			m_BgLoadFailed;
	private eChipLoadStep	m_ChipLoadStep;
	/// <summary>
	/// Next chip table row to process. A stage that returns false keeps it at the pending row, and
	/// a finished stage resets it to 0 for the next stage.
	/// </summary>
	private int				m_ChipLoadIndex;

//─────────────────────
//@name プロパティ
//─────────────────────
	/*!
	 *	レースモデルを返す
	 */
	public GameObject[,] ObjModel {
		get { return m_ObjData; }
	}

	/*!
	 *	カーソルモデルを返す
	 */
	public GameObject ObjCursor {
		get { return m_ObjCursor; }
	}

	/*!
	 *	建築物レースモデルを返す
	 */
	public GameObject[,] ObjConst {
		get { return m_ObjConstData; }
	}

	/*!
	 *	開拓地情報エリアオブジェクト
	 */
	public GameObject ObjDevArea {
		get { return m_ObjDevArea; }
	}

	/*!
	 *	モデル配置のルートを返す
	 */
	public GameObject ModelRoot {
		get { return m_ObjMapRoot; }
	}

	/*!
	 *	スケルトンモデル
	 */
	public Model ModSkeleton {
		get { return m_ModSkeleton; }
	}

	/*!
	 *	街モデル
	 */
	public Model ModTown {
		get { return m_ModTown; }
	}

	/*!
	 *	カーソルモデルを返す
	 */
	public Model[] ModCursor {
		get { return m_ModCursor; }
	}

	/*!
	 *	矢印モデルを返す
	 */
	public Model[] ModArrow {
		get { return m_ModArrow; }
	}

//──────────────────────────────
//@name コンストラクタ・デストラクタ
//──────────────────────────────
	/*!
	 *	コンストラクタ
	 */
	public VillageMapModelResource()
	{
		// The root is created once here; Release and ContChangeScene leave it in place, so all
		// parented models share it across reloads.
		m_ObjMapRoot = new GameObject("Map Root");
	}

//──────────────────────────────
//@name 公開関数
//──────────────────────────────
	/*!
	 *	@brief	初期化
	 */
	public void Initialize()
	{
		m_SkeletonNo = -1;
		m_TownNo = -1;
		m_BgLoadFailed = false;
		// Only restarts the load sequence from the download check; loaded data is not cleared
		// here.
		m_ChipLoadStep = eChipLoadStep.NONE;
	}

	/*!
	 *	@brief	解放
	 */
	public void Release()
	{
		// 各種モデルデータの解放
		Model.Delete(m_ModSkeleton);
		// Release deletes the created models and destroys the collider instances; the prefab
		// references are dropped separately in ContChangeScene.
		m_ModSkeleton = null;
		Model.Delete(m_ModTown);
		m_ModTown = null;
		if( m_ModCursor != null )
		{
			for( int i = 0; i < (int)eCursorType.NUM; i++ )
			{
				if( m_ModCursor[i] != null )
				{
					Model.Delete( m_ModCursor[i] );
					m_ModCursor[i] = null;
				}
			}
			m_ModCursor = null;
		}
		if( m_ModArrow != null )
		{
			for( int i = 0; i < (int)eArrowType.NUM; i++ )
			{
				if( m_ModArrow[i] != null )
				{
					Model.Delete( m_ModArrow[i] );
					m_ModArrow[i] = null;
				}
			}
			m_ModArrow = null;
		}

		if( m_BoxCollider != null )
		{
			for( int i = 0; i < (int)eBoxCollType.NUM; i++ )
			{
				if( m_BoxCollider[i] != null )
				{
					MonoBehaviour.Destroy( m_BoxCollider[i] );
					m_BoxCollider[i] = null;
				}
			}
			m_BoxCollider = null;
		}

	}

	/*!
	 *	@brief	モデルの読み込み継続
	 */
	public bool ContModelLoad()
	{
		// ModelName holds 6 columns per row, so Length / 6 is the row count; only the first 4
		// columns get a slot. For example, 60 entries give a 10x4 m_ObjData.
		int sou = VillageMapTable.m_ModelName.Length / 6;
		int kou = 4;

		if( m_ChipLoadStep == eChipLoadStep.NONE )
		{
			// ダウンロード終了してるか
			if( AssetBundleData.GetDownloadStep() == AssetBundleData.eDownloadStep.END )
			{	// ダウンロード終了
				m_ChipLoadStep = eChipLoadStep.LOAD_ALL;
				m_ChipLoadIndex = 0;

				//!< チップモデルデータ確保
				m_ObjData = new GameObject[sou,kou]; 
				// 初期化
				Array.Clear(m_ObjData, 0, sou*kou);
			}
			else
			{	// ダウンロード途中
				return false;
			}
		}

		// Returns false until every chip stage has completed; the cursor and arrow setup below
		// runs only after FINISH.
		if( !ContAssetModelLoad() )
		{
			return false;
		}

		// その他
		m_ObjCursor = (GameObject)UnityTool.Resources_Load(m_ModelOtherName[0]);
		// Both cursor types are built from the same prefab, start hidden on layer 16 and hang
		// under the map root.
		m_ModCursor = new Model[(int)eCursorType.NUM];

		for( int i = 0; i < (int)eCursorType.NUM; i++ )
		{
			m_ModCursor[i] = Model.Create(m_ObjCursor);
			m_ModCursor[i].ColliderEnable = false;
			m_ModCursor[i].Layer = 16;
			m_ModCursor[i].Parent = ModelRoot;
			m_ModCursor[i].Enable = true;
			m_ModCursor[i].Visible = false;
		}

		m_ObjDevArea = (GameObject)UnityTool.Resources_Load(m_ModelOtherName[1]);

		// 矢印
		m_ObjArrow = new GameObject[(int)eArrowType.NUM];
		m_ModArrow = new Model[(int)eArrowType.NUM];

		// Suffixes are indexed by eArrowType, so their order must follow that enum.
		string[] signal = new string[]
		{
			"02",
			"03",
			"23",
			"32"
		};

		for( int i = 0; i < (int)eArrowType.NUM; i++ )
		{
			m_ObjArrow[i] = (GameObject)UnityTool.Resources_Load("3D/VillageObject/vo_signal/vo_signal_"+ signal[i] );
			m_ModArrow[i] = Model.Create(m_ObjArrow[i]);
			m_ModArrow[i].ColliderEnable = false;
			m_ModArrow[i].Layer = 16;
			m_ModArrow[i].Parent = ModelRoot;
			m_ModArrow[i].Enable = true;
			m_ModArrow[i].Visible = false;
		}

		// 終了
		return true;
	}

	private bool ContAssetModelLoad()
	{
		switch (m_ChipLoadStep) {
		case eChipLoadStep.LOAD_ALL:
			// 1 advances to FACI; 2 or 3 show the download error page and set the failure flag;
			// any other value keeps polling.
			int ret = AssetBundleData.ContReadReq("vi000");
			switch (ret) {
			case 1:
				m_ChipLoadStep++;
				break;
			case 2:
			case 3:
				ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(
					eErrorType.DOWNLOAD_ERROR, 
					-10, string.Empty);
				m_BgLoadFailed = true;
				break;
			}
			break;
		case eChipLoadStep.FACI:
			if (ContFaciAssetModelLoad()) {
				m_ChipLoadStep = eChipLoadStep.CONST;
				// The construction grid is allocated just before CONST fills it through
				// SetConstAssetModel.
				int sou = 5;
				int kou = 3;

				m_ObjConstData = new GameObject[sou,kou];
				Array.Clear(m_ObjConstData, 0, sou*kou);
			}
			break;
		case eChipLoadStep.CONST:
			if (ContConstAssetModelLoad()) {
				m_ChipLoadStep = eChipLoadStep.COLL;
				// Both collider arrays must exist before COLL, since SetCollisionAssetModel writes
				// into them.
				m_ObjBoxCollider = new GameObject[(int)eBoxCollType.NUM];
				m_BoxCollider = new GameObject[(int)eBoxCollType.NUM];
			}
			break;
		case eChipLoadStep.COLL:
			if (ContCollisionAssetModelLoad()) {
				m_ChipLoadStep = eChipLoadStep.FINISH;
			}
			break;
		default:
			break;
		}
		return m_ChipLoadStep == eChipLoadStep.FINISH;
	}

	private bool ContFaciAssetModelLoad()
	{
		// The chip table has 3 columns per row, so Length / 3 is its row count.
		int sou = VillageMapTable.m_ChipType.Length / 3;

		// Handles rows whose ASSET value is 1 in a single call, reading the named prefabs without
		// polling; every other row is skipped, and the method always reports done.
		for( int i=m_ChipLoadIndex; i<sou; i++ )
		{
			if( VillageMapTable.m_ChipType[i, (int)eChipType.ASSET] == 0 )
			{	// アセット不要なのでスルー
				m_ChipLoadIndex++;
				continue;
			}

			// アセット取得
			bool rel = false;
			if( VillageMapTable.m_ChipType[i, (int)eChipType.ASSET] == 1 )
			{
				rel = true;
			}

			if(rel == false) {
				m_ChipLoadIndex++;
				continue;
			}

			ChipFromAssetToResource(
				i,
				// SetFaciAssetModel
				new SetChipAsset(SetFaciAssetModel));

			m_ChipLoadIndex++;
		}
		m_ChipLoadIndex = 0;
		return true;
	}
	private bool ContConstAssetModelLoad()
	{
		int sou = VillageMapTable.m_ChipType.Length / 3;

		for( int i=m_ChipLoadIndex; i<sou; i++ )
		{
			// CONST handles only ASSET value 2, COLL value 4 and the develop loader value 3, so
			// each row is loaded by exactly one stage.
			if( VillageMapTable.m_ChipType[i, (int)eChipType.ASSET] != 2 )
			{	// アセット不要なのでスルー
				m_ChipLoadIndex++;
				continue;
			}

			// アセット取得
			int ret = ChipAssetLoad(
						i,
						// SetConstAssetModel
						new SetChipAsset(SetConstAssetModel));

			// 1 (loaded) and 2 (skipped or failed earlier) move to the next row; 0 returns false
			// with m_ChipLoadIndex still on this row, so the next call retries it.
			switch (ret) {
			case 1:
				m_ChipLoadIndex++;
				break;
			case 2:
				m_ChipLoadIndex++;
				break;
			case 0:
				return false;
			default:
				break;
			}
		}
		m_ChipLoadIndex = 0;

		// The "vi000" bundle read in LOAD_ALL is handed for deletion only after CONST, once FACI
		// no longer needs it.
		AssetBundleData.SetDeleteDataAssetBundleName("vi000");

		return true;
	}

	private bool ContCollisionAssetModelLoad()
	{
		int sou = VillageMapTable.m_ChipType.Length / 3;

		for( int i=m_ChipLoadIndex; i<sou; i++ )
		{
			if( VillageMapTable.m_ChipType[i, (int)eChipType.ASSET] != 4 )
			{	// アセット不要なのでスルー
				m_ChipLoadIndex++;
				continue;
			}
			
			// アセット取得
			int ret = ChipAssetLoad(
							i, new SetChipAsset(SetCollisionAssetModel));

			switch (ret) {
			case 1:
				m_ChipLoadIndex++;
				break;
			case 2:
				m_ChipLoadIndex++;
				break;
			case 0:
				return false;
			}
		}
		m_ChipLoadIndex = 0;

		// 終了
		return true;
	}

	/// <summary>
	/// Driven separately through ContDevelopModelLoad; it stores into m_ObjData, so ContModelLoad
	/// must have allocated that first.
	/// </summary>
	private bool ContDevAssetModelLoad()
	{
		int sou = VillageMapTable.m_ChipType.Length / 3;

		for( int i=m_ChipLoadIndex; i<sou; i++ )
		{
			if( VillageMapTable.m_ChipType[i, (int)eChipType.ASSET] != 3 )
			{	// アセット不要なのでスルー
				m_ChipLoadIndex++;
				continue;
			}
			
			// アセット取得
			int ret = ChipAssetLoad(
						i,
						// SetFaciAssetModel
						new SetChipAsset(SetFaciAssetModel));

			switch (ret) {
			case 1:
				m_ChipLoadIndex++;
				break;
			case 2:
				m_ChipLoadIndex++;
				break;
			case 0:
				return false;
			}
		}
		m_ChipLoadIndex = 0;

		// 終了
		return true;
	}

	/// <summary>
	/// Slot 0 is stored in column 0 of the row from the MODEL column without any name check. Other
	/// slots go to the first of that row's 4 model names containing the asset name. If none
	/// matches, column 0 of the first later row whose name contains it is used. For example, a
	/// match in m_ModelName[r,2] stores the prefab at m_ObjData[r,2].
	/// </summary>
	private void SetFaciAssetModel(GameObject prefab, int asset_idx, int no)
	{
		int kou = 0;
		int i = VillageMapTable.m_ChipType[asset_idx, (int)eChipType.MODEL];
		if(no == 0) {
			m_ObjData[i, no] = prefab;
			return;
		}
		
		string strAssetName = VillageMapTable.m_ChipAssetName[asset_idx, no];
		if(strAssetName != string.Empty ) {
			for(kou = 0; kou < 4; kou++) {
				if(VillageMapTable.m_ModelName[i, kou] != null &&
				   VillageMapTable.m_ModelName[i, kou].IndexOf(strAssetName) != -1 ) {
					m_ObjData[i, kou] = prefab;
					return;
				}
			}
			for(i = VillageMapTable.m_ChipType[asset_idx, (int)eChipType.MODEL];
			    i < VillageMapTable.m_ModelName.Length / 6;
			    i++) {
				if(VillageMapTable.m_ModelName[i,0].
				   IndexOf(strAssetName) != -1) {
					m_ObjData[i, 0] = prefab;
					return;
				}
			}
		}
	}

	/// <summary>
	/// Stores the prefab in the first cell, scanning row by row, whose construction name contains
	/// the asset name; an empty asset name stores nothing.
	/// </summary>
	private void SetConstAssetModel(GameObject prefab, int asset_idx, int no)
	{
		int sou = 0;
		int kou = 0;

		string strAssetName = VillageMapTable.m_ChipAssetName[asset_idx, no];
		if(strAssetName != string.Empty ) {
			for(sou = 0; sou < 5; sou++) {
				for(kou = 0; kou < 3; kou++) {
					if(VillageMapTable.m_ConstructionModelName[sou, kou] != null &&
					   VillageMapTable.m_ConstructionModelName[sou, kou].IndexOf(strAssetName) != -1) {
						m_ObjConstData[sou, kou] = prefab;
						return;
					}
				}
			}
		}
	}

	/// <summary>
	/// The instance is made at once with its collider disabled; AttachBoxCollider enables it when
	/// it is placed.
	/// </summary>
	private void SetCollisionAssetModel(GameObject prefab, int asset_idx, int no)
	{
		m_ObjBoxCollider[no] = prefab;
		m_BoxCollider[no] = MonoBehaviour.Instantiate(m_ObjBoxCollider[no]) as GameObject;
		BoxCollider box_coll = m_BoxCollider[no].GetComponent<BoxCollider>();
		if( box_coll != null )
		{
			box_coll.enabled = false;	// 一旦、無効にしておく
		}
	}

	/// <summary>
	/// Polls the chip's bundle by ASSET_ID. On 1, an empty slot 0 means the bundle's main asset is
	/// loaded and passed as slot 0. Otherwise each named slot up to 14 is loaded, stopping at the
	/// first empty one. The bundle is then marked for deletion. On 3 the error page is shown and
	/// the failure flag is set, and the raw result is returned to the stage.
	/// </summary>
	private int ChipAssetLoad(int no, SetChipAsset set_func)
	{
		if( m_BgLoadFailed ) {
			return 2;
		}

		GameObject prefab = null;
		ComDispIcon.Instance.SetDispLoadingReq();
		int ret = AssetBundleData.ContReadReq(
						AssetBundleDef.eKind.MOD_FACI,
						VillageMapTable.m_ChipType[no, (int)eChipType.ASSET_ID]);
		
		switch (ret) {
		case 1:
			if( VillageMapTable.m_ChipAssetName[no, 0] == String.Empty) {
				prefab = AssetBundleData.InitData(
						AssetBundleDef.eKind.MOD_FACI,
						VillageMapTable.m_ChipType[no, (int)eChipType.ASSET_ID])
					as GameObject;
				if(prefab != null) {
					// callback
					set_func(prefab, no, 0);
				}
			}else {
				for(int i = 0; i < 14; i++) {
					if(VillageMapTable.m_ChipAssetName[no, i] == string.Empty) {
						break;
					}
					prefab = AssetBundleData.InitData(
						VillageMapTable.m_ChipAssetName[no, i],
						AssetBundleDef.eKind.MOD_FACI,
						VillageMapTable.m_ChipType[no, (int)eChipType.ASSET_ID])
						as GameObject;
					if(prefab != null) {
						// callback
						set_func(prefab, no, i);
					}
				}
			}
			AssetBundleData.SetDeleteData(
					AssetBundleData.GetAssetDataNo(
						AssetBundleDef.eKind.MOD_FACI,
						VillageMapTable.m_ChipType[no, (int)eChipType.ASSET_ID]));
			break;
		case 3:
			ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(
				eErrorType.DOWNLOAD_ERROR, 
				-10, string.Empty);
			m_BgLoadFailed = true;
			break;
		case 2:
			break;
		}
		return ret;
	}

	/// <summary>
	/// Reads named prefabs directly with bundle id 0 and no read request or polling, so it finishes
	/// within the call; the same 14-slot limit applies.
	/// </summary>
	private void ChipFromAssetToResource(int no, SetChipAsset set_func)
	{
		GameObject prefab = null;
		ComDispIcon.Instance.SetDispLoadingReq();
		
		for(int i = 0; i < 14; i++) {
			if(VillageMapTable.m_ChipAssetName[no, i] == String.Empty) {
				break;
			}
			prefab = AssetBundleData.InitData(
							VillageMapTable.m_ChipAssetName[no, i],
							AssetBundleDef.eKind.MOD_FACI,
							0)
						as GameObject;
			if(prefab != null) {
				// callback
				set_func(prefab, no, i);
			}
		}
	}

	/*!
	 *	@brief	開拓地モデルの読み込み継続
	 */
	public bool ContDevelopModelLoad()
	{
		// アセットでの読み込み
		return ContDevAssetModelLoad();
	}

	/*!
	 *	@brief	開拓地モデルのみの解放
	 */
	public void ContDevelopModelRelease()
	{
		// Only drops references for the rows in m_DevelopModelIndexList, across all 4 columns; the
		// prefabs themselves are not destroyed here.
		int kou = 4;

		// アセットを解放
		if( m_ObjData != null )
		{
			for( int index = 0; index < VillageMapTable.m_DevelopModelIndexList.Length; index++ )
			{
				int i = VillageMapTable.m_DevelopModelIndexList[index];

				// チップモデルデータの解放
				for( int j=0; j<kou; j++ )
				{
					if( m_ObjData[i,j] != null) {
						m_ObjData[i,j] = null;
					}					
				}
			}
		}
	}

	/*!
	 *	@brief	ドラゴンスケルトンモデルの解放
	 */
	public void ContDragonSkeletonModelRelease()
	{
		// スケルトンモデルの解放
		if( m_ModSkeleton != null )
		{
			Model.Delete(m_ModSkeleton);
			m_ModSkeleton = null;
		}

		// Runs even when no skeleton was held, so any now-unreferenced assets are still unloaded.
		ResourceManager.Instance.UnloadUnusedAssets();
	}

	/*!
	 *	@brief	建築物モデルのみの解放
	 */
	public void ContConstModelRelease()
	{
		int kou = 4;

		// アセットを解放
		if( m_ObjData != null )
		{
			for( int index = 0; index < VillageMapTable.m_TownModelIndexList.Length; index++ )
			{
				int i = VillageMapTable.m_TownModelIndexList[index];

				// チップモデルデータの解放
				for( int j=0; j<kou; j++ )
				{
					if( m_ObjData[i,j] != null) {
						m_ObjData[i,j] = null;
					}					
				}
			}
		}
	}

	/*!
	 *	街モデルの解放
	 */
	public void ContTownModelRelease()
	{
		// 街モデルの解放
		if( m_ModTown != null )
		{
			Model.Delete(m_ModTown);
			m_ModTown = null;
		}

		ResourceManager.Instance.UnloadUnusedAssets();
	}

	/*!
	 *	@brief	ドラゴンスケルトンモデルの読み込み継続
	 */
	public bool ContDragonSkeletonModelLoad()
	{
		// ユーザーデータから街のNoを取得
		int no = ParamCommon.GetCorpse(ComUser.VillageMapNo).GetParam(1);

		if( (m_SkeletonNo != -1) && (m_SkeletonNo != no) )
		{
			if( m_ModSkeleton != null )
			{
				Model.Delete(m_ModSkeleton);
				m_ModSkeleton = null;
			}

			ResourceManager.Instance.UnloadUnusedAssets();
		}
		m_SkeletonNo = no;

		// アセットでの読み込み
		return ContBgModelLoad(AssetBundleDef.eKind.MOD_GROUND, ref m_ModSkeleton, m_SkeletonNo);
	}

	/*!
	 *	@brief	街モデルの読み込み
	 */
	public bool ContTownModelLoad()
	{
		// The town always uses bundle number 0.
		m_TownNo = 0;

		// アセットでの読み込み
		return ContBgModelLoad(AssetBundleDef.eKind.MOD_TOWN, ref m_ModTown, m_TownNo);
	}

	/// <summary>
	/// Returns true on result 1 with the model rebuilt from the prefab. It also returns true on
	/// result 2, with the previous model deleted and left null. Result 3 returns false after the
	/// error page. Any other result returns false, so the caller keeps polling.
	/// </summary>
	private bool ContBgModelLoad(AssetBundleDef.eKind kind, ref Model model, int no)
	{
		GameObject prefab = null;

		if( m_BgLoadFailed ) {
			return false;
		}
		
		ComDispIcon.Instance.SetDispLoadingReq();
		
		int ret = AssetBundleData.ContReadReq(kind, no);
		switch (ret) {
		case 1:
			prefab = AssetBundleData.InitData(kind, no) as GameObject;
			break;
		case 3:
			ComDisp2DJumpSceneRequest.ErrorPage_SetRequest(
				eErrorType.DOWNLOAD_ERROR, 
				-10, string.Empty);
			m_BgLoadFailed = true;
			return false;
		case 2:
			break;
		default:
			return false;
		}
		
		// Any previous model is deleted before replacement, so loading the same number again
		// rebuilds it rather than keeping two copies.
		if( model != null ) {
			Model.Delete(model);
			model = null;
		}
		
		if (prefab != null)
		{
			model = Model.Create(prefab);
			model.Layer = 13;
			AssetBundleData.SetDeleteData(
					AssetBundleData.GetAssetDataNo(kind, no));
		}
		return true;
	}

	/*!
	 *	@brief	シーンの移動時のリソース除外
	 */
	public void ContChangeScene()
	{
		// Release runs first, then all prefab references are dropped and the failure flag cleared.
		// m_ChipLoadStep is left as it is, so Initialize must run before ContModelLoad is used
		// again.
		int sou = VillageMapTable.m_ModelName.Length / 6;
		int kou = 4;

		// 全部消す
		Release();

		// アセットを解放
		if( m_ObjData != null )
		{
			for( int i=0; i<sou; i++ )
			{
				for( int j=0; j<kou; j++ )
				{
					if( m_ObjData[i,j] != null ) {
						m_ObjData[i,j] = null;
					}
				}
			}
			m_ObjData = null;
		}

		sou = 5;
		kou = 3;

		// 建築物用アセットの解放
		if( m_ObjConstData != null )
		{
			for( int i=0; i<sou; i++ )
			{
				for( int j=0; j<kou; j++ )
				{
					if( m_ObjConstData[i,j] != null ) {
						m_ObjConstData[i,j] = null;
					}
				}
			}
			m_ObjConstData = null;
		}

		// 各種モデルデータの解放
		if( m_ObjCursor != null )
		{
			m_ObjCursor = null;
		}

		if( m_ObjDevArea != null )
		{
			m_ObjDevArea = null;
		}

		// 矢印
		if( m_ObjArrow != null )
		{
			for( int i = 0; i < (int)eArrowType.NUM; i++ )
			{
				if( m_ObjArrow[i] != null )
				{
					m_ObjArrow[i] = null;
				}
			}
			m_ObjArrow = null;
		}

		// 当たり判定用 BoxCollider
		if( m_ObjBoxCollider != null )
		{
			for( int i = 0; i < (int)eBoxCollType.NUM; i++ )
			{
				if( m_ObjBoxCollider[i] != null )
				{
					m_ObjBoxCollider[i] = null;
				}
			}
			m_ObjBoxCollider = null;
		}

		m_BgLoadFailed = false;
	}

	/*!
	 *	@brief	街・スケルトンのグリッド表示の有効化
	 */
	public void SetTownGridVisible( bool visible )
	{
		// Toggles only the town model's "grid" child; nothing happens when the town model or that
		// child is missing.
		if( m_ModTown != null )
		{
			Transform trans = m_ModTown.transform.FindChild("grid");
			if( trans != null )
			{
				trans.gameObject.SetActive(visible);
			}
		}
	}

	/*!
	 *	当たり判定オブジェクト位置の設定
	 */
	public void AttachBoxCollider(eBoxCollType type, Transform transform)
	{
		// There is one instance per size, so attaching the same type again moves it from its
		// previous parent; it is placed at the parent's local origin with its collider enabled.
		if( m_BoxCollider != null )
		{
			int index = (int)type;
			// 指定されたサイズにあったBoxColliderを割り当てる
			if( m_BoxCollider[index ] != null )
			{
				m_BoxCollider[index ].transform.parent = transform;
				m_BoxCollider[index ].transform.localPosition = Vector3.zero;
				m_BoxCollider[index ].GetComponent<BoxCollider>().enabled = true;
			}
		}
	}

	/*!
	 *	当たり判定オブジェクト位置の解除
	 */
	public void DetachBoxCollider(eBoxCollType type)
	{
		if( m_BoxCollider != null )
		{
			int index = (int)type;
			// 指定されたサイズにあったBoxColliderの割り当てを解除する
			if( m_BoxCollider[index ] != null )
			{
				// Unparenting moves the instance back to the scene root, and its collider stays
				// disabled until the next attach.
				m_BoxCollider[index ].transform.parent = null;
				m_BoxCollider[index ].GetComponent<BoxCollider>().enabled = false;
			}
		}
	}

	/*!
	 *	街が進化した状態を作る
	 */
	public void EvolveTown()
	{
		if( m_ModTown != null )
		{
			Transform trans = m_ModTown.transform.FindChild("cmp");
			if( trans == null )
			{
				return;
			}

			// 火以外
			string[] name = new string[]{
				"tw_cmp_a_00",
				"tw_cmp_a_01",
				"tw_cmp_a_02"
			};
			// 火の光
			string[] flare_name = new string[]{
				"tw_cmp_b_01",
				"tw_cmp_b_02"
			};

			// Owned character count picks the variant. Below 5 it is 0, from 5 to 9 it is 1, and
			// from 10 to 19 it is 2 with flare 0. From 20 it is 2 with flare 1; 12 characters, for
			// example, activate tw_cmp_a_02 and tw_cmp_b_01.
			int name_no = 0;
			int flare_no = 0;
			// 街のレベル
			if( ComUser.OwnerCharaNum >= 20 )
			{
				name_no = 2;
				flare_no = 1;
			}
			else if( ComUser.OwnerCharaNum >= 10 )
			{
				name_no = 2;
				flare_no = 0;
			}
			else if( ComUser.OwnerCharaNum >= 5 )
			{
				name_no = 1;
				flare_no = 0;
			}
			else
			{
				name_no = 0;
				flare_no = 0;
			}

			// Only the chosen child stays active; the others are switched off, so a lower count
			// also reverts a higher variant.
			for( int index = 0; index < 3; index++ )
			{
				Transform target_trans = trans.FindChild(name[index]);
				if( target_trans != null )
				{
					target_trans.gameObject.SetActive(index == name_no);
				}
			}
			for( int index = 0; index < 2; index++ )
			{
				Transform target_trans = trans.FindChild(flare_name[index]);
				if( target_trans != null )
				{
					target_trans.gameObject.SetActive(index == flare_no);
				}
			}

			if( name_no >= 1 )
			{
				// User level picks one torch. Below 10 it is 0, from 10 to 19 it is 1, from 20 to
				// 29 it is 2, and from 30 on it is 3. For example, variant 2 at level 25 activates
				// "a_02_cmp_torch_03" and turns off 01, 02 and 04.
				int light_no = 0;
				// ユーザーレベル
				if( ComUser.UserLevel >= 30 )
				{
					light_no = 3;
				}
				else if( ComUser.UserLevel >= 20 )
				{
					light_no = 2;
				}
				else if( ComUser.UserLevel >= 10 )
				{
					light_no = 1;
				}
				else
				{
					light_no = 0;
				}

				Transform target_trans = trans.FindChild(name[name_no]);
				if( target_trans != null)
				{
					string light_name = string.Format("a_{0:D2}_cmp_torch_", name_no);
					for( int index = 0; index < 4; index++ )
					{
						// 炎の光
						string light_torch_name = light_name + (index+1).ToString("D2");
						Transform light_trans = target_trans.FindChild(light_torch_name);
						if( light_trans != null )
						{
							light_trans.gameObject.SetActive(index == light_no);
						}
					}
				}
			}

		}
	}
}
