/*
 * Holds the textures, UV lists and sound that one VoAnime display takes as input; the scene builds
 * it or takes it from SetInitParam.
 */
using UnityEngine;




public class VoAnimeTool
{
	public class VoAnimeData
	{
		// item_uvdata には、10個まで確保されている。極端に大きな item_count が設定されないように要注意。
		public UvData_And_Texture[]			item_uvdata			= null;
		public TexUVList[]					item_uvlist			= null;
		public UvData_And_Texture			weapon_uvdata		= null;
		public TexUVList					weapon_uvlist		= null;
		public UvData_And_Texture			effect_uvdata		= null;
		public TexUVList					effect_uvlist		= null;

		public VillageSoundMain				village_sound 		= null;

		public int							item_count			= 5;

		public VoAnimeData()
		{
			Reset();
		}

		/// <summary>
		/// Leaves item_count at 0 with ten empty item slots, and clears the weapon and sound
		/// fields; the effect fields are left as they were.
		/// </summary>
		public void Reset()
		{
			item_count = 0;
			item_uvdata = new UvData_And_Texture[10];
			for ( int i = 0 ; i < item_uvdata.Length ; i++ )
			{
				item_uvdata[ i ] = null;
			}
			item_uvlist = new TexUVList[10];
			for ( int i = 0 ; i < item_uvlist.Length ; i++ )
			{
				item_uvlist[ i ] = null;
			}
			weapon_uvdata = null;
			weapon_uvlist = null;
			village_sound = null;
		}
	}
}
