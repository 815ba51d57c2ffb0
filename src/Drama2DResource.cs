/*
 * Builds hidden drawing objects for drama scenes from labels. CreateLayout turns a label into a
 * Layout through the path table in DramaResourceLayout. CrateSpriteAnime turns a label into a
 * SpriteAnime through DramaResourceSprite names and pack textures from FlashResourceManager. Both
 * depend on those tables having finished loading; until then CreateLayout returns null for every
 * label, because GetPathData does. Objects come back hidden, and sprites also stopped, so callers
 * must show them themselves.
 */
using UnityEngine;


/// <summary>
/// Drama2DResource
/// </summary>
public static class Drama2DResource
{
    /** Layoutの生成 */
    public enum EnINIT_LAYOUT
    {
        TYPE_NORMAL = 0,    // Normal
        TYPE_TEXT = 1,      // Font
        TYPE_NUMBER = 2,    // Number
        TYPE_TEXT_NUMBER,   // Font + Number
    }
    public static Layout CreateLayout( string label, Render2DManager.eLayer layer = Render2DManager.eLayer.CENTER, EnINIT_LAYOUT type = EnINIT_LAYOUT.TYPE_NORMAL )
    {
        // TYPE_TEXT_NUMBER sets both flags, so it gets the font and the number texture;
        // TYPE_NORMAL sets neither.
        bool isFont = (type == EnINIT_LAYOUT.TYPE_TEXT)||(type == EnINIT_LAYOUT.TYPE_TEXT_NUMBER);
        bool isNumber = (type == EnINIT_LAYOUT.TYPE_NUMBER)||(type == EnINIT_LAYOUT.TYPE_TEXT_NUMBER);

        //-----------------------------------------
        // 生成
        //-----------------------------------------
        nsComDisp2DScreen.UnitLayoutPath path = DramaResourceLayout.GetPathData( label );
        Layout tmp = null;
        if( path != null )
        {
            tmp = new Layout();

            // フォント表示が必要?
            if( isFont && (!path.anim_enable) )
            {
                // Font setup sits inside the non-animated branch, so a TYPE_TEXT request on a path
                // with anim_enable gets no font.
                FontObject.PrefabObject flashFont = SystemManager.Instance.FontPrefab;
                Render2DManager render2DMgr = Render2DManager.Instance;

                tmp.FontPrefab = flashFont;
                tmp.FontPrefab.SetInitLayer( render2DMgr.Get2DLayerDepth( layer ) );
            }

            // Layout生成
            tmp.ReadXmlWithCache( path.layout_path );

            // テクスチャUV設定
            if( !path.anim_enable )
            {
                // Only the first UV/texture pair of the path is registered, so a non-animated path
                // must carry at least one pair; the number pack is added as a second texture when
                // requested.
                TexUVList tex = new TexUVList();

                tex.InitTex( path.texuv_path[0].m_uv_path, path.texuv_path[0].m_tex_path );

                // 数字表示が必要?
                if( isNumber )
                {
                    tex.InitTex( "Layout/tex/common_num_pack_uvlist", ComDisp2DMain.Instance.TexNumber );
                }

                tmp.SettingTexture( tex );
            }

            // 表示関連初期化
            tmp.SetDrawLayer( layer );
            // The draw layer is set even for animated paths, and every layout starts hidden.
            tmp.SetDisp( false );
        }
        return tmp;
    }
    /** SpriteAnimeの生成 */
    public static SpriteAnime CrateSpriteAnime( string label, SpriteAnime sprite=null )
    {
        string[] FileList = Utility.GetStringList( DramaResourceSprite.GetAnimeFileName( label ) );
        string tex_file0 = DramaResourceSprite.GetImageFileName( label, 0 );
        string tex_file1 = DramaResourceSprite.GetImageFileName( label, 1 );
        SpriteAnime ret = null;
        TextureChain tex = null;

        // A null first entry in the anime file list means the label is unknown; null is returned
        // before any texture lookup, and a passed-in sprite is left untouched.
        if( FileList[0] == null )
        {
            return null;
        }

        // テクスチャデータの取得
        if( tex_file0 != null )
        {
            // tex stays null when the label has no image 0, and SetAnime still runs with that null
            // texture.
            tex = FlashResourceManager.Instance.GetPackTexture( tex_file0 );
        }

        //-----------------------------------------
        // 生成
        //-----------------------------------------
        if( sprite == null )
        {
            ret = new SpriteAnime();
        }
        else
        {
            // A passed-in sprite is reinitialised in place and the same instance is returned.
            ret = sprite;
        }

        ret.SetAnime( 0, FileList, tex );

        // テクスチャ置き換え
        if( tex_file1 != null )
        {
            // When a second image exists, replacement slots 1 through 4 all get it, while slot 0
            // keeps the pack texture from image 0.
            for( int i=0 ; i<4 ; i++ )
            {
                ret.SetSpriteReplaceTexture( 1 + i, tex_file1 );
            }
        }

        ret.UseAnimeMatrix	= true;
        ret.Stop();
        ret.IsDisp			= false;

        return ret;
    }
}
