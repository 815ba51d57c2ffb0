/*
 * Builds the sprite UV table once, when the static field is initialised: 1725 entries, each with
 * pack 0 and every size, position and centre at zero.
 */
namespace nsSWF_UV_ID
{
	/// <summary>
	/// SWFスプライトのUVリスト（UV ID 0～1724、SpriteAnime.SetSpriteData に渡す）
	/// 画像データが無いため、どのIDもパック0のサイズ0（何も表示しない）UV
	/// </summary>
	public static class sprite_uv_data
	{
		public static nsSWFDefine.stUVData[] SpriteUVList = CreateList( 1725 );

		private static nsSWFDefine.stUVData[] CreateList( int num )
		{
			nsSWFDefine.stUVData[] list = new nsSWFDefine.stUVData[ num ];
			for( int i = 0; i < num; i++ )
			{
				// Each entry gets its own new arrays, so changing one entry's arrays leaves the
				// others untouched.
				list[ i ] = new nsSWFDefine.stUVData( 0, new short[]{ 0, 0 }, new float[]{ 0.0f, 0.0f }, new float[]{ 0.0f, 0.0f }, new float[]{ 0.0f, 0.0f } );
			}
			return list;
		}
	}
}
