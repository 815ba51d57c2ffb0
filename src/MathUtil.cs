/*
 * Static helpers for a Unity project: camera screen/world conversion, degree and radian
 * conversion, Bezier blending of Vector3 points, 4x4 matrix building and decomposition, vector and
 * quaternion arithmetic, and a seeded pseudo-random generator. Matrix builders fill an out
 * parameter starting from the identity, and the combined rotation chains the single-axis builders
 * through Matrix44_Multiply. QuaternionFromVector and QuaternionLookAt both turn a rotation basis
 * into a quaternion with the same trace-based formulas. The random functions share one static
 * seed, so every RandNext call from any caller advances the same sequence, and SetRandomSeed
 * restarts it.
 */
using System;
using UnityEngine;

//数学計算クラス
class MathUtil
{
    /// <summary>
    /// Seed shared by the random functions; it starts at 5, so without SetRandomSeed the sequence
    /// is identical on every run.
    /// </summary>
    static uint s_rand = 5;

//カメラ、スクリーン座標からワールド座標
    public static Vector3 Screen2WorldPosition( Camera camera, Vector2 screenPos )
      { return camera.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, camera.nearClipPlane ) ); }
//カメラ、スクリーン座標からワールド座標
    public static Vector3 Screen2WorldPosition(Camera camera, Vector2 screenPos, float z )
      { return camera.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, z ) ); }
//カメラ、ワールド座標からスクリーン座標
    public static Vector3 World2ScreenPosition(Camera camera, Vector3 worldPos )
      { return camera.WorldToScreenPoint( worldPos ); }
//度をラジアンへ
    public static float DegToRad( double degree ){ return ( float )( degree / 180.0 * System.Math.PI ); }
//ラジアンを度へ
    public static double RadToDeg( float radian ){ return radian * 180 / System.Math.PI; }
//線形補間
    public static Vector3 SplineLinear(Vector3 a, Vector3 b, float rate )
    {
        Vector3 temp = new Vector3( 0, 0, 0 );
        // Flipping rate makes the blend b + (1 - rate)(a - b), which gives a at rate 0 and b at
        // rate 1; at rate 0.25 it is 0.75a + 0.25b, and rates outside 0..1 extrapolate along the
        // line.
        rate = 1 - rate;
        temp = b + rate * ( a - b );
        
        return temp;
    }
//二次補間
    public static Vector3 SplineQuadraticBezier(Vector3 a, Vector3 b, Vector3 c, float rate )
    {
        // Bernstein weights of a degree-2 Bezier, with work = 1 - rate: rate 0 yields a, rate 1
        // yields c, and b pulls the curve without being passed through. The cubic, quartic and
        // quintic versions follow the same pattern with coefficients 1-3-3-1, 1-4-6-4-1 and
        // 1-5-10-10-5-1.
        float work = 1.0f - rate;
        Vector3 temp = ( a * work * work ) + ( b * 2 * rate * work ) + ( c * rate * rate );
        return temp;
    }
//三次補間
    public static Vector3 SplineCubicBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, float rate )
    {
        float work = 1.0f - rate;
        Vector3 temp = ( a * work * work * work ) + ( b * 3 * rate * work * work ) + ( c * 3 * rate * rate * work ) + ( d * rate * rate * rate );
        return temp;
    }
//四次補間
    public static Vector3 SplineQuarticBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 e, float rate )
    {
        float work = 1.0f - rate;
        Vector3 temp = ( a * work * work * work * work ) + ( b * 4 * rate * work * work * work ) + ( c * 6 * rate * rate * work * work ) + ( d * 4 * rate * rate * rate * work ) + ( e * rate * rate * rate * rate );
        return temp;
    }
//五次補間
    public static Vector3 SplineQuinticBezier(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 e, Vector3 f, float rate )
    {
        float work = 1.0f - rate;
        Vector3 temp = ( a * work * work * work * work * work ) + ( b * 5 * rate * work * work * work * work ) + ( c * 10 * rate * rate * work * work * work ) + ( d * 10 * rate * rate * rate * work * work ) + ( e * 5 * rate * rate * rate * rate * work ) + ( f * rate * rate * rate * rate * rate );
        return temp;
    }
