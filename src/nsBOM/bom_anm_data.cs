/*
 * Maps each bom animation ID to its resource path. The enum values index AnmList, and TERMINAL
 * marks its length.
 */
using UnityEngine;

namespace nsBOM {
	public static class bom_anm_data {

	/* アニメーションリスト */
	public static string[] AnmList = 
	{
		"2D/Animation/bom_dra",	//!< CBomDraListの描画アニメ
		"2D/Animation/bom_finish",	//!< 餌が中央に来たときのアニメ
	};


	/* アニメーションID */
	public enum eBOM_ANM_DATA : short
	{
		ANM_ID_BOM_DRA								=	0, //!< CBomDraListの描画アニメ
		ANM_ID_BOM_FINISH							=	1, //!< 餌が中央に来たときのアニメ
		/// <summary>
		/// Count of valid IDs, one past the last AnmList index.
		/// </summary>
		ANM_ID_TERMINAL								=	2
	};


		} // bom_anm_data
} // nsBOM
