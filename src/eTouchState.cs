/// <summary>
/// タップの状態
/// </summary>
public enum eTouchState
{
	/// <summary>
	/// This order differs from Unity's TouchPhase, where Moved is 1 and Ended is 3, so a direct
	/// cast would mislabel states.
	/// </summary>
	BEGAN,		// 指をタッチした瞬間
	ENDED,		// 指を離した瞬間
	MOVED,		// 指が移動
	STATIONARY,	// 指は触れているが、まだ動いていない
	NONE,

	NUM,
}
