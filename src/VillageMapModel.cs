/*
 * Owns the village map's two chip sets (construct and develop), the shared model resource and the
 * camera, and decides which set is current and visible. Each frame ContMain lets the current set
 * read map changes and touches, updates the camera, then clears every one-frame request. Forbid
 * flags and the cursor-off request therefore have to be set again each frame, before ContMain
 * runs. Loading goes chip models first, then each ground model, and a finished ground load
 * initializes the camera with the remembered mode. Visibility is the AND of SetVisible and
 * DispReq, applied through SetModelVisible, which always hides whichever set is not current.
 */
using UnityEngine;

/// <summary>
/// 村マップのモデル制御。建造・開拓の２つの表示モード、モデルの読み込み、カメラ、カーソル、
/// 入力の禁止を持つ。入力の禁止は１フレームごとのリクエストで、ContMain の最後に解除する。
/// </summary>
public class VillageMapModel
{
	//-------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------

	private VillageMain					m_Main;					// 村メイン
	private VillageMapModelResource		m_ModelResource;		// モデル関連
	private VillageMapCamera			m_MapCamera;			// カメラ
	private VillageMapModelConst		m_MapModelConst;		// 建造モード
	private VillageMapModelDevelop		m_MapModelDevelop;		// 開拓モード
	private VillageMapModelBase			m_MapModelCurr;			// 現在のモード
	/// <summary>
	/// Starts as DEVELOPMENT to match the constructor making the develop set current; ChangeMapMode
	/// keeps the two in step.
	/// </summary>
	private VillageDefine.eMapMode		m_MapMode = VillageDefine.eMapMode.DEVELOPMENT;

	// 入力の禁止（１フレーム）
	private bool			m_ForbidInput = false;
	private bool			m_ForbidZoom = false;
	private bool			m_ForbidMove = false;
	private bool			m_ForbidLong = false;
	// カメラ操作の入力（前フレーム・現フレーム）
	private bool			m_InputFg1 = false;
	/// <summary>
	/// Set during a frame through SetInputFg2; ContMain shifts it into m_InputFg1, so InputFg1
	/// reports the value from the previous frame.
	/// </summary>
	private bool			m_InputFg2 = false;

	/// <summary>
	/// Consumed in ContMain after the current set's cursor update, so the cursor is hidden for that
	/// one frame only.
	/// </summary>
	private bool			m_CursorOffOnce = false;	// カーソルを１フレーム消す
	private bool			m_DispReq = false;			// 表示リクエスト
	private bool			m_Visible = true;			// 表示
	private bool			m_TownGridDisp = false;		// 街のグリッド表示

	// 読み込み済み
	private bool			m_ChipLoadFg = false;
	/// <summary>
	/// Cleared by InitStart and ContChangeScene; set only once the matching load reports
	/// completion, after which the load calls skip all work and return true.
	/// </summary>
	private bool			m_TownLoadFg = false;
	private bool			m_DevelopLoadFg = false;

	//-------------------------------------------------------------
	// プロパティ
	//-------------------------------------------------------------

	public VillageMapModelResource ModelResource { get { return m_ModelResource; } }
	public VillageMapCamera MapCamera { get { return m_MapCamera; } }
	public VillageMapModelBase MapModelCurr { get { return m_MapModelCurr; } }
	/// <summary>
	/// Reads from whichever set is current, so the same property gives a different grid after
	/// ChangeMapMode.
	/// </summary>
	public MapChip[,] Chip { get { return m_MapModelCurr.Chip; } }
	/// <summary>
	/// Always the construct set's move chip, whatever mode is current.
	/// </summary>
	public MapChip MoveChip { get { return m_MapModelConst.MoveChip; } }
	public GameObject ObjCamera { get { return m_MapCamera.ObjCamera; } }
	public CameraAnimeController CamAnimeCont { get { return m_MapCamera.CamAnimeCont; } }
	public bool InputFg1 { get { return m_InputFg1; } }
	public bool TownGridDisp { get { return m_TownGridDisp; } }

