/*
 * Holds the construction-mode map: a grid of placed chips plus one floating move chip that follows
 * a facility being placed or relocated. The constructor builds both, and InitializeGroundModel
 * runs after it to give each grid chip its ground height. Each map check runs the base check and
 * then ContMoveChip, which builds or tears down the move chip, its arrow and its collider as the
 * facility-move counter starts and ends. ChkMapHitMove turns touches into chip coordinates in
 * VillageMapInput.MapChipMoveX/Y, which ContMoveChip then reads. SetMove marks the grid chip that
 * a relocated facility came from.
 */
using UnityEngine;

public class VillageMapModelConst : VillageMapModelBase
{
	//-------------------------------------------------------------
	// 定数
	//-------------------------------------------------------------

	//-------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------

	private MapChip m_MoveChip;
	
	// 施設移動
	private MapChip m_SelectChip;
	/// <summary>
	/// Offset from the moving chip's origin to the chip the touch grabbed, subtracted during drags
	/// so the facility keeps its grip point.
	/// </summary>
	private int m_DeltaX = 0;
	private int m_DeltaY = 0;
	/// <summary>
	/// Set once ContMoveChip has built the move chip, so the teardown runs once after the move
	/// ends.
	/// </summary>
	private bool m_MoveChipClear = false;

	// 施設移動
	private int m_MovePosX = -1;
	/// <summary>
	/// Current origin of the move chip; -1 until the first move start seeds it.
	/// </summary>
	private int m_MovePosY = -1;
	/// <summary>
	/// True when a drag began on the facility by the first hit test but outside it by the second;
	/// such drags wait a few frames before moving and end as a drop.
	/// </summary>
	private bool m_MoveOutRange = false;

	//-------------------------------------------------------------
	// プロパティ
	//-------------------------------------------------------------

	public MapChip MoveChip {
		get {
			return m_MoveChip;
		}
	}

	//-------------------------------------------------------------
	// メソッド
	//-------------------------------------------------------------

	// コンスト
	public VillageMapModelConst(VillageMain main, VillageMapMain map_main, VillageMapModel parent)
		: base(main, map_main, parent)
	{
		// Uses the construction map controller; chips are indexed [y, x] over MapSizeY by
		// MapSizeX.
		m_MapCont = map_main.MapContConst;
		m_MapData = m_MapCont.MapData;
		m_Chip = new MapChip[m_MapData.MapSizeY, m_MapData.MapSizeX];

		// 移動チップの設定
		m_MoveChip = new MapChip(parent, -1, -1);

		// 配置チップの設定
		for (int cntY = 0; cntY < m_MapData.MapSizeY; cntY++) {
			for (int cntX = 0; cntX < m_MapData.MapSizeX; cntX++) {
				m_Chip[cntY, cntX] = new MapChip(parent, cntX, cntY);
			}
		}
	}
	
	// グラウンドモデルの初期化
	public void InitializeGroundModel()
	{
		int cntX = 0;
		int cntY = 0;
		float pos;

		// グラウンドモデルの設定
		m_ModGround = m_MapModMgr.ModelResource.ModTown;

		// グラウンドモデルの位置
		m_GroundPos.x = 1.0f * cntX;
		m_GroundPos.z = -1.0f * cntY;
		m_GroundPos.y = 0;
		ModGround.Position = m_GroundPos;	
		ModGround.RotationXYZ = new Vector3(0, 0, 0);
		
		// 高さの取得
		float posX, posZ;		
		bool f_col1 = false;
		bool f_vis1 = false;
		// The skeleton model's collider and visibility are switched off, so the height checks
		// below measure only the town ground; their earlier states are restored afterwards.
		if (m_MapModMgr.ModelResource.ModSkeleton != null) {
			f_col1 = m_MapModMgr.ModelResource.ModSkeleton.ColliderEnable;
			m_MapModMgr.ModelResource.ModSkeleton.ColliderEnable	= false;	
			f_vis1 = m_MapModMgr.ModelResource.ModSkeleton.Enable;
			m_MapModMgr.ModelResource.ModSkeleton.Enable			= false;
		}
		// コリジョンの取得
		for (cntY = 0; cntY < m_MapData.MapSizeY; cntY++) {
			for (cntX = 0; cntX < m_MapData.MapSizeX; cntX++) {
				posX = cntX * 1.0f;
				posZ = -cntY * 1.0f;
				pos = ChkGroundHeight(posX, posZ);
				// Each chip at column x, row y samples the ground at world (x, -y), so row 2
				// column 3 samples (3, -2); the 0.01 lift keeps chips just above the surface.
				m_Chip[cntY, cntX].Height = pos + 0.01f;
				m_Chip[cntY, cntX].NewFg = true;
			}
		}
		if (m_MapModMgr.ModelResource.ModSkeleton != null) {
			m_MapModMgr.ModelResource.ModSkeleton.ColliderEnable	= f_col1;
			m_MapModMgr.ModelResource.ModSkeleton.Enable			= f_vis1;
		}
	}

