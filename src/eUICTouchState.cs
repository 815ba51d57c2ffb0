/// <summary>
/// UIC接触の状態
/// </summary>
public enum eUICTouchState
{
	/// <summary>
	/// None is explicitly 0, so a default-initialised field reads as None.
	/// </summary>
	None=0,
	TouchIn,
	TouchOut,
	PressIn,
	PressOut,
	ReleaseIn,
	ReleaseOut,
}
