/*
 * Holds shared drama settings: load retry limits, whether resource tables load from an AssetBundle
 * or from Resources, window animation times, and a color table looked up by eCOLOR.
 */
using UnityEngine;

/// <summary>
/// Drama定義
/// </summary>
public static class DramaDefine
{
	public enum eCOLOR
	{
		NORMAL,
        BLACK,
        TALK_GLAYOUT,
	}

	public static int LOAD_RETRY_COUNT = 3;		// リトライ回数
	public static int LOAD_RETRY_WAIT  = 60;	// リトライウェイト(frame)
	public static bool RESOURCE_LOAD_ASSET_BUNDLE = true;
	public static float ANIME_TALK_WIN_TIME = (0.2f); 
	public static float ANIME_TEXT_WIN_TIME = (0.2f);
	public static float ANIME_INFO_WIN_TIME = (0.2f);

	/// <summary>
	/// Indexed by the eCOLOR value, so the order must match the enum; an enum member without a
	/// color here makes GetColor throw.
	/// </summary>
	public static Color[] m_ColorList =
	{
		new Color( 1.00f, 1.00f, 1.00f, 1.00f ),  // NORMAL
        new Color( 0.00f, 0.00f, 0.00f, 1.00f ),  // BLACK
        new Color( 0.50f, 0.50f, 0.50f, 1.00f ),  // TALK_GLAYOUT
	};

	public static Color GetColor( eCOLOR id )
	{
        return DramaDefine.m_ColorList[(int)id];
	}
}
