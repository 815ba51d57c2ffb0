/*
 * Pairs a list of skill cut-in animation asset paths with a short enum whose members follow the
 * same order, so each enum value matches the path at that position.
 */
using System;
//---------------------------------------------
//	アニメーションリスト
//---------------------------------------------
namespace nsSKIL_CUTIN{
public static class skil_cutin_anm_data{
	public static String[] AnmList={
		"2D/Animation/skil_cutin_aigis1",
		"2D/Animation/skil_cutin_aigis2",
		"2D/Animation/skil_cutin_aigis3",
		"2D/Animation/skil_cutin_aigis3_1",
		"2D/Animation/skil_cutin_aigis3_2",
		"2D/Animation/skil_cutin_aigis3_3",
		"2D/Animation/skil_cutin_bom1",
		"2D/Animation/skil_cutin_bom2",
		"2D/Animation/skil_cutin_bom3",
		"2D/Animation/skil_cutin_skilnameEF1",
		//ここまで自動生成
	};
	//	アニメーション再生対象物体ID id物体1,id物体２,・・・
	public enum eSKIL_CUTIN_ANM_DATA : short{
		ANM_ID_SKIL_CUTIN_AIGIS1 = 0,	//id物体1
		ANM_ID_SKIL_CUTIN_AIGIS2,	//id物体1
		ANM_ID_SKIL_CUTIN_AIGIS3,	//id物体1
		ANM_ID_SKIL_CUTIN_AIGIS3_1,	//id物体1
		ANM_ID_SKIL_CUTIN_AIGIS3_2,	//id物体1
		ANM_ID_SKIL_CUTIN_AIGIS3_3,	//id物体1
		ANM_ID_SKIL_CUTIN_BOM1,	//id物体1
		ANM_ID_SKIL_CUTIN_BOM2,	//id物体1
		ANM_ID_SKIL_CUTIN_BOM3,	//id物体1
		ANM_ID_SKIL_CUTIN_SKILNAMEEF1,	//id物体1
		/// <summary>
		/// Takes the value 10, equal to the number of paths in AnmList; a new path needs its member
		/// added above this one to keep both in step.
		/// </summary>
		ANM_ID_TERMINAL,
	};
	};
};
