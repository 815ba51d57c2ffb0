/*
 * Base for one display mode's grid of map chips. Each frame ContMapCheck refreshes the chips
 * listed in VillageMapCheck plus one band of rows, rebuilds the one-frame touch state in
 * VillageMapInput from TouchManager, then turns it into chip taps, long presses and the main
 * cursor. While a facility move is running, ChkMapHitMove handles the touch instead. The subclass
 * assigns m_MapData, m_MapCont and m_Chip, which every method here relies on. Screen points become
 * chips by raycasting building models first and then intersecting the ground plane.
 */
using UnityEngine;

/// <summary>
/// 村マップの表示モード（建造・開拓）の基底。マップの１マスごとにチップを持ち、
/// マップデータに合わせてチップを更新し、マップ上のタッチをチップ座標にする。
/// </summary>
public abstract class VillageMapModelBase
{
	//-------------------------------------------------------------
	// 定数
	//-------------------------------------------------------------

	// エフェクトの種類（エフェクトリストの番号）
	public enum eEffectType
	{
		DEVELOP_COMP_1x1 = 0,	// 開発完了
		DEST_WEDGE_BREAK,		// 楔破壊
		DEVELOP_SCALE,			// 増築
		BUILD_COMP_1x1,			// 建設完了
	}

	/// <summary>
	/// Counted in ContMapCheck frames: LONG fires on exactly the 30th frame, and a release at 30
	/// frames or later is not a tap.
	/// </summary>
	private const int LONG_TOUCH_FRAME = 30;	// 長押しと見なすフレーム数
	private const int GROUND_LAYER = 13;		// 地面モデルのレイヤー

	//-------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------

	protected VillageMain			m_Main;				// 村メイン
	protected VillageMapMain		m_MapMain;			// マップメイン
	protected VillageMapModel		m_MapModMgr;		// マップモデル制御
	protected VillageMapContBase	m_MapCont;			// マップ制御（建造・開拓）
	protected VillageMapData		m_MapData;			// マップデータ
	protected VillageMoveMain		m_FacMoveMain;		// 施設移動
	protected MapChip[,]			m_Chip;				// チップ [Y, X]
	protected Model					m_ModGround;		// 地面モデル
	protected Vector3				m_GroundPos;		// 地面の位置

	/// <summary>
	/// -1 in the position means no chip is held; -1 in the count means no press is being counted.
	/// </summary>
	protected int					m_TouchPosX = -1;	// タッチしたチップ
	protected int					m_TouchPosY = -1;
	protected int					m_CntTouchPos = -1;	// タッチしているフレーム数
	protected bool					m_MovePickFg = false;	// 施設を掴んでいる

	/// <summary>
	/// Returned by GetMapCheckRange and handed back to it on the next frame.
	/// </summary>
	private int						m_CheckIndex = 0;	// 定期チェックする帯
	/// <summary>
	/// The last tapped chip, compared on each tap to count repeated taps on one chip.
	/// </summary>
	private int						m_TapPosX = -1;		// 前回タップしたチップ
	private int						m_TapPosY = -1;
	private bool					m_Visible = true;	// 表示

	//-------------------------------------------------------------
	// プロパティ
	//-------------------------------------------------------------

	public MapChip[,] Chip { get { return m_Chip; } }
	public bool MovePickFg { get { return m_MovePickFg; } }
	public VillageMapData Mapdata { get { return m_MapData; } }
	protected Model ModGround { get { return m_ModGround; } }
	protected Model[] ModArrow { get { return m_MapModMgr.ModelResource.ModArrow; } }
	protected Model[] ModCursor { get { return m_MapModMgr.ModelResource.ModCursor; } }
	protected bool ForbidInput { get { return m_MapModMgr.ForbidInput; } }

	//-------------------------------------------------------------
	// メソッド
	//-------------------------------------------------------------

	// コンスト
	public VillageMapModelBase(VillageMain main, VillageMapMain map_main, VillageMapModel parent)
	{
		m_Main = main;
		m_MapMain = map_main;
		m_MapModMgr = parent;
		m_FacMoveMain = main.FacMoveMain;
		m_GroundPos = Vector3.zero;
	}

