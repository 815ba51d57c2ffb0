/*
 * Holds one touch sample: its id, screen position, state, movement delta and start position, with
 * constructors for a default, a copy and explicit values.
 */
using UnityEngine;

public class MyTouchInfo
{
	public int id;
	public float x; // screen postion
	public float y; // screen postion
	public eTouchState state;
	public Vector2 delta;
	public Vector2 start_pos;


	/// <summary>
	/// Defaults to id 0 at the origin in state BEGAN with no movement.
	/// </summary>
	public MyTouchInfo() : this( 0, 0.0f, 0.0f, 0.0f, 0.0f, eTouchState.BEGAN, new Vector2(0.0f,0.0f) )
	{
		
	}

	/// <summary>
	/// Copies each field one by one; delta and start_pos are Vector2 structs, so the copy does not
	/// share them with info.
	/// </summary>
	public MyTouchInfo( MyTouchInfo info )
	{
		id = info.id;
		x = info.x;
		y = info.y;
		state = info.state;
		delta = info.delta;
		start_pos = info.start_pos;
	}


	// コンストラクタ.
	public MyTouchInfo( int _id, float _x, float _y, float _px, float _py, eTouchState _state ,Vector2 st_pos )
	{
		id = _id;
		x = _x;
		y = _y;
		state = _state;
		// Delta is previous minus current, e.g. moving from (10, 20) to (15, 20) stores (-5, 0),
		// the opposite of the direction of motion.
		delta = new Vector2(_px - _x, _py - _y);
		start_pos = st_pos;
	}
	
	// コンストラクタ.
	public MyTouchInfo( int _id, float _x, float _y, Vector2 _delta, eTouchState _state,Vector2 st_pos  )
	{
		id = _id;
		x = _x;
		y = _y;
		state = _state;
		// The given delta is stored as passed, with no sign convention applied.
		delta = _delta;
		start_pos = st_pos;
	}
}
