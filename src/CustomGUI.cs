/*
 * Wraps Unity immediate-mode GUI calls so callers can give rectangles in logical layout
 * coordinates. Each wrapper passes its rectangle through CreateRect, which scales it by
 * SystemManager.AdjustScale and shifts it by SystemManager.AdjustPosition, then forwards every
 * other argument unchanged to the matching GUI method and returns its result. All members are
 * static and must be called from OnGUI code as with GUI itself, and the Begin and End pairs must
 * be matched just as with GUI.
 */
#define GUI_USE_LOGICAL_RESOLUTION
using UnityEngine;

public class CustomGUI : Object
{
	public static Rect CreateRect(Rect srcRect)
	{
		// Position is scaled then offset, while size is only scaled: with scale 2 and offset (10,
		// 0), the rect (5, 5, 100, 50) becomes (20, 10, 200, 100).
		Rect rect = new Rect(srcRect.x * SystemManager.AdjustScale + SystemManager.AdjustPosition.x,
							 srcRect.y * SystemManager.AdjustScale + SystemManager.AdjustPosition.y,
							 srcRect.width * SystemManager.AdjustScale,
							 srcRect.height * SystemManager.AdjustScale);
		return rect;
	}

// クラス関数郡
	// ボタン
	public static bool Button( Rect rect, string text )
	{
		// Returns true on the event in which the button is clicked, as GUI.Button does.
		return GUI.Button( CreateRect(rect), text );
	}
	public static bool Button( Rect rect, Texture image )
	{
		// The other content types and styles go through the same conversion.
		return GUI.Button( CreateRect(rect), image );
	}
	public static bool Button( Rect rect, GUIContent content )
	{
		return GUI.Button( CreateRect(rect), content );
	}
	public static bool Button( Rect rect, string text, GUIStyle style )
	{
		return GUI.Button( CreateRect(rect), text, style );
	}
	public static bool Button( Rect rect, Texture image, GUIStyle style )
	{
		return GUI.Button( CreateRect(rect), image, style );
	}
	public static bool Button( Rect rect, GUIContent content, GUIStyle style )
	{
		return GUI.Button( CreateRect(rect), content, style );
	}

	// ラベル
	public static void Label( Rect rect, string text )
	{
		// Labels only draw; nothing is returned.
		GUI.Label( CreateRect(rect), text );
	}

	public static void Label( Rect rect, Texture image )
	{
		GUI.Label( CreateRect(rect), image );
	}

	public static void Label( Rect rect, GUIContent content )
	{
		GUI.Label( CreateRect(rect), content );
	}

	public static void Label( Rect rect, string text, GUIStyle style )
	{
		GUI.Label( CreateRect(rect), text, style );
	}

	public static void Label( Rect rect, Texture image, GUIStyle style )
	{
		GUI.Label( CreateRect(rect), image, style );
	}

	public static void Label( Rect rect, GUIContent content, GUIStyle style )
	{
		GUI.Label( CreateRect(rect), content, style );
	}

	// テキストフィールド
	public static string TextField( Rect rect, string text )
	{
		// Returns the edited string; the caller must store it and pass it back on the next call,
		// or the typing is lost.
		return GUI.TextField( CreateRect(rect), text );
	}

	public static string TextField( Rect rect, string text, int maxLength )
	{
		// maxLength limits how many characters the field accepts, as with GUI.TextField.
		return GUI.TextField( CreateRect(rect), text, maxLength );
	}

	public static string TextField( Rect rect, string text, GUIStyle style )
	{
		return GUI.TextField( CreateRect(rect), text, style );
	}

	public static string TextField( Rect rect, string text, int maxLength, GUIStyle style )
	{
		return GUI.TextField( CreateRect(rect), text, maxLength, style );
	}
	
