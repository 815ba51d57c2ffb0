/*
 * Thin layout unit for the conversation scene: the constructor hands the load flag and screen to
 * ComBaseUnitLayout2 and stores the path, and file registration is delegated unchanged.
 */
using UnityEngine;

/**
 * 会話シーン用レイアウトユニットクラス.
 */
public class ComKaiwaSceneUnitLayout2 : ComBaseUnitLayout2
{
	/**
	 *	@brief コンストラクタ
	 */
	public ComKaiwaSceneUnitLayout2(nsComDisp2DScreen.UnitLayoutPath info, bool assetLoadFg, nsComDisp2DScreen.Disp2DScreen2 screen = null)
	:base(assetLoadFg, screen)
	{
		UnitFilePath = info;
	}

	/**
	 *	@brief 読み込むファイル(レイアウト/テクスチャ/UV)を登録
	 */
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data, nsComDisp2DScreen.UnitLayoutPath info)
	{
		ComBaseUnitLayout2.SetDataReferenceItem(data, info);
	}
}
