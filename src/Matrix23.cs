/*
 * Stores a 2D affine transform as two rows of three floats. It can be built from rotation,
 * translation and scale, composed with another transform, used to map points, and widened to a
 * Unity 4x4 matrix with z left unchanged.
 */
using UnityEngine;

/// <summary>
/// 2行3列の2Dアフィン行列
/// x' = _00*x + _01*y + _02
/// y' = _10*x + _11*y + _12
/// </summary>
public struct Matrix23
{
	public float _00, _01, _02;
	public float _10, _11, _12;

	/// <summary>
	/// 回転行列を作る（0で単位行列）
	/// </summary>
	public Matrix23( float rot )
	{
		float c = Mathf.Cos( rot );
		float s = Mathf.Sin( rot );
		_00 = c; _01 = -s; _02 = 0.0f;
		_10 = s; _11 =  c; _12 = 0.0f;
	}

	public void Identity()
	{
		_00 = 1.0f; _01 = 0.0f; _02 = 0.0f;
		_10 = 0.0f; _11 = 1.0f; _12 = 0.0f;
	}

	//位置の設定
	public void Translate( float x, float y )
	{
		// Only the translation column changes, so any rotation or scale already set is kept.
		_02 = x;
		_12 = y;
	}

	public void Copy( ref Matrix23 src )
	{
		this = src;
	}

	/// <summary>
	/// 位置・回転(ラジアン)・拡大から行列を作る
	/// </summary>
	public void TransRotScale( ref Vector2 pos, float rot, ref Vector2 scale )
	{
		float c = Mathf.Cos( rot );
		float s = Mathf.Sin( rot );
		// Scale multiplies the columns, so it is applied before the rotation; for rot 0, scale
		// (2,3) and pos (5,7), the point (1,1) maps to (7,10).
		_00 = c * scale.x; _01 = -s * scale.y; _02 = pos.x;
		_10 = s * scale.x; _11 =  c * scale.y; _12 = pos.y;
	}

	/// <summary>
	/// out = a * b （bを先に掛けてからa）
	/// </summary>
	public static void Multiply( out Matrix23 mtx, ref Matrix23 a, ref Matrix23 b )
	{
		// Building into a local first keeps the result right when mtx is the same variable as a or
		// b.
		Matrix23 r;
		r._00 = a._00 * b._00 + a._01 * b._10;
		r._01 = a._00 * b._01 + a._01 * b._11;
		// b's translation is first carried through a's rotation and scale, then a's own
		// translation is added, so b acts first.
		r._02 = a._00 * b._02 + a._01 * b._12 + a._02;
		r._10 = a._10 * b._00 + a._11 * b._10;
		r._11 = a._10 * b._01 + a._11 * b._11;
		r._12 = a._10 * b._02 + a._11 * b._12 + a._12;
		mtx = r;
	}

	public static void Multiply( out Vector2 vec, ref Vector2 v, ref Matrix23 mtx )
	{
		vec = new Vector2( mtx._00 * v.x + mtx._01 * v.y + mtx._02,
		                   mtx._10 * v.x + mtx._11 * v.y + mtx._12 );
	}

	public void ConvertVectorByMatrix( out Vector2 vec, ref Vector2 v )
	{
		Multiply( out vec, ref v, ref this );
	}

	public Matrix4x4 ToUnityMatrix()
	{
		Matrix4x4 m = Matrix4x4.identity;
		m.m00 = _00; m.m01 = _01; m.m03 = _02;
		m.m10 = _10; m.m11 = _11; m.m13 = _12;
		return m;
	}
}