	// マップ変更チェック
	public override void ContMapCheck()
	{
		// 基幹処理
		base.ContMapCheck();

		// 移動チップの更新
		ContMoveChip();
	}

	// 移動チップの更新
	void ContMoveChip()
	{
		// Default used when the chip size matches none of the known pairs.
		VillageMapModelResource.eBoxCollType eColl = VillageMapModelResource.eBoxCollType.SIZE2x2;

		// Setup runs on the first frame of a move (CntStart is 1) or whenever a new model is
		// requested mid-move.
		if (m_FacMoveMain.CntStart == 1 || m_FacMoveMain.ModelReq == true) {
			m_MoveChip.SetMapData(m_FacMoveMain.BuildKind, eDevStat.FACILITIES, -1, eBuildKind.NONE1, m_FacMoveMain.Level, false, false);
			m_MoveChip.SetModel();
			m_MoveChip.SetBoxColliderEnable(false);
			m_FacMoveMain.ModelReq = false;
			m_MoveChipClear = true;
			// 施設指定の場合は、位置を更新する
			if (!m_FacMoveMain.PlacementFg) {
				// For relocation, the grid chip at the sub-input position is selected through
				// SetMove.
				SetMove(m_MapMain.SubInputPosX, m_MapMain.SubInputPosY, true);
			}
			// チップ選択用コリジョンをつける・矢印色を変える・判定エリア追加
			if (m_MoveChip.SizeX == 2) {
				if (m_MoveChip.SizeY == 2) {
					ModArrow[0].Visible = true;
					ModArrow[1].Visible = ModArrow[3].Visible = ModArrow[2].Visible = false;
					ModArrow[0].Position = m_MoveChip.Pos1;
					eColl = VillageMapModelResource.eBoxCollType.SIZE2x2;
				} else if (m_MoveChip.SizeY == 3) {
					ModArrow[2].Visible = true;
					ModArrow[0].Visible = ModArrow[3].Visible = ModArrow[1].Visible = false;
					ModArrow[2].Position = m_MoveChip.Pos1;
					eColl = VillageMapModelResource.eBoxCollType.SIZE2x3;
				}
			} else if (m_MoveChip.SizeX == 3) {
				if (m_MoveChip.SizeY == 2) {
					ModArrow[3].Visible = true;
					ModArrow[0].Visible = ModArrow[2].Visible = ModArrow[1].Visible = false;
					ModArrow[3].Position = m_MoveChip.Pos1;
					eColl = VillageMapModelResource.eBoxCollType.SIZE3x2;
				} else if (m_MoveChip.SizeY == 3) {
					ModArrow[1].Visible = true;
					ModArrow[0].Visible = ModArrow[3].Visible = ModArrow[2].Visible = false;
					ModArrow[1].Position = m_MoveChip.Pos1;
					eColl = VillageMapModelResource.eBoxCollType.SIZE3x3;
				}
			}
			// 他チップ無効化
			m_MapModMgr.ModelResource.AttachBoxCollider(eColl, m_MoveChip.Model.transform);
			m_MapModMgr.SetAllBoxCollider( false );
		} else if (m_FacMoveMain.CntStart < 1 && m_MoveChipClear == true) {
			// チップ選択用コリジョンをとる・矢印色を戻す・判定エリア解除
			if (m_MoveChip.SizeX == 2) {
				if (m_MoveChip.SizeY == 2) {
					eColl = VillageMapModelResource.eBoxCollType.SIZE2x2;
				} else if (m_MoveChip.SizeY == 3) {
					eColl = VillageMapModelResource.eBoxCollType.SIZE2x3;
				}
			} else {
				if (m_MoveChip.SizeY == 2) {
					eColl = VillageMapModelResource.eBoxCollType.SIZE3x2;
				} else if (m_MoveChip.SizeY == 3) {
					eColl = VillageMapModelResource.eBoxCollType.SIZE3x3;
				}
			}
			m_MapModMgr.ModelResource.DetachBoxCollider(eColl);
			m_MoveChip.SetMapData(eBuildKind.NONE1, eDevStat.UNREASON, -1, eBuildKind.NONE1, -1, false, false);
			m_MoveChip.SetMapDataClear();
			m_MoveChip.SetModel();
			// Other chips' colliders are switched back on only if an arrow is still showing.
			if (ModArrow[0].Visible || ModArrow[1].Visible || ModArrow[2].Visible || ModArrow[3].Visible) {
				m_MapModMgr.SetAllBoxCollider( true );
			}
			ModArrow[0].Visible = false;
			ModArrow[1].Visible = false;
			ModArrow[2].Visible = false;
			ModArrow[3].Visible = false;
			m_MoveChipClear = false;
		}
		// While the move runs, the chip follows the coordinates written by ChkMapHitMove, and the
		// arrow is kept on its first position.
		if (m_FacMoveMain.CntStart >= 1) {
			m_MoveChip.ContUpdateMoveChip(VillageMapInput.MapChipMoveX, VillageMapInput.MapChipMoveY);

			// 矢印座標の更新
			if (m_MoveChip.SizeX == 2) {
				if (m_MoveChip.SizeY == 2) {
					ModArrow[0].Position = m_MoveChip.Pos1;
				} else if (m_MoveChip.SizeY == 3) {
					ModArrow[2].Position = m_MoveChip.Pos1;
				}
			} else {
				if (m_MoveChip.SizeY == 2) {
					ModArrow[3].Position = m_MoveChip.Pos1;
				} else if (m_MoveChip.SizeY == 3) {
					ModArrow[1].Position = m_MoveChip.Pos1;
				}
			}
		}
	}