	// 画面モード情報の取得
	public abstract VillageDefine.eMapMode GetMode();

	// マップ変更チェック
	public virtual void ContMapCheck()
	{
		int srt_y, end_y;

		// 変更のあったチップ
		VillageMapCheck check = VillageMapCheck.Instance;
		// Each listed change is applied once, then the list is cleared.
		for (int i = 0; i < check.GetUpdateListCount(); i++) {
			VillageMapCheck.UpdatePrm prm = check.GetUpdateList(i);
			UpdateChip(prm.x, prm.y);
		}
		check.ClearUpdateList();

		// 帯ごとの定期チェック
		m_CheckIndex = m_MapData.GetMapCheckRange(m_CheckIndex, out srt_y, out end_y);
		for (int y = srt_y; y < end_y; y++) {
			for (int x = 0; x < m_MapData.MapSizeX; x++) {
				UpdateChip(x, y);
			}
		}

		// タッチ状態（１フレームごと）
		int sx, sy;
		// TouchStateEnable is read before being reset to true, so a false set elsewhere blocks
		// only this frame's touch; a hidden map (DispReq false) also blocks it.
		bool enable = VillageMapInput.TouchStateEnable && m_MapModMgr.DispReq;
		VillageMapInput.TouchStateEnable = true;
		VillageMapInput.TouchRelease = false;
		VillageMapInput.TouchState = VillageMapInput.eTouchState.NONE;
		VillageMapInput.MapChipTouchType = VillageMapInput.eChipTouchType.NONE;
		VillageMapInput.MapChipTouchX = -1;
		VillageMapInput.MapChipTouchY = -1;
		int frame = TouchManager.Instance.GetObjTouchMovePos(out sx, out sy);
		if (enable && frame > 0) {
			// A count of 1 means the touch just began, and a higher count means it is still held.
			// A release is looked for only when no press is reported.
			VillageMapInput.TouchState = (frame == 1) ? VillageMapInput.eTouchState.BEGIN : VillageMapInput.eTouchState.PRESS;
			VillageMapInput.TouchFrame = frame;
		} else if (enable && TouchManager.Instance.ObjectTouchRelease) {
			VillageMapInput.TouchState = VillageMapInput.eTouchState.RELEASE;
			VillageMapInput.TouchRelease = true;
		}

		// 施設移動中は移動チップ、それ以外はチップの選択
		if (m_FacMoveMain.CntStart >= 1) {
			ChkMapHitMove();
		} else {
			// ForbidInput blocks only chip selection; the touch state above is still published.
			ChkMapHit(enable && !ForbidInput, sx, sy);
		}
	}

	// チップの更新
	public void UpdateChip(int x1, int y1)
	{
		if (x1 < 0 || y1 < 0 || x1 >= m_MapData.MapSizeX || y1 >= m_MapData.MapSizeY) {
			return;
		}
		int ox, oy;
		int group_no = m_MapData.ConvPosToGroupPos(out ox, out oy, x1, y1);
		// 建物はグループの原点のチップが持つ
		bool origin = (group_no < 0) || (ox == x1 && oy == y1);
		int build = m_MapCont.GetBuildData(x1, y1);
		eBuildKind const_kind = (origin && build >= 0) ? m_MapCont.GetBuildKind(build) : eBuildKind.NONE1;
		bool levelup_fg = origin && m_MapCont.GetLevelUpData(x1, y1) >= 0;

		MapChip chip = m_Chip[y1, x1];
		chip.SetMapData(origin ? m_MapData.GetBuildKind(x1, y1) : eBuildKind.NONE1,
			m_MapData.GetDevStat(x1, y1), group_no, const_kind,
			m_MapData.GetBuildLevel(x1, y1), build >= 0 && origin, levelup_fg);
		// The model is rebuilt after the data is set, so it follows the new data.
		chip.SetModel();
	}