	public bool ForbidInput { get { return m_ForbidInput; } set { m_ForbidInput = value; } }
	public bool ForbidZoom { get { return m_ForbidZoom; } set { m_ForbidZoom = value; } }
	public bool ForbidMove { get { return m_ForbidMove; } set { m_ForbidMove = value; } }
	public bool ForbidLong { get { return m_ForbidLong; } set { m_ForbidLong = value; } }

	public bool DispReq {
		get { return m_DispReq; }
		set {
			// Visibility is re-applied only when the value changes, so repeating the same value
			// costs nothing.
			if (m_DispReq != value) {
				m_DispReq = value;
				SetModelVisible();
			}
		}
	}

	//-------------------------------------------------------------
	// メソッド
	//-------------------------------------------------------------

	// コンスト
	public VillageMapModel(VillageMain main, VillageMapMain map_main)
	{
		m_Main = main;
		m_ModelResource = new VillageMapModelResource();
		m_MapCamera = new VillageMapCamera(main, map_main, this);
		m_MapModelConst = new VillageMapModelConst(main, map_main, this);
		m_MapModelDevelop = new VillageMapModelDevelop(main, map_main, this);
		// Develop is current at start; SetModelVisible then hides the construct set, and because
		// m_DispReq starts false it hides the develop set too.
		m_MapModelCurr = m_MapModelDevelop;
		SetModelVisible();
	}

	// 初期化
	public void InitStart()
	{
		// Resetting the flags makes the next ContModelLoad and ground load calls load again.
		m_ModelResource.Initialize();
		m_ChipLoadFg = false;
		m_TownLoadFg = false;
		m_DevelopLoadFg = false;
	}

	// シーンの移動時の解放
	public void ContChangeScene()
	{
		// Both chip grids are emptied; the move chip is cleared and rebuilt the same way, then the
		// load flags force a fresh load in the next scene.
		m_MapModelConst.Release();
		m_MapModelDevelop.Release();
		m_MapModelConst.MoveChip.SetMapDataClear();
		m_MapModelConst.MoveChip.SetModel();
		m_ModelResource.ContChangeScene();
		m_ChipLoadFg = false;
		m_TownLoadFg = false;
		m_DevelopLoadFg = false;
	}

	// メイン
	public void ContMain()
	{
		// マップのチップとタッチ
		m_MapModelCurr.ContMapCheck();

		// カメラ
		m_MapCamera.Update();

		// カーソルを１フレーム消す
		if (m_CursorOffOnce && m_ModelResource.ModCursor != null) {
			// Runs after ContMapCheck, whose cursor update may just have shown the main cursor, so
			// a cursor-off request wins for this frame.
			foreach (Model cursor in m_ModelResource.ModCursor) {
				cursor.Visible = false;
			}
		}

		// １フレームのリクエストを解除
		m_InputFg1 = m_InputFg2;
		m_InputFg2 = false;
		m_CursorOffOnce = false;
		m_ForbidInput = false;
		m_ForbidZoom = false;
		m_ForbidMove = false;
		m_ForbidLong = false;
	}

	// カメラの位置調整
	public void AdjustCamera()
	{
		m_MapCamera.Adjust();
	}

	//-------------------------------------------------------------
	// 読み込み
	//-------------------------------------------------------------

	// チップモデルの読み込み
	public bool ContModelLoad()
	{
		// Polled until the resource reports done, and true on every call after that. On the first
		// success every chip of both sets gets NewFg, so chips placed before the models existed
		// are rebuilt.
		if (!m_ChipLoadFg) {
			m_ChipLoadFg = m_ModelResource.ContModelLoad();
			if (m_ChipLoadFg) {
				// 読み込み前に置いたチップのモデルを作り直す
				foreach (MapChip chip in m_MapModelConst.Chip) {
					chip.NewFg = true;
				}
				foreach (MapChip chip in m_MapModelDevelop.Chip) {
					chip.NewFg = true;
				}
			}
		}
		return m_ChipLoadFg;
	}

