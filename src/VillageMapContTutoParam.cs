/// <summary>
/// Holds tutorial progress in static fields shared by every caller; Initialize resets the kind,
/// number, step, play flag, building kind and tapped cell to their defaults, but leaves m_InitFg
/// and m_Play_390 unchanged.
/// </summary>
public static class VillageMapContTutoParam {
	public static bool m_InitFg;

	public static VillageMapContBase.eTuto m_Tuto = VillageMapContBase.eTuto.FLAG_CORPS_END;	// 現在実行中のチュートリアル種別.
	public static int m_TutoStep;	// チュートリアルの現在進行度.

	public static int m_TutoNo = -1;	// 実行中のチュートリアル番号(NGUIチュートリアルのみ)
	public static bool m_TutoPlay;	// チュートリアル実行中か否か(MagicaBlocksチュートリアルのみ)
	public static eBuildKind m_TutoKind;	// (MagicaBlocksチュートリアルのみ) チュートリアル中に開放された建物カインド
	public static int m_TutoPosX = -1;		// (MagicaBlocksチュートリアルのみ) 土地を開放するチュートリアル時にタップされた座標(マスX)
	public static int m_TutoPosY = -1;	// (MagicaBlocksチュートリアルのみ) 土地を開放するチュートリアル時にタップされた座標(マスY)

	public static bool m_Play_390;//390チュートリアル用

	//MagicaBlocksで使用するチュートリアルフラグ類の初期化
	public static void Initialize() {
		m_Tuto = VillageMapContBase.eTuto.FLAG_CORPS_END;	// 現在実行中のチュートリアル種別.
		// -1 matches the field initializer, so the number goes back to its value at type load.
		m_TutoNo = -1;
		m_TutoStep = 0;
		m_TutoPlay = false;
		m_TutoKind = eBuildKind.NONE1;
		// Both coordinates return to -1, the same value their initializers give.
		m_TutoPosX = -1;
		m_TutoPosY = -1;
	}
}