//N次の補間
    public static Vector3 SplineNdimensionBezier( Vector3[] a, uint n, float rate )
    {
        // a must hold at least n + 1 points, indexed 0 through n; n = 2 matches
        // SplineQuadraticBezier.
        float work = 1.0f - rate;
        float num = 0.0f;
        Vector3 temp = new Vector3( 0, 0, 0 );
        for( uint i = 0; i <= n; i++ ) {
            num = 1;
            // Builds the binomial coefficient C(n, i) step by step; for n = 4 and i = 2 num goes
            // 1, 4, 6, and each intermediate is itself a whole binomial coefficient.
            for( uint k = 0; k < i; k++ ){ num = num * ( n - k ) / ( k + 1 ); }
            // Math.Pow(0, 0) is 1, so at rate 0 only a[0] keeps weight and at rate 1 only a[n].
            temp = temp + ( a[ i ] * num * ( float )( System.Math.Pow( rate, ( float )i ) * System.Math.Pow( work, ( float )( n - i ) ) ) );
        }
        return temp;
    }
//二つのベクトルから角度を出す
    public static double AngleOf2Vector(Vector2 a, Vector2 b )
    {
        double a1 = System.Math.Pow(( a.x * a.x) + ( a.y * a.y ), 0.5);
        double b1 = System.Math.Pow(( b.x * b.x) + ( b.y * b.y ), 0.5);
        // Cosine of the angle from the normalized dot product; Acos gives 0..π radians, returned
        // as 0..180 degrees with no sign for direction. A zero-length vector makes the divisor
        // zero and the result NaN.
        double c2 = ( ( a.x * b.x ) + ( a.y * b.y ) ) / ( a1 * b1 );
        double temp = System.Math.Acos( c2 );
        temp = RadToDeg( ( float )temp );
        return temp;
    }

//行列　単位行列
    public static void Matrix44_Identity(out Matrix4x4 m )
    {
        m.m00 = 1;  m.m01 = 0;  m.m02 = 0;  m.m03 = 0;
        m.m10 = 0;  m.m11 = 1;  m.m12 = 0;  m.m13 = 0;
        m.m20 = 0;  m.m21 = 0;  m.m22 = 1;  m.m23 = 0;
        m.m30 = 0;  m.m31 = 0;  m.m32 = 0;  m.m33 = 1;
    }
//行列　掛け算
    public static Matrix4x4 Matrix44_Multiply( Matrix4x4 lm, Matrix4x4 rm )
    {
        Matrix4x4    m;
        // Element (r, c) is row r of lm dotted with column c of rm, so when the result is applied
        // to a column vector, rm acts first.
        m.m00 = lm.m00*rm.m00 + lm.m01*rm.m10 + lm.m02*rm.m20 + lm.m03*rm.m30;
        m.m01 = lm.m00*rm.m01 + lm.m01*rm.m11 + lm.m02*rm.m21 + lm.m03*rm.m31;
        m.m02 = lm.m00*rm.m02 + lm.m01*rm.m12 + lm.m02*rm.m22 + lm.m03*rm.m32;
        m.m03 = lm.m00*rm.m03 + lm.m01*rm.m13 + lm.m02*rm.m23 + lm.m03*rm.m33;

        m.m10 = lm.m10*rm.m00 + lm.m11*rm.m10 + lm.m12*rm.m20 + lm.m13*rm.m30;
        m.m11 = lm.m10*rm.m01 + lm.m11*rm.m11 + lm.m12*rm.m21 + lm.m13*rm.m31;
        m.m12 = lm.m10*rm.m02 + lm.m11*rm.m12 + lm.m12*rm.m22 + lm.m13*rm.m32;
        m.m13 = lm.m10*rm.m03 + lm.m11*rm.m13 + lm.m12*rm.m23 + lm.m13*rm.m33;

        m.m20 = lm.m20*rm.m00 + lm.m21*rm.m10 + lm.m22*rm.m20 + lm.m23*rm.m30;
        m.m21 = lm.m20*rm.m01 + lm.m21*rm.m11 + lm.m22*rm.m21 + lm.m23*rm.m31;
        m.m22 = lm.m20*rm.m02 + lm.m21*rm.m12 + lm.m22*rm.m22 + lm.m23*rm.m32;
        m.m23 = lm.m20*rm.m03 + lm.m21*rm.m13 + lm.m22*rm.m23 + lm.m23*rm.m33;

        m.m30 = lm.m30*rm.m00 + lm.m31*rm.m10 + lm.m32*rm.m20 + lm.m33*rm.m30;
        m.m31 = lm.m30*rm.m01 + lm.m31*rm.m11 + lm.m32*rm.m21 + lm.m33*rm.m31;
        m.m32 = lm.m30*rm.m02 + lm.m31*rm.m12 + lm.m32*rm.m22 + lm.m33*rm.m32;
        m.m33 = lm.m30*rm.m03 + lm.m31*rm.m13 + lm.m32*rm.m23 + lm.m33*rm.m33;
        return m;
    }
