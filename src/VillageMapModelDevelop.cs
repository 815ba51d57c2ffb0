/*
 * Holds the development-mode map: a grid of chips built from the development map controller, with
 * the skeleton model as its ground. Unlike the construction map there is no floating move chip;
 * after construction, InitializeGroundModel sets each chip's height from the ground.
 */
using UnityEngine;

public class VillageMapModelDevelop : VillageMapModelBase
{
	//-------------------------------------------------------------
	// 定数
	//-------------------------------------------------------------

	//-------------------------------------------------------------
	// メンバ変数
	//-------------------------------------------------------------

	//-------------------------------------------------------------
	// プロパティ
	//-------------------------------------------------------------

	//-------------------------------------------------------------
	// メソッド
	//-------------------------------------------------------------

	// コンスト
	public VillageMapModelDevelop(VillageMain main, VillageMapMain map_main, VillageMapModel parent)
		: base(main, map_main, parent)
	{
		// Chips are indexed [y, x] over the development map size.
		m_MapCont = map_main.MapContDev;
		m_MapData = m_MapCont.MapData;
		m_Chip = new MapChip[m_MapData.MapSizeY, m_MapData.MapSizeX];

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
		m_ModGround = m_MapModMgr.ModelResource.ModSkeleton;
		
		// グラウンドモデルの位置
		m_GroundPos.x = 1.0f * cntX;
		m_GroundPos.z = -1.0f * cntY;
		m_GroundPos.y = 0;
		m_ModGround.Position = m_GroundPos;
		// cntX and cntY are zero, so the skeleton sits at the origin, turned -45 degrees about the
		// vertical axis.
		m_ModGround.RotationXYZ = new Vector3(0, -45, 0);

		// 高さの取得
		float posX, posZ;		
		bool f_col1 = false;
		bool f_vis1 = false;
		// The town model is switched off while heights are sampled, so only the skeleton ground is
		// measured, then its collider and visibility states are restored.
		if (m_MapModMgr.ModelResource.ModTown != null) {
			f_col1 = m_MapModMgr.ModelResource.ModTown.ColliderEnable;
			m_MapModMgr.ModelResource.ModTown.ColliderEnable = false;	
			f_vis1 = m_MapModMgr.ModelResource.ModTown.Enable;
			m_MapModMgr.ModelResource.ModTown.Enable			= false;
		}
		// コリジョンの取得
		for (cntY = 0; cntY < m_MapData.MapSizeY; cntY++) {
			for (cntX = 0; cntX < m_MapData.MapSizeX; cntX++) {
				posX = cntX * 1.0f;
				posZ = -cntY * 1.0f;
				pos = ChkGroundHeight(posX, posZ);
				// Same sampling as the construction map: world (x, -y) per chip, lifted by 0.01.
				m_Chip[cntY, cntX].Height = pos + 0.01f;
				m_Chip[cntY, cntX].NewFg = true;
			}
		}
		if (m_MapModMgr.ModelResource.ModTown != null) {
			m_MapModMgr.ModelResource.ModTown.ColliderEnable = f_col1;
			m_MapModMgr.ModelResource.ModTown.Enable			= f_vis1;
		}
	}

	// 画面モード情報の取得
	public override VillageDefine.eMapMode GetMode()
	{
		return VillageDefine.eMapMode.DEVELOPMENT;
	}
}