	// マップタッチ移動チェック
	protected override void ChkMapHitMove()
	{
		// With input forbidden, only the start frame of a move is still processed, so the chip
		// still gets its initial position.
		if (ForbidInput) {
			if (m_FacMoveMain.CntStart != 1) {
				return;
			}
		}

		int		px, py, sx, sy;
		bool	f_upd = false;

		int m_CheckPosX = 0;
		int m_CheckPosY = 0;

		// moveType 1 is treated as drag start, any other positive value as an ongoing drag, and
		// zero or below as release.
		int moveType = TouchManager.Instance.GetObjTouchMovePos(out sx, out sy);		// タップ位置の情報

		// 施設側の入力中は初期化する
		if (m_FacMoveMain.InputType != VillageMoveMain.eInputType.NONE) {
			// Touch tracking and grip offset are reset while the facility side is taking input.
			m_TouchPosX = -1;
			m_TouchPosY = -1;
			m_CntTouchPos = -1;
			m_DeltaX = 0;
			m_DeltaY = 0;
		} else if (m_FacMoveMain.CntStart == 1) {
			// グリッド表示OFF
			ModCursor[1].Visible = false;
			if (m_FacMoveMain.PlacementFg) {
				// 配置スタート
				px = VillageMapInput.MapChipTouchX;
				py = VillageMapInput.MapChipTouchY;

				// A negative touch chip falls back to the chip under the screen centre, and if
				// that also misses, to the spot beside the symbol building.
				if (px < 0 || py < 0) {
					// 画面中央の位置
					GetTargetMapPos(out px, out py);
					if(px < 0 || py < 0) {
						// シンボル横の位置
						int posX, posY;
						m_MapCont.GetSymbolPos( out posX, out posY );
						int sizeX = m_MapData.GetBuildSizeX( posX, posY );
						int viewSizeX = VillageDefine.GetBuildParam( VillageDefine.ConvBuildTypeToBuildKind( m_FacMoveMain.NewBuildType ), VillageDefine.eBuildItem.SIZEX );
						// The new building goes just right of the symbol and aligned to its far
						// edge: a symbol at (10, 5) of size 3 with a new building of size 2 gives
						// (13, 6).
						px = posX + sizeX;
						py = posY + sizeX - viewSizeX;
					}
				}
			} else {
				// リプレイス開始
				GetMapChipPos(out px, out py, sx, sy, false);
			}
			if (px >= 0) {
				// The touched chip is converted to the origin of its building group; the
				// difference is the grip offset kept in m_DeltaX/Y.
				m_MapData.ConvPosToGroupPos(out m_CheckPosX, out m_CheckPosY, px, py);
				if (m_CheckPosX >= 0) {
					m_DeltaX = px - m_CheckPosX;
					m_DeltaY = py - m_CheckPosY;
					// The start position is the spot beside the symbol for a new building, the
					// sub-input position when coming back from a facility scene, or otherwise the
					// group origin.
					if (m_FacMoveMain.NewBuildFg) {
						// 右端原点座標を求める
						int posX, posY;
						m_MapCont.GetSymbolPos( out posX, out posY );
						int sizeX = m_MapData.GetBuildSizeX( posX, posY );
						int viewSizeX = VillageDefine.GetBuildParam( VillageDefine.ConvBuildTypeToBuildKind( m_FacMoveMain.NewBuildType ), VillageDefine.eBuildItem.SIZEX );
						VillageMapInput.MapChipMoveX = posX + sizeX;
						VillageMapInput.MapChipMoveY = posY + sizeX - viewSizeX;
					} else if( m_Main.VilSceneOld == VillageMain.eVilScene.FAC_BUILD || m_Main.VilSceneOld == VillageMain.eVilScene.FAC_REPLACE || m_Main.VilSceneOld == VillageMain.eVilScene.FAC_OTHER ) {
						VillageMapInput.MapChipMoveX = m_MapMain.SubInputPosX;
						VillageMapInput.MapChipMoveY = m_MapMain.SubInputPosY;
					} else {
						VillageMapInput.MapChipMoveX = m_CheckPosX;
						VillageMapInput.MapChipMoveY = m_CheckPosY;
					}
				}
			}
			// Touch and move positions are seeded from the chosen start, and the count of 1 marks
			// an active touch.
			m_TouchPosX = VillageMapInput.MapChipMoveX;
			m_TouchPosY = VillageMapInput.MapChipMoveY;
			m_MovePosX = VillageMapInput.MapChipMoveX;
			m_MovePosY = VillageMapInput.MapChipMoveY;
			m_MovePickFg = true;
			m_CntTouchPos = 1;
			f_upd = true;
		} else if (moveType == 1) {
			// ドラッグ開始
			GetMapChipPos(out px, out py, sx, sy, false);
			m_MoveOutRange = false;
			if (m_FacMoveMain.ChkMoveFacPos(px, py) == true) {
				m_MovePickFg = true;
				GetMapChipPos(out px, out py, sx, sy, true);
				if (!m_FacMoveMain.ChkMoveFacPos(px, py)) {
					m_MoveOutRange = true;
				}
				m_DeltaX = px - m_MovePosX;
				m_DeltaY = py - m_MovePosY;
			}
			m_CntTouchPos = 1;
		} else if (moveType > 0) {
			// ドラッグ中
			m_CntTouchPos ++;
			// Out-of-range drags are held until the third touch frame.
			bool canNext = !m_MoveOutRange || (m_MoveOutRange && m_CntTouchPos >= 3);
			if (m_MovePickFg == true && canNext &&
				GetMapChipPos(out px, out py, sx, sy, true) == true) {
				// New origin is the touch minus the grip offset, clamped so the footprint stays on
				// the map: map width 20, size 3, touch 19, delta 1 gives min(17, 18) = 17.
				m_MovePosX = Mathf.Max(0, Mathf.Min(Mapdata.MapSizeX - m_MoveChip.SizeX, px - m_DeltaX));
				m_MovePosY = Mathf.Max(0, Mathf.Min(Mapdata.MapSizeY - m_MoveChip.SizeY, py - m_DeltaY));
				VillageMapInput.MapChipMoveX = m_MovePosX;
				VillageMapInput.MapChipMoveY = m_MovePosY;
			}
			f_upd = true;
		} else {
			// リリース
			if( m_MovePickFg && !m_MoveOutRange ) {
				// ドラッグ終了
				m_MovePickFg = false;
			} else {
				// ドロップ発生
				m_MovePickFg = false;
				// A release after fewer than ten touch frames counts as a tap and moves the chip
				// origin straight to the tapped chip, clamped the same way but with no grip
				// offset.
				if (m_CntTouchPos > 0 && m_CntTouchPos < 10) {
					TouchManager.Instance.GetObjectPos(out sx, out sy);
					// チップ位置の取得
					if (GetMapChipPos(out px, out py, sx, sy, true)) {
						int x1 = px;
						int y1 = py;
						x1 = Mathf.Max(0, Mathf.Min(Mapdata.MapSizeX - m_MoveChip.SizeX, x1));
						y1 = Mathf.Max(0, Mathf.Min(Mapdata.MapSizeY - m_MoveChip.SizeY, y1));
						VillageMapInput.MapChipMoveX = x1;
						VillageMapInput.MapChipMoveY = y1;
						m_MovePosX = x1;
						m_MovePosY = y1;
					}
				}
			}
			// Touch tracking is cleared after every release.
			m_TouchPosX = -1;
			m_TouchPosY = -1;
			m_CntTouchPos = -1;
			f_upd = true;
		}

		// 更新あり
		if (f_upd == true) {
			// The cursor is refreshed whenever a start, drag or release changed the positions.
			ContOverCursorUpdate(1);
		}
	}