//行列　平行移動
    public static void Matrix44_Translation(out Matrix4x4 m, float x, float y, float z )
    {
        Matrix44_Identity(out m);
        m.m03 = x; m.m13 = y; m.m23 = z;
    }
//行列　回転　X
    public static void Matrix44_RotationX(out Matrix4x4 m, float deg )
    {
        float rad = DegToRad( deg );
        float sin = ( float )System.Math.Sin( rad );
        float cos = ( float )System.Math.Cos( rad );
        Matrix44_Identity(out m);
        m.m11 = cos; m.m12 = -sin; m.m21 = sin; m.m22 = cos;
    }
//行列　回転　Y
    public static void Matrix44_RotationY(out Matrix4x4 m, float deg )
    {
        float rad = DegToRad( deg );
        float sin = ( float )System.Math.Sin( rad );
        float cos = ( float )System.Math.Cos( rad );
        Matrix44_Identity(out m);
        m.m00 = cos; m.m02 = sin; m.m20 = -sin; m.m22 = cos;
    }
//行列　回転　Z
    public static void Matrix44_RotationZ(out Matrix4x4 m, float deg )
    {
        float rad = DegToRad( deg );
        float sin = ( float )System.Math.Sin( rad );
        float cos = ( float )System.Math.Cos( rad );
        Matrix44_Identity(out m);
        m.m00 = cos; m.m01 = -sin; m.m10 = sin; m.m11 = cos;
    }
//行列　回転　Z軸、X軸、Y軸の順
    public static void Matrix44_RotationZXY(out Matrix4x4 m, float degZ, float degX, float degY )
    {
        Matrix4x4 ret;
        Matrix44_RotationX(out ret, degX );
        Matrix4x4 ret2;
        Matrix44_RotationY(out ret2, degY );
        Matrix4x4 ret0;
        Matrix44_RotationZ(out ret0, degZ );
        // RY × (RX × RZ): on a column vector the Z rotation acts first, then X, then Y, matching
        // the name's order.
        m = Matrix44_Multiply( ret2, Matrix44_Multiply( ret, ret0 ) );
    }
//行列　拡縮
    public static void Matrix44_Scaling(out Matrix4x4 m, float x, float y, float z )
    {
        Matrix44_Identity(out m);
        m.m00 = x; m.m11 = y; m.m22 = z;
    }
//行列　平行移動情報の取出し
    public static Vector3 TranslationFromMatrix(Matrix4x4 m )
    {
        Vector3 v = Vector3.zero;
        v.x = m.m03; v.y = m.m13; v.z = m.m23;
        return v;
    }
//行列　スケール情報の取出し
    public static Vector3 ScalingFromMatrix(Matrix4x4 m )
    {
        Vector3 v = Vector3.zero;
        // Scale is taken as the lengths of the first three rows of the upper 3x3; a
        // Matrix44_Scaling(2, 3, 4) result gives (2, 3, 4).
        Vector3 x = DirectionXFromMatrix( m );
        Vector3 y = DirectionYFromMatrix( m );
        Vector3 z = DirectionZFromMatrix( m );

        v.x = ( float )Vector3_Length( x );
        v.y = ( float )Vector3_Length( y );
        v.z = ( float )Vector3_Length( z );
        return v;
    }
//行列　横ベクトル取得
    public static Vector3 DirectionXFromMatrix(Matrix4x4 m )
    {
        // Reads row 0, not column 0; the Y and Z variants read rows 1 and 2.
        Vector3 v = new Vector3( m.m00, m.m01, m.m02 );
        return v;
    }
//行列　縦ベクトル取得
    public static Vector3 DirectionYFromMatrix(Matrix4x4 m )
    {
        Vector3 v = new Vector3( m.m10, m.m11, m.m12 );
        return v;
    }
