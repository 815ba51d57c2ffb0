/*
 * Applies Render2DManager's shared 2D viewport rect to this object's Camera each time it is
 * enabled.
 */
using UnityEngine;

public class Attach2DCamera : MonoBehaviour {

	void OnEnable()
	{	
		Camera c = GetComponent<Camera>();
		if( c != null )
		{
			c.rect = Render2DManager.s_Rect2D;
		}
	}
}
