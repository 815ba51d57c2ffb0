/*
 * Natural cubic spline over evenly spaced scalar samples: Init solves once for per-segment
 * polynomial coefficients held in the four work arrays, and GetPoint evaluates them at a
 * fractional position, so Init must run before GetPoint.
 */
using UnityEngine;

public class Spline{
    const int POINT_MAX = 16;
    private float[] m_WorkA;
    private float[] m_WorkB;
    private float[] m_WorkC;
    private float[] m_WorkD;
    private int m_PointNum;
    public Spline()
    {
        m_WorkA = new float[ POINT_MAX + 1 ];
        m_WorkB = new float[ POINT_MAX + 1 ];
        m_WorkC = new float[ POINT_MAX + 1 ];
        m_WorkD = new float[ POINT_MAX + 1 ];
    }
    ~Spline()
    {
        m_WorkA = null;
        m_WorkB = null;
        m_WorkC = null;
        m_WorkD = null;
    }
/* 初期化
 *   引数
 *     point : 補間に使用されるデータ
 *     max : 有効なデータ数
 *   戻り値
 *     なし。
 */
    public void Init(float[] point, int max)
      {
        float[] work = new float[ POINT_MAX + 1 ];
        // m_PointNum is both the last index and the segment count; max must be between 2 and
        // POINT_MAX + 1, which is 17.
        m_PointNum = max - 1;
        float temp;
        int i = 0;
        for( ;i <= m_PointNum; i++ ) { m_WorkA[i] = point[ i ]; }
        m_WorkC[0] = m_WorkC[m_PointNum] = 0.0f;
        for( i = 1; i < m_PointNum; i++ )
          { m_WorkC[i] = 3.0f * (m_WorkA[i - 1]- 2.0f * m_WorkA[i]+ m_WorkA[i + 1]); }
        work[0] = 0.0f;
        // Tridiagonal solve with diagonal 4 and off-diagonals 1; both end curvatures stay 0, and
        // work keeps each reciprocal pivot for the back-substitution.
        for( i = 1; i < m_PointNum; i++ ) {
            temp = 4.0f - work[i - 1];
            m_WorkC[i] = (m_WorkC[i]- m_WorkC[i - 1]) / temp;
            work[i] = 1.0f / temp;
        }
        for( i = m_PointNum - 1; i > 0; i-- )
            { m_WorkC[i] = m_WorkC[i] - m_WorkC[i + 1] * work[i]; }
        m_WorkB[m_PointNum] = m_WorkD[m_PointNum] = 0.0f;
        for( i = 0; i < m_PointNum; i++ ) {
            m_WorkD[i] = (m_WorkC[i + 1]- m_WorkC[i]) / 3.0f;
            m_WorkB[i] = m_WorkA[i + 1]- m_WorkA[i]- m_WorkC[i] - m_WorkD[i];
        }
    }
/*指定ポイントにおける補間値を取得
 *   引数
 *     per : 始点を 0.0f、各データ間を 1.0f としたポイント
 *   戻り値
 *     per のポイントから補間した値
 */
    public float GetPoint(float per)
        {
        float rate;
        float temp;
        // The cast truncates toward zero and the segment index is clamped, so per 2.5 uses segment
        // 2 at rate 0.5, while values outside 0..m_PointNum extrapolate the end segments.
        int num = (int)per;
        if( num < 0 ) { num = 0; } else {
            if( num >= m_PointNum ){ num = m_PointNum - 1; }
        }
        temp = (float)num;
        rate = per - temp;
        temp = m_WorkA[num] + (m_WorkB[num] + (m_WorkC[num] + m_WorkD[num] * rate) * rate) * rate;
        return temp;
    }
}