//行列　前ベクトル取得
    public static Vector3 DirectionZFromMatrix(Matrix4x4 m )
    {
        Vector3 v = new Vector3( m.m20, m.m21, m.m22 );
        return v;
    }
//ベクトル　三次元の長さ 大きさ
    public static double Vector3_Length(Vector3 v )
    {
        double length = 0;
        length += v.x * v.x;
        length += v.y * v.y;
        length += v.z * v.z;
        return System.Math.Sqrt( length );
    }
//ベクトル　正規化
    public static void Vector3_Normalize(ref Vector3 v )
    {
        double len = Vector3_Length( v );
        // A zero-length vector leaves len at 0, so the components are multiplied by 0 and the
        // vector stays zero instead of dividing by zero.
        if ( len > 0 ) { len = 1 / len; }
        v.x = v.x * ( float )len;
        v.y = v.y * ( float )len;
        v.z = v.z * ( float )len;
    }

//ベクトル　行列の正規化　３
    public static void Vector3_OrthoNormalize(ref Vector3 normal, ref Vector3 tangent )
    {
        Vector3_Normalize(ref normal);
        Vector3_Normalize(ref tangent);
        // After both are normalized, tangent becomes tangent × normal, perpendicular to both,
        // while normal keeps its direction; QuaternionLookAt uses this to turn up into a side
        // axis.
        tangent = Vector3_Cross( tangent, normal );
    }
//ベクトル　内積
    public static float Vector3_Dot(Vector3 v1, Vector3 v2 )
    {
        return ( v1.x * v2.x + v1.y * v2.y + v1.z * v2.z );
    }
//ベクトル　外積
    public static Vector3 Vector3_Cross(Vector3 v1, Vector3 v2 )
    {
        Vector3 v;
        v.x = v1.y * v2.z - v1.z * v2.y;
        v.y = v1.z * v2.x - v1.x * v2.z;
        v.z = v1.x * v2.y - v1.y * v2.x;
        return v;
    }
//クォータニオン　識別
    public static void Quaternion_Identity(ref Quaternion q )
    {
        q.x = 0;
        q.y = 0;
        q.z = 0;
        q.w = 1;
    }
//クォータニオン　足し算
    public static Quaternion Quaternion_Add(Quaternion q1, Quaternion q2 )
    {
        Quaternion q;
        q.w = q1.w + q2.w;
        q.x = q1.x + q2.x;
        q.y = q1.y + q2.y;
        q.z = q1.z + q2.z;
        return q;
    }
//クォータニオン　引き算
    public static Quaternion Quaternion_Sub(Quaternion q1, Quaternion q2 )
    {
        Quaternion q;
        q.w = q1.w - q2.w;
        q.x = q1.x - q2.x;
        q.y = q1.y - q2.y;
        q.z = q1.z - q2.z;
        return q;
    }
//クォータニオン　掛け算
    public static Quaternion Quaternion_Multiply(Quaternion q1, Quaternion q2 )
    {
        Quaternion q;
        q.w = q1.w * q2.w - q1.x * q2.x - q1.y * q2.y - q1.z * q2.z;
        q.x = q1.y * q2.z - q1.z * q2.y + q1.w * q2.x + q1.x * q2.w;
        q.y = q1.z * q2.x - q1.x * q2.z + q1.w * q2.y + q1.y * q2.w;
        q.z = q1.x * q2.y - q1.y * q2.x + q1.w * q2.z + q1.z * q2.w;
        return q;
    }
//クォータニオン　スカラー倍
    public static Quaternion Quaternion_Scale(Quaternion q1, float s )
    {
        Quaternion q;
        q.w = q1.w * s;
        q.x = q1.x * s;
        q.y = q1.y * s;
        q.z = q1.z * s;
        return q;
    }
//クォータニオン　ノルム
    public static float Quaternion_Norm(Quaternion q )
    {
        return (float)System.Math.Sqrt( q.w * q.w + q.x * q.x + q.y * q.y + q.z * q.z );
    }