	// 街の地面モデルの読み込み
	public bool ContGroundModelLoad()
	{
		if (!m_TownLoadFg) {
			// False while the town model is still loading. Once loading is done, the flag is set
			// and the camera is initialized even if ModTown is null; only the ground set-up is
			// skipped.
			if (!m_ModelResource.ContTownModelLoad()) {
				return false;
			}
			if (m_ModelResource.ModTown != null) {
				m_MapModelConst.InitializeGroundModel();
			}
			m_TownLoadFg = true;
			InitGround();
		}
		return true;
	}

	// 開拓地の地面モデルの読み込み
	public bool ContDevelopGroundModelLoad()
	{
		if (!m_DevelopLoadFg) {
			// Same steps as the town ground, but for the skeleton model and the develop set.
			if (!m_ModelResource.ContDragonSkeletonModelLoad()) {
				return false;
			}
			if (m_ModelResource.ModSkeleton != null) {
				m_MapModelDevelop.InitializeGroundModel();
			}
			m_DevelopLoadFg = true;
			InitGround();
		}
		return true;
	}

	// 地面モデルの読み込みをやり直す
	public void ResetModelLoadFlag(bool develop, bool town)
	{
		// Only the ground flags are cleared; the chip model flag is kept, so the next ground load
		// call reloads that ground and re-initializes the camera.
		if (develop) {
			m_DevelopLoadFg = false;
		}
		if (town) {
			m_TownLoadFg = false;
		}
	}

	// 地面を読んだ後のカメラと表示（開拓モードのカメラはマップ番号を読むので、マップを読んだ後に初期化する）
	private void InitGround()
	{
		// Uses m_MapMode, so a mode chosen before the ground finished loading takes effect here,
		// with the camera placed from Vector3.zero.
		m_MapCamera.Initialize(m_MapMode);
		m_MapCamera.InitializeAfterMapLoad(Vector3.zero);
		SetModelVisible();
	}

	//-------------------------------------------------------------
	// モード・表示
	//-------------------------------------------------------------

	public VillageDefine.eMapMode GetMapMode()
	{
		return m_MapMode;
	}

	// モード変更（地面を読む前はモードだけ覚え、カメラは InitGround がそのモードで初期化する）
	public void ChangeMapMode(VillageDefine.eMapMode mode)
	{
		m_MapMode = mode;
		// The old set is hidden before the switch; any mode other than CONSTRUCT selects the
		// develop set.
		m_MapModelCurr.SetVisible(false);
		m_MapModelCurr = (mode == VillageDefine.eMapMode.CONSTRUCT) ? (VillageMapModelBase)m_MapModelConst : m_MapModelDevelop;
		SetModelVisible();
		if (m_TownLoadFg || m_DevelopLoadFg) {
			m_MapCamera.ChangeMapMode(mode);
		}
	}

	// 表示設定
	public void SetVisible(bool visible)
	{
		m_Visible = visible;
		SetModelVisible();
	}

	private void SetModelVisible()
	{
		// Both flags must be true. For example, right after construction m_Visible is true but
		// m_DispReq is false, so nothing shows.
		bool visible = m_Visible && m_DispReq;
		if (m_MapModelCurr != m_MapModelConst) {
			m_MapModelConst.SetVisible(false);
		}
		if (m_MapModelCurr != m_MapModelDevelop) {
			m_MapModelDevelop.SetVisible(false);
		}
		m_MapModelCurr.SetVisible(visible);
		// Cursors are only hidden here, never shown; showing is left to SetCursorModelVisible and
		// the per-frame cursor update.
		if (!visible) {
			SetCursorModelVisible(VillageMapModelResource.eCursorType.MAIN, false);
			SetCursorModelVisible(VillageMapModelResource.eCursorType.SUB, false);
		}
	}

	// 街・スケルトンのグリッド表示
	public void SetTownGridVisible(bool visible)
	{
		m_TownGridDisp = visible;
		m_ModelResource.SetTownGridVisible(visible);
	}

	// 街の進化
	public void EvolveTown()
	{
		m_ModelResource.EvolveTown();
	}