	// マップタッチチェック
	private void ChkMapHit(bool enable, int sx, int sy)
	{
		int px, py;
		VillageMapInput.eTouchState state = VillageMapInput.TouchState;
		if (!enable) {
			// Dropping the press here means a release after input is enabled again can't become a
			// tap.
			m_TouchPosX = -1;
			m_TouchPosY = -1;
			m_CntTouchPos = -1;
		} else if (state == VillageMapInput.eTouchState.BEGIN || state == VillageMapInput.eTouchState.PRESS) {
			// 押している
			if (state == VillageMapInput.eTouchState.BEGIN || m_CntTouchPos < 0) {
				GetMapChipPos(out m_TouchPosX, out m_TouchPosY, sx, sy, false);
				m_CntTouchPos = 0;
			}
			m_CntTouchPos++;
			// A drag clears the chip, so neither LONG nor a tap can fire for this press, but
			// counting goes on.
			if (TouchManager.Instance.ObjectTouchMove) {
				// ドラッグはカメラの移動
				m_TouchPosX = -1;
				m_TouchPosY = -1;
			} else if (m_CntTouchPos == LONG_TOUCH_FRAME && m_TouchPosX >= 0 && !m_MapModMgr.ForbidLong) {
				SetChipTouch(m_TouchPosX, m_TouchPosY, VillageMapInput.eChipTouchType.LONG);
			}
		} else if (state == VillageMapInput.eTouchState.RELEASE) {
			// 離した（長押しの後はタップにしない）
			if (m_CntTouchPos > 0 && m_CntTouchPos < LONG_TOUCH_FRAME &&
				TouchManager.Instance.GetObjTouchReleasePos(out sx, out sy) &&
				GetMapChipPos(out px, out py, sx, sy, false) &&
				px == m_TouchPosX && py == m_TouchPosY) {
				SetChipTouch(px, py, VillageMapInput.eChipTouchType.RELEASE);
			}
			m_TouchPosX = -1;
			m_TouchPosY = -1;
			m_CntTouchPos = -1;
		}

		// Runs even when input is disabled, and then hides the cursor because the held chip was
		// cleared.
		ContOverCursorUpdate((int)VillageMapModelResource.eCursorType.MAIN);
	}

	// チップのタッチを設定
	private void SetChipTouch(int x1, int y1, VillageMapInput.eChipTouchType type)
	{
		// 同じチップを続けてタップした回数
		if (type == VillageMapInput.eChipTouchType.RELEASE) {
			// Consecutive taps on (2,5) give counts 1, 2, 3, and a tap elsewhere restarts at 1. If
			// TouchCount was reset to 0 elsewhere, the next tap is 1 even on the same chip.
			bool same = (VillageMapInput.TouchCount > 0 && m_TapPosX == x1 && m_TapPosY == y1);
			VillageMapInput.TouchCount = same ? VillageMapInput.TouchCount + 1 : 1;
			m_TapPosX = x1;
			m_TapPosY = y1;
		}
		VillageMapInput.MapChipTouchType = type;
		VillageMapInput.MapChipTouchX = x1;
		VillageMapInput.MapChipTouchY = y1;
	}

	// マップタッチ移動チェック（施設移動中）
	protected virtual void ChkMapHitMove()
	{
	}

	// カーソルの更新
	protected void ContOverCursorUpdate(int cursor_no)
	{
		// Written only while a chip is held, so after release the over position keeps the last
		// held chip.
		if (m_TouchPosX >= 0) {
			VillageMapInput.MapChipOverX = m_TouchPosX;
			VillageMapInput.MapChipOverY = m_TouchPosY;
		}
		Model[] cursor = ModCursor;
		if (cursor == null || cursor[cursor_no] == null) {
			return;
		}
		// m_Visible is this mode's own flag from SetVisible.
		if (m_TouchPosX >= 0 && m_Visible) {
			cursor[cursor_no].Position = GetChipCenter(m_TouchPosX, m_TouchPosY);
			cursor[cursor_no].Visible = true;
		} else {
			cursor[cursor_no].Visible = false;
		}
	}

	// チップのある建物の中心
	public Vector3 GetChipCenter(int x1, int y1)
	{
		int ox, oy;
		// Any cell of a group maps to the origin chip's Center.
		if (m_MapData.ConvPosToGroupPos(out ox, out oy, x1, y1) >= 0) {
			x1 = ox;
			y1 = oy;
		}
		return m_Chip[y1, x1].Center;
	}