//行列からクォータニオンへ
    public static Quaternion QuaternionFromMatrix(Matrix4x4 m )
    {
        Quaternion q;
        // t equals trace + 1, which is 4w² for a pure rotation; the identity gives t = 4, off =
        // 0.25, w = 1 and x = y = z = 0.
        float t = m.m00 + m.m11 + m.m22 + 1;
        // With a non-negative trace w is large enough to divide by; otherwise the largest diagonal
        // element picks which of x, y or z comes from the square root, keeping the divisor away
        // from zero.
        if ( t >= 1 ) {
            float off = 0.5f / ( float )System.Math.Sqrt( t );
            q.x = ( m.m21 - m.m12 ) * off;
            q.y = ( m.m02 - m.m20 ) * off;
            q.z = ( m.m10 - m.m01 ) * off;
            q.w = 0.25f / off;
        } else {
            float maxi;
            if ( m.m11 > m.m22 ) { maxi = m.m11; } else { maxi = m.m22; }
            if ( maxi < m.m00 ) {
                t = ( float )System.Math.Sqrt( m.m00 - ( m.m11 + m.m22 ) + 1 );
                q.x = t * 0.5f;
                t = 0.5f / t;
                q.y = ( m.m10 + m.m01 ) *t;
                q.z = ( m.m02 + m.m20 ) *t;
                q.w = ( m.m21 - m.m12 ) *t;
            } else if ( maxi == m.m11 ) {
                t = ( float )System.Math.Sqrt( m.m11 - ( m.m22 + m.m00 ) + 1 );
                q.y = t * 0.5f;
                t = 0.5f / t;
                q.x = ( m.m10 + m.m01 ) *t;
                q.z = ( m.m21 + m.m12 ) *t;
                q.w = ( m.m02 - m.m20 ) *t;
            } else {
                t = ( float )System.Math.Sqrt( m.m22 - ( m.m00 + m.m11 ) + 1 );
                q.z = t * 0.5f;
                t = 0.5f / t;
                q.x = ( m.m02 + m.m20 ) *t;
                q.y = ( m.m21 + m.m12 ) *t;
                q.w = ( m.m10 - m.m01 ) *t;
            }
        }
        return q;
    }
//ベクトルからクォータニオンへ
    public static Quaternion QuaternionFromVector(Vector3 v )
    {
        Matrix4x4 temp;
        Quaternion q;
        Matrix44_RotationZXY(out temp, v.z, v.x, v.y );
        q = QuaternionFromMatrix( temp );
        return q;
    }
//クォータニオン補間
    public static Quaternion QuaternionSlerp(Quaternion q1, Quaternion q2, float rate )
    {
        Quaternion q;
        //内積を求める
        double dot_product = q1.w * q2.w + q1.x * q2.x + q1.y * q2.y + q1.z * q2.z;
        //回転を考える値を出す
        double theta = 1 - dot_product * dot_product;
//回転しない場合
        if ( theta == 0 ) {
            // theta is zero only when |dot| is exactly 1, meaning q1 and q2 are equal or negated
            // unit quaternions, so q1 is returned for every rate.
            q = q1;
        } else {
            if ( dot_product >= 1 ) {
                dot_product = 1;
            }
            if ( dot_product <= -1 ) {
                dot_product = -1;
            }
            double rad = System.Math.Acos( dot_product );
//回転が鈍角ならquat2の符号を逆転
            if ( dot_product < 0 && rad > System.Math.PI / 2 ) {
                // For a negative dot product q2 is treated as -q2, the same rotation, so the arc
                // takes the shorter path; the subtractions below apply that flip to the q2 term.
                dot_product = -q1.w * q2.w - q1.x * q2.x - q1.y * q2.y - q1.z * q2.z;
                if ( dot_product >= 1 ) {
                    dot_product = 1;
                }
                if ( dot_product <= -1 ) {
                    dot_product = -1;
                }
                rad = System.Math.Acos( dot_product );

                double sin = System.Math.Sin( rad );
//逆転角を求める
                if ( sin == 0 ) {
                    q = q1;
                } else {
                    // Slerp weights sin((1 - rate)θ)/sinθ and sin(rate·θ)/sinθ: rate 0 gives
                    // weights 1 and 0, and for θ = 90° at rate 0.5 both are about 0.707.
                    double m1 = System.Math.Sin( rad * ( 1 - rate ) ) / sin;
                    double m2 = System.Math.Sin( rad * rate ) / sin;
//倍率を乗算してクォータニオンを作る
                    q.x = q1.x * ( float )m1 - q2.x * ( float )m2;
                    q.y = q1.y * ( float )m1 - q2.y * ( float )m2;
                    q.z = q1.z * ( float )m1 - q2.z * ( float )m2;
                    q.w = q1.w * ( float )m1 - q2.w * ( float )m2;
                }
            } else {
                double sin = System.Math.Sin( rad );
//逆転角を求める
                if ( sin == 0 ) {
                    q = q1;
                } else {
                    double m1 = System.Math.Sin( rad * ( 1 - rate ) ) / sin;
                    double m2 = System.Math.Sin( rad * rate ) / sin;
//倍率を乗算してクォータニオンを作る
                    q.x = q1.x * ( float )m1 + q2.x * ( float )m2;
                    q.y = q1.y * ( float )m1 + q2.y * ( float )m2;
                    q.z = q1.z * ( float )m1 + q2.z * ( float )m2;
                    q.w = q1.w * ( float )m1 + q2.w * ( float )m2;
                }
            }
        }
        return q;
    }

