/*
 * Holds the single sortie-detail animation path, with an enum whose first member matches it by
 * position.
 */
using System;
//---------------------------------------------
//	アニメーションリスト
//---------------------------------------------
namespace nsSORTIE_DTL{
public static class sortie_dtl_anm_data{
	public static String[] AnmList={
		"2D/Animation/sortie_dtl_boss_hp",
		//ここまで自動生成
	};
	//	アニメーション再生対象物体ID id物体1,id物体２,・・・
	public enum eSORTIE_DTL_ANM_DATA : short{
		ANM_ID_SORTIE_DTL_BOSS_HP = 0,	//id物体1
		/// <summary>
		/// Equals 1, the list's length.
		/// </summary>
		ANM_ID_TERMINAL,
	};
	};
};