	/// <summary>
	/// 画面座標のチップを取得する。ground が false の時はモデルの当たり判定を先に見る。
	/// </summary>
	public bool GetMapChipPos(out int x1, out int y1, int sx, int sy, bool ground)
	{
		// Both outputs stay -1 on every false return.
		x1 = -1;
		y1 = -1;
		GameObject obj_camera = m_MapModMgr.ObjCamera;
		if (obj_camera == null) {
			return false;
		}
		Ray ray = obj_camera.GetComponent<Camera>().ScreenPointToRay(new Vector3(sx, sy, 0.0f));

		// 建物の当たり判定
		if (!ground) {
			RaycastHit hit;
			GameObject hit_obj = Collisions.HitTestAll(out hit, ray, float.PositiveInfinity);
			// Walks from the hit object up through its parents to the first one with a Model. If
			// that model belongs to no chip the walk stops, and the ground test below decides.
			for (; hit_obj != null; hit_obj = (hit_obj.transform.parent != null) ? hit_obj.transform.parent.gameObject : null) {
				Model model = hit_obj.GetComponent<Model>();
				if (model != null) {
					MapChip chip = FindChip(model);
					if (chip != null) {
						x1 = chip.PosX;
						y1 = chip.PosY;
						return true;
					}
					break;
				}
			}
		}

		// 地面との交点
		float enter;
		// The ground is a horizontal plane at the height of m_GroundPos.
		Plane plane = new Plane(Vector3.up, m_GroundPos);
		if (!plane.Raycast(ray, out enter)) {
			return false;
		}
		Vector3 pos = ray.GetPoint(enter);
		// Chip centers lie on whole-number world x and -z, so adding 0.5 and flooring rounds to
		// the nearest chip: world (2.4, y, -3.6) gives chip (2, 4).
		int px = Mathf.FloorToInt(pos.x + 0.5f);
		int py = Mathf.FloorToInt(-pos.z + 0.5f);
		if (px < 0 || py < 0 || px >= m_MapData.MapSizeX || py >= m_MapData.MapSizeY) {
			return false;
		}
		x1 = px;
		y1 = py;
		return true;
	}

	// モデルを持っているチップ
	private MapChip FindChip(Model model)
	{
		MapChip move_chip = m_MapModMgr.MoveChip;
		// The move chip is checked before the grid, and only in construct mode.
		if (GetMode() == VillageDefine.eMapMode.CONSTRUCT && move_chip != null && move_chip.Model == model) {
			return move_chip;
		}
		foreach (MapChip chip in m_Chip) {
			if (chip.Model == model) {
				return chip;
			}
		}
		return null;
	}

	// 地面の高さ
	protected float ChkGroundHeight(float posX, float posZ)
	{
		RaycastHit hit;
		// The ray starts 100 above the ground plane and reaches 200 down, so only ground within
		// 100 above or below it is found; otherwise the plane height is returned.
		Ray ray = new Ray(new Vector3(posX, m_GroundPos.y + 100.0f, posZ), Vector3.down);
		if (Collisions.HitTestChkLayer(out hit, ray, 200.0f, GROUND_LAYER) != null) {
			return hit.point.y;
		}
		return m_GroundPos.y;
	}

	// 表示設定
	public virtual void SetVisible(bool visible)
	{
		m_Visible = visible;
		if (m_ModGround != null) {
			m_ModGround.Visible = visible;
		}
		// Chips are hidden together with the ground; cursors are not changed here.
		foreach (MapChip chip in m_Chip) {
			chip.Visible = visible;
		}
	}

	// 移動設定
	public virtual void SetMove(int x, int y, bool begin)
	{
	}

	// 全チップのモデルを消す
	public void Release()
	{
		// The data is cleared, then SetModel rebuilds each chip from the cleared data; the chip
		// objects stay in the grid.
		foreach (MapChip chip in m_Chip) {
			chip.SetMapDataClear();
			chip.SetModel();
		}
	}
}