	// スクロールビュー
	public static Vector2 BeginScrollView( Rect position, Vector2 scrollPosition, Rect viewRect )
	{
		// Both the visible area and the content rect go through CreateRect, so the content size is
		// scaled too; the scroll position is passed in and returned unscaled.
		Rect posRect	= CreateRect(position);
		Rect viewRectA	= CreateRect(viewRect);
		return GUI.BeginScrollView( posRect, scrollPosition, viewRectA );
	}

	public static Vector2 BeginScrollView( Rect position, Vector2 scrollPosition, Rect viewRect,
									bool alwaysShowHorizontal, bool alwaysShowVertical )
	{
		Rect posRect	= CreateRect(position);
		Rect viewRectA	= CreateRect(viewRect);
		return GUI.BeginScrollView( posRect, scrollPosition, viewRectA, alwaysShowHorizontal, alwaysShowVertical );
	}

	public static void EndScrollView()
	{
		// Closes the scroll view opened by either BeginScrollView overload.
		GUI.EndScrollView();
	}

	// ボックス
	public static void Box( Rect position, string text )
	{
		// Draws a framed area at the scaled rect.
		GUI.Box( CreateRect(position), text );
	}

	public static void Box( Rect position ,Texture image )
	{
		GUI.Box( CreateRect(position), image );
	}

	public static void Box( Rect position, GUIContent content )
	{
		GUI.Box( CreateRect(position), content );
	}

	public static void Box( Rect position, string text, GUIStyle style )
	{
		GUI.Box( CreateRect(position), text, style );
	}

	public static void Box( Rect position ,Texture image , GUIStyle style )
	{
		GUI.Box( CreateRect(position), image, style );
	}

	public static void Box( Rect position, GUIContent content ,GUIStyle style )
	{
		GUI.Box( CreateRect(position), content, style );
	}

	// グループ
	public static void BeginGroup( Rect position )
	{
		// Begins a clipping group at the scaled rect; each call must be closed by EndGroup.
		GUI.BeginGroup( CreateRect(position) );
	}
	public static void BeginGroup( Rect position, string text )
	{
		GUI.BeginGroup( CreateRect(position), text );
	}
	public static void BeginGroup( Rect position, Texture image )
	{
		GUI.BeginGroup( CreateRect(position), image );
	}
	public static void BeginGroup( Rect position, GUIContent content )
	{
		GUI.BeginGroup( CreateRect(position), content );
	}
	public static void BeginGroup( Rect position, GUIStyle style )
	{
		GUI.BeginGroup( CreateRect(position), style );
	}
	public static void BeginGroup( Rect position, string text, GUIStyle style )
	{
		GUI.BeginGroup( CreateRect(position), text, style );
	}
	public static void BeginGroup( Rect position, Texture image, GUIStyle style )
	{
		GUI.BeginGroup( CreateRect(position), image, style );
	}
	public static void BeginGroup( Rect position, GUIContent content, GUIStyle style )
	{
		GUI.BeginGroup( CreateRect(position), content, style );
	}
	public static void EndGroup()
	{
		GUI.EndGroup();
	}

	// トグル
	public static bool Toggle( Rect rect, bool value, string text )
	{
		// Returns the new toggle state; pass it back as value on the next call to keep the change.
		return GUI.Toggle( CreateRect(rect), value ,text );
	}

	public static bool Toggle( Rect rect, bool value, Texture image )
	{
		return GUI.Toggle( CreateRect(rect), value, image );
	}

	public static bool Toggle( Rect rect, bool value, GUIContent content )
	{
		return GUI.Toggle( CreateRect(rect), value, content );
	}

	public static bool Toggle( Rect rect, bool value, string text, GUIStyle style )
	{
		return GUI.Toggle( CreateRect(rect), value ,text, style );
	}

	public static bool Toggle( Rect rect, bool value, Texture image, GUIStyle style )
	{
		return GUI.Toggle( CreateRect(rect), value, image, style );
	}

	public static bool Toggle( Rect rect, bool value, GUIContent content, GUIStyle style )
	{
		return GUI.Toggle( CreateRect(rect), value, content, style );
	}
}
