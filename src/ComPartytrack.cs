using UnityEngine;

/// <summary>
/// パーティラック
/// </summary>

internal static class ComPartytrack {

	//! チュートリアル完了
	public const int EVENT_TUTORIAL_1ST	= 43449;
	//! チュートリアル村完了
	public const int EVENT_TUTORIAL_2ND	= 43450;

}