//クォータニオン　向きを見る
    public static Quaternion QuaternionLookAt(Vector3 forward, Vector3 up )
    {
        Quaternion q = new Quaternion();//初期化
        Vector3 vector2 = up;
        // Afterwards forward is normalized and vector2 holds up × forward, a side axis
        // perpendicular to both; it is normalized again because the cross of non-perpendicular
        // unit vectors is shorter than 1.
        Vector3_OrthoNormalize( ref forward, ref vector2 );
        Vector3_Normalize( ref vector2 );
        // Recomputes up so the three vectors form an orthonormal basis: vector2 as X, up as Y,
        // forward as Z.
        up = Vector3_Cross( forward, vector2 );
//単位クォータニオンを基準に単位クォータニオンの求め方
//q = [cos(θ/2), sin(θ/2)( x, y, z)] = [cos(θ/2), x*sin(θ/2), y*sin(θ/2), z*sin(θ/2)]
        q.w = ( float )( System.Math.Sqrt( 1 + vector2.x + up.y + forward.z ) * 0.5 );
        float off = 0.0f;
        // When w is within 0.01 of zero, the rotation is taken from the basis matrix instead of
        // dividing by a tiny value.
        if ( q.w < 0.01f && -0.01f < q.w ) {
        //不安定、differenceでエラー
            Matrix4x4 m = Matrix4x4.identity;
            m.SetColumn( 0, vector2 ); m.SetColumn( 1, up ); m.SetColumn( 2, forward );
            return QuaternionFromMatrix( m );
        } else {
            // Same formula as the first branch of QuaternionFromMatrix with that basis as matrix
            // columns: off = 1/(4w), and each component is a difference of mirrored off-diagonal
            // entries times off.
            off = 1 / ( 4 * q.w );
        }
        q.x = ( up.z - forward.y ) *off;
        q.y = ( forward.x - vector2.z ) *off;
        q.z = ( vector2.y - up.x ) *off;
        return q;
    }
//乱数　シード値を取得
    public static uint GetRandomSeed()
    {
        return s_rand;
    }
//乱数　シード値の設定
    public static void SetRandomSeed( int value1 = 0, int value2 = 0 )
    {
        // The two values are simply summed, so (1, 2) and (2, 1) give the same seed; a negative
        // sum wraps, -1 becoming 4294967295, and the defaults give seed 0.
        s_rand = ( uint )( value1 + value2 );
    }
//乱数　次を生成
    public static uint RandNext()
    {
        // Linear congruential step; uint arithmetic wraps modulo 2^32 in the default unchecked
        // context, so from seed 5 the new seed is 3601076.
        s_rand = s_rand * 214013 + 2531011;
        // Only the upper 16 bits are returned, so results lie in 0..65535; 3601076 >> 16 is 54.
        uint num = s_rand >> 16;
        return num;
    }
//乱数　次にシード値からより小さい値を取得
    public static int RandNextInt( int max )
    {
        if ( max > 0 ) {
            // Modulo gives 0..max-1, but RandNext never exceeds 65535, so a max above 65536 cannot
            // reach its upper values; a max of zero or less returns 0 without advancing the seed.
            uint size = RandNext() % ( uint )max;
            return ( int )size;
        }
        return 0;
    }
}