	// 対象マップ上の位置を取得
	private void GetTargetMapPos(out int x1, out int y1)
	{
		// Screen centre in base resolution units.
		int sx = ((int)(AppEnv.BaseWidth/2f));
 		int sy = ((int)(AppEnv.BaseHeight/2f));
		GetMapChipPos(out x1, out y1, sx, sy, false);
	}

	// 表示設定
	public override void SetVisible(bool visible)
	{
		base.SetVisible(visible);

		// 作成に切り替えた時のみ、グリッド表示を更新
		if (visible) {
			// Grid visibility is reapplied from the stored setting only when shown; the town
			// evolution runs on every call.
			m_MapModMgr.SetTownGridVisible(m_MapModMgr.TownGridDisp);
		}
	
		// 町形状の進化
		m_MapModMgr.EvolveTown();
	}

	// 画面モード情報の取得
	public override VillageDefine.eMapMode GetMode()
	{
		return VillageDefine.eMapMode.CONSTRUCT;
	}

	// 移動設定
	public override void SetMove(int x, int y, bool begin)
	{
		if (begin == true) {
			// Indexed [y, x], so x and y must lie inside the grid or the array access throws;
			// ModelFg is cleared while selected and set again by the end call.
			m_SelectChip = m_Chip[y, x];
			if (m_SelectChip != null) {
				m_SelectChip.ModelFg = false;
			}
		} else {
			if (m_SelectChip != null) {
				m_SelectChip.ModelFg = true;
			}
			m_SelectChip = null;
		}
	}
}
