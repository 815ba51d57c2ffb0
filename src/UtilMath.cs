/*
 * Angle and sorting helpers. Radians are kept in [-π, π) and integer angles in hundredths of a
 * degree in [0, 36000), and the conversion methods run through both normalizers so any input lands
 * in range. The GetSort overloads reorder arrays in place by pairwise swaps, moving whole rows of
 * a 2D table together by the key in column 0.
 */
using UnityEngine;

public sealed class UtilMath
{
	// 数学系定数
	public const float			_PI  = 3.14159265f;
	public const float			_2PI = (_PI * 2);
	public const float			_PI_HALF = (_PI/2);

	public static float GetSqrt( float num )
	{
		// Zero returns early; a negative input gives NaN from Mathf.Sqrt.
		if(num == 0) return 0;
		return Mathf.Sqrt(num);
	}

	public static float GetDis(float x1 , float y1)
	{
		return GetSqrt(x1*x1 + y1*y1);
	}

	public static float GetRoot(float nm1 , float nm2)
	{
		// Returns nm1 to the power 1/nm2, so (27, 3) gives about 3; a zero in either argument
		// returns 0, which also avoids 1/0.
		if(nm1 == 0 || nm2 == 0) return 0;
		return Mathf.Pow( nm1 , (1/nm2 ) );
	}

	//  角度正常化
	public static float ConvRadNormal( float rad )
	{
		float nrad;

		nrad = rad;
		// Adds or subtracts whole turns until the value is in [-π, π); 7.0 takes one pass to about
		// 0.717. The upper bound is exclusive, so π becomes -π.
		while(true){
			if(nrad < -_PI){
				nrad += _2PI;
			}else{
				if(nrad >= _PI){
					nrad -= _2PI;
				}else{
					break;
				}
			}
		}
		return nrad;
	}

	//  角度正常化
	public static int ConvAngNormal( int ag1 , int tp1 )
	{
		int nag;

		nag = ag1;
		while(true){
			if(nag < 0){
				nag += 36000;
			}else{
				if(nag >= 36000){
					nag -= 36000;
				}else{
					break;
				}
			}
		}
		// A nonzero tp1 folds the second half-turn, so -500 becomes 35500 and then 17500.
		if(tp1 != 0 && nag >= 18000){
			nag -= 18000;
		}
		return nag;
	}

	//  角度取得
	public static float GetVecToRad( float x1 , float y1 )
	{
		float rad;

		// The zero vector returns 0. Atan2 gives π on the negative x axis, which the normalizer
		// turns into -π.
		if(x1 == 0 && y1 == 0) return 0;
		rad = Mathf.Atan2(y1 , x1);
		rad = ConvRadNormal(rad);
		return rad;
	}

	//  角度取得
	public static int GetVecToAng( float x1 , float y1 )
	{
		int ang;
		ang = ConvRadToAng(GetVecToRad(x1 , y1));
		return ang;
	}

	//  角度変換( ラジアン->100分の1度 )
	public static int ConvRadToAng( float rd1 )
	{
		float fag;
		int ang;
		float rad;

		rad = ConvRadNormal(rd1);
		// π/2 gives 9000; -π/2 gives -9000, which ConvAngNormal moves to 27000. The int cast
		// truncates the fraction.
		fag = rad * 36000 / _2PI;
		ang = ConvAngNormal((int)fag , 0);
		return ang;
	}

	public static float ConvAngToRad( int ag1 )
	{
		float rad;
		float ang;

		ang = ConvAngNormal(ag1,0);
		rad = (float)_2PI * (float)ang / 36000.0f;
		rad = ConvRadNormal(rad);
		return rad;
	}

	//  角度変換( 100分の1度->単位ベクトル )
	public static void ConvAngToVec( out float x1 , out float y1 , int ag1 )
	{
		float rad;

		rad = ConvAngToRad(ag1);
		x1 = Mathf.Cos(rad);
		y1 = Mathf.Sin(rad);
	}

    /// <summary>
    /// 配列データをソート
    /// </summary>
    /// <param name="dt1">ソートするデータ配列</param>
    /// <param name="param_num">１行のデータ数</param>
    /// <param name="fg1">false:降順 / true:昇順</param>
    /// <returns>なし</returns>
    public static  void GetSort(ref long[,] dt1, int param_num, bool fg1)
    {
        int max;
        long tmp;

        // Rows are compared in pairs j<k by column 0 only, and a pair is swapped unless already in
        // order, so tied rows are swapped and their order is not kept. Ascending on keys 3,1,2:
        // (3,1) swaps to 1,3,2, then (3,2) swaps to 1,2,3.
        max = dt1.Length / param_num;
        for (int j = 0; j < (max - 1); j++)
        {
            for (int k = (j + 1); k < max; k++)
            {
                if (!fg1)
                {
                    if (dt1[j, 0] > dt1[k, 0])
                        continue;
                }
                else
                {
                    if (dt1[j, 0] < dt1[k, 0])
                        continue;
                }

                for (int m = 0; m < param_num; m++)
                {
                    tmp = dt1[j, m];
                    dt1[j, m] = dt1[k, m];
                    dt1[k, m] = tmp;
                }
            }
        }
    }

    /// <summary>
    /// 配列データをソート
    /// </summary>
    /// <param name="dt1">ソートするデータ配列</param>
    /// <param name="param_num">１行のデータ数</param>
    /// <param name="fg1">false:降順 / true:昇順</param>
    /// <returns>なし</returns>
    public static void GetSort(ref int[,] dt1,int param_num,bool fg1)
	{
		int max = dt1.Length / param_num;
		int tmp;

		for(int j=0 ; j<max-1 ; j++){
			for(int k=j+1 ; k<max ; k++){
				if(!fg1){
					if(dt1[j, 0] > dt1[k, 0]) continue;
				}else{
					if(dt1[j, 0] < dt1[k, 0]) continue;
				}

				for(int m=0 ; m<param_num ; m++){
					tmp = dt1[j, m];
					dt1[j, m] = dt1[k, m];
					dt1[k, m] = tmp;
				}
			}
		}
	}
    public static void GetSort(ref int[] dt1, bool fg1)
    {
        int max = dt1.Length;
        int tmp;

        for (int j = 0; j < max - 1; j++)
        {
            for (int k = j + 1; k < max; k++)
            {
                if (!fg1)
                {
                    if (dt1[j] > dt1[k]) continue;
                }
                else
                {
                    if (dt1[j] < dt1[k]) continue;
                }

                tmp = dt1[j];
                dt1[j] = dt1[k];
                dt1[k] = tmp;
            }
        }
    }
}