	// カーソルの表示（SUB は選択中のチップに置く）
	public void SetCursorModelVisible(VillageMapModelResource.eCursorType type, bool visible)
	{
		// The cursor array is indexed by eCursorType.
		Model[] cursor = m_ModelResource.ModCursor;
		if (cursor == null) {
			return;
		}
		if (visible && type == VillageMapModelResource.eCursorType.SUB) {
			int x = m_Main.MapMain.SubInputPosX;
			int y = m_Main.MapMain.SubInputPosY;
			MapChip[,] chip = Chip;
			// Chip is [Y, X], so GetLength(0) bounds y and GetLength(1) bounds x. With 20 rows and
			// 30 columns, x = 30 or a selection of -1 hides the SUB cursor instead of indexing out
			// of range.
			if (x < 0 || y < 0 || y >= chip.GetLength(0) || x >= chip.GetLength(1)) {
				visible = false;
			} else {
				cursor[(int)type].Position = m_MapModelCurr.GetChipCenter(x, y);
			}
		}
		// A request to show still leaves the cursor hidden while the map is hidden by SetVisible
		// or DispReq.
		cursor[(int)type].Visible = visible && m_Visible && m_DispReq;
	}

	public void SetCursorOffOnce()
	{
		m_CursorOffOnce = true;
	}

	public void SetInputFg2(bool input)
	{
		m_InputFg2 = input;
	}

	// 全チップの当たり判定
	public void SetAllBoxCollider(bool enable)
	{
		// Only the current mode's chips are changed.
		foreach (MapChip chip in m_MapModelCurr.Chip) {
			chip.SetBoxColliderEnable(enable);
		}
	}

	//-------------------------------------------------------------
	// カメラ
	//-------------------------------------------------------------

	public void InitCameraAnime(VillageDefine.eMapMode mode)
	{
		m_MapCamera.Initialize(mode);
		// Unlike InitGround, which starts from Vector3.zero, the camera restarts from its own
		// GroundPos.
		m_MapCamera.InitializeAfterMapLoad(m_MapCamera.GroundPos);
	}

	public void SetSearchFaciIdReq(long faci_id)
	{
		m_MapCamera.SetSearchFaciIdReq(faci_id);
	}

	public void SetCameraFocusChipReq(int chip_x, int chip_y)
	{
		m_MapCamera.SetCameraFocusChipReq(chip_x, chip_y);
	}

	public void RequestSetupCameraLimit()
	{
		m_MapCamera.RequestSetupCameraLimit();
	}

	public bool IsCameraModeChanging()
	{
		return m_MapCamera.ModeChange;
	}

	//-------------------------------------------------------------
	// 建物の演出
	//-------------------------------------------------------------

	// エフェクトの開始（建物の中心）
	public EffectObject SetEffectStart(VillageMapModelBase.eEffectType type, int x1, int y1)
	{
		// GetChipCenter resolves any cell of a multi-cell building to its origin, so every cell
		// gives the same effect position.
		return EffectManager.CreateEffect((int)type, m_MapModelCurr.GetChipCenter(x1, y1), Quaternion.identity);
	}

	// 建設中断のモデル
	public void SetFacStopMapChipModel(int x1, int y1, bool stop)
	{
		// Always the construct grid, indexed [y, x].
		m_MapModelConst.Chip[y1, x1].StopFg = stop;
	}

	// すぐに完成させる（チップをマップデータに合わせる）
	public void SetQuickComplete(int x1, int y1)
	{
		// UpdateChip does nothing for cells outside the map.
		m_MapModelCurr.UpdateChip(x1, y1);
	}

	// 建設完了の表示が終わったか（建築中モデルでなくなった）
	public bool IsConstCompFinish(int x1, int y1)
	{
		int ox, oy;
		// Moves to the group origin because UpdateChip gives building data only to origin chips;
		// the chip is refreshed first, so the answer follows the current map data.
		if (m_MapModelCurr.Mapdata.ConvPosToGroupPos(out ox, out oy, x1, y1) >= 0) {
			x1 = ox;
			y1 = oy;
		}
		m_MapModelCurr.UpdateChip(x1, y1);
		return !Chip[y1, x1].ConstFg;
	}
}
