using UnityEngine;
using System.Runtime;

namespace nsKAIWA_STORY
{
	/// <summary>
	/// アニメーションデータ
	/// </summary>
	public static class kaiwa_story_anm_data
	{
		/// <summary>
		/// アニメーションリスト
		/// </summary>
		public static string[] AnmList = new string[]
		{
			"2D/Animation/kaiwa_story_anm",//ANM_ID_KAIWA_STORY_ANM
		};

		/// <summary>
		/// アニメーションID
		/// </summary>
		public enum eKAIWA_STORY_ANM_DATA : short
		{
			/// <summary>
			/// This is the only entry, so it sits at index 0 of AnmList.
			/// </summary>
			ANM_ID_KAIWA_STORY_ANM = 0,
			/// <summary>
			/// The terminal value is 1, the size of AnmList.
			/// </summary>
			ANM_ID_TERMINAL,
		}
	}
}
