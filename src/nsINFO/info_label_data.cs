/*
 * Declares short-typed labels for effect, logo and particle groups, each counting from 0 by itself
 * so values repeat across groups.
 */
using UnityEngine;

namespace nsINFO {
	public static class info_label_data
	{
		/// <summary>
		/// The underlying type is short, so values must fit in -32768 to 32767; the current ones
		/// stay within 0 to 3.
		/// </summary>
		public enum eINFO_LABEL_DATA : short
		{
			//  アニメーション再生.
			LABEL_INFO_GOUSEI_EFF01_S00 = 0,
			//  アニメーション再生終了.
			LABEL_INFO_GOUSEI_EFF01_E00 = 1,
			/// <summary>
			/// A second start/end pair continues at 2 and 3 within the same group.
			/// </summary>
			LABEL_INFO_GOUSEI_EFF01_S01 = 2,
			LABEL_INFO_GOUSEI_EFF01_E01 = 3,

			// 合成演出ロゴ.
			//   アニメーション再生.
			LABEL_INFO_GOUSEI_LOGO01_S00 = 0,
			//   アニメーション再生終了.
			LABEL_INFO_GOUSEI_LOGO01_E00 = 1,
			/// <summary>
			/// LOGO01, LOGO02 and LOGO03 carry two pairs, while LOGO04 stops after its first pair
			/// at 1.
			/// </summary>
			LABEL_INFO_GOUSEI_LOGO01_S01 = 2,
			LABEL_INFO_GOUSEI_LOGO01_E01 = 3,

			// 合成演出ロゴ２.
			//   アニメーション再生.
			LABEL_INFO_GOUSEI_LOGO02_S00 = 0,
			//   アニメーション再生終了.
			LABEL_INFO_GOUSEI_LOGO02_E00 = 1,
			//   アニメーション再生.
			LABEL_INFO_GOUSEI_LOGO02_S01 = 2,
			//   アニメーション再生終了.
			LABEL_INFO_GOUSEI_LOGO02_E01 = 3,

			// 合成演出ロゴ３.
			//   アニメーション再生.
			LABEL_INFO_GOUSEI_LOGO03_S00 = 0,
			//   アニメーション再生終了.
			LABEL_INFO_GOUSEI_LOGO03_E00 = 1,
			//   アニメーション再生.
			LABEL_INFO_GOUSEI_LOGO03_S01 = 2,
			//   アニメーション再生終了.
			LABEL_INFO_GOUSEI_LOGO03_E01 = 3,

			// 合成演出ロゴ４.
			//   アニメーション再生.
			LABEL_INFO_GOUSEI_LOGO04_S00 = 0,
			//   アニメーション再生終了.
			LABEL_INFO_GOUSEI_LOGO04_E00 = 1,

			//  アニメーション再生.
			LABEL_INFO_PARTICLE_S00 = 0,
			//  演出再生終了.
			LABEL_INFO_PARTICLE_E00 = 1,

			// ランクアップ演出ロゴ.
			//   アニメーション再生.
			LABEL_INFO_RANKUP_LOGO_00S = 0,
			//   アニメーション再生終了.
			LABEL_INFO_RANKUP_LOGO_00E = 1,

			//   アニメーション再生.
			LABEL_INFO_RANKUP_LOGO_01S = 2,
			//   アニメーション再生終了.
			LABEL_INFO_RANKUP_LOGO_01E = 3,
		};
	};
};
