/*
 * Static IMGUI helpers that turn vectors into Rects, draw a chosen UV region of a TextureChain
 * stretched into a screen rectangle, and draw a texture as a nine-slice panel. The UV draw clips
 * with GUI.BeginGroup and draws the whole texture as a GUIStyle background, scaled and shifted so
 * that only the chosen region lands inside the group. The public DrawTexture overloads all funnel
 * into the private four-argument version, and the nine-slice draw calls the Rect-based overload
 * once per cell inside its own group, so its cell positions are relative to the panel.
 */
using UnityEngine;

public class GUIx
{
    /// <summary>
    /// VectorからRectに変換する
    /// </summary>
    /// <param name='min'>
    /// 左上のVector(座標で指定する必要あり)
    /// </param>
    /// <param name='max'>
    /// 右下のVector(座標で指定する必要あり
    /// </param>
    public static Rect MinMaxRect(Vector2 min, Vector2 max)
    {
        // Builds the Rect from two corners, not from a position and a size.
        return Rect.MinMaxRect(min.x , min.y, max.x, max.y);
    }

    /// <summary>
    /// VectorからRectに変換する
    /// </summary>
    /// <param name='topLeft'>
    /// 左上のVector(座標で指定する必要あり)
    ///</param>
    ///<param name='size'>
    ///サイズ
    ///</param>
    public static Rect Vector2Rect(Vector2 topLeft, Vector2 size)
    {
        // Builds the Rect from a position and a size.
        return new Rect(topLeft.x, topLeft.y, size.x, size.y);
    }

    /// <summary>
    /// 画像表示(uv座標指定用)
    /// </summary>
    /// <param name="screenRect">スクリーン座標</param>
    /// <param name="uvMin">uv座標</param>
    /// <param name="uvMax">uv座標</param>
    /// <param name="texture">表示するテクスチャ</param>
    public static void DrawTexture(Rect screenRect, Vector2 uvMin, Vector2 uvMax, TextureChain texture)
    {
        // Half-texel adjustment is not applied on this path.
        DrawTexture(screenRect, MinMaxRect(uvMin, uvMax), texture);
    }

    /// <summary>
    /// 画像表示(uv座標指定用)
    /// </summary>
    /// <param name="screenRect">スクリーン座標</param>
    /// <param name="uvMin">uv座標</param>
    /// <param name="uvMax">uv座標</param>
    /// <param name="texture">表示するテクスチャ</param>
    public static void DrawTexture(Rect screenRect, Vector2 uvMin, Vector2 uvMax, TextureChain texture, bool texelAdjust)
    {
        DrawTexture(screenRect, MinMaxRect(uvMin, uvMax), texture, texelAdjust);
    }

    /// <summary>
    /// 画像表示(uv座標指定用)
    /// </summary>
    /// <param name="screenRect">スクリーン座標</param>
    /// <param name="uvs">uv座標</param>
    /// <param name="texture">表示するテクスチャ</param>
    public static void DrawTexture(Rect screenRect, Rect uvs, TextureChain texture )
    {
        // Draws without the half-texel inset.
        DrawTexture(screenRect, uvs, texture, false);
    }

    /// <summary>
    /// 画像表示(uv座標指定用)
    /// </summary>
    /// <param name="screenRect">スクリーン座標</param>
    /// <param name="uvs">uv座標</param>
    /// <param name="texture">表示するテクスチャ</param>
    private static void DrawTexture(Rect screenRect, Rect uvs, TextureChain texture, bool texelAdjust)
    {
        // Zero-sized UV or screen rects would make the scale computation below divide by zero, so
        // they draw nothing.
        if (uvs.width == 0 || uvs.height == 0 || screenRect.width == 0 || screenRect.height == 0 || texture == null)
        {
            return;
        }

        Rect uvsTexelAdjust;
        if (texelAdjust)
        {
            // Moves every UV edge inward by half a texel, e.g. 0.5/256 ≈ 0.00195 on a
            // 256-pixel-wide texture, so the region starts and ends on texel centres.
            Vector2 textureCenter = new Vector2(0.5f/texture.width, 0.5f/texture.height);
            uvsTexelAdjust = Rect.MinMaxRect(uvs.xMin + textureCenter.x, uvs.yMin + textureCenter.y, uvs.xMax - textureCenter.x, uvs.yMax - textureCenter.y);
        }
        else
        {
            uvsTexelAdjust = uvs;
        }

        Vector2 screen = new Vector2(screenRect.width, screenRect.height);
        Vector2 screenScale = new Vector2(uvsTexelAdjust.width, uvsTexelAdjust.height);
        
        Vector2 pixelSize = new Vector2(texture.width, texture.height);
        
        // Number of texture pixels covered by the UV region, e.g. a 256x128 texture with a 0.5x0.5
        // region gives (128, 64).
        Vector2 texelScreenSize = Vector2.Scale(pixelSize, screenScale);
        // Screen pixels per texture pixel; with a 100x50 target and (128, 64) texels the scale is
        // (0.78125, 0.78125).
        Vector2 uvScale         = new Vector2(screen.x / texelScreenSize.x, screen.y / texelScreenSize.y);
        
        Vector2 texelUvPos = new Vector2(uvsTexelAdjust.xMin * pixelSize.x, uvsTexelAdjust.yMin* pixelSize.y);
        // Negative offset that moves the region's top-left corner to the group origin; UV (0.25,
        // 0.5) on 256x128 gives texel (64, 64) and an offset of (-50, -50).
        Vector2 pos = new Vector2(texelUvPos.x * uvScale.x, texelUvPos.y * uvScale.y) * (-1);

        // Size of the whole texture at that scale, (200, 100) in the example, so the group shows
        // only the 100x50 window of the chosen region; v is measured downward from the top of the
        // drawn box.
        Vector2 uvDrawSize = Vector2.Scale(uvScale, pixelSize);


        Rect textureScreenRect = Vector2Rect(pos, uvDrawSize);
        
        // The group clips the oversized box to screenRect, and positions inside it are relative to
        // screenRect.
        GUI.BeginGroup(screenRect);
            GUIStyle style = new GUIStyle();
            // A new style with the texture as its normal background makes GUI.Box stretch the
            // texture over textureScreenRect with no text or border.
            style.normal.background = texture.GetTexture_2D();
            
            GUI.Box(textureScreenRect, (string)null, style);
        GUI.EndGroup();
    }

    ///-----------------------------------------------
    /// <summary>
    /// 9分割拡大縮小表示(コーナー以外は伸ばさない)
    /// </summary>
    /// <param name='screenRect'>
    /// スクリーン座標(最大サイズテクスチャの1/3以下にすること)
    /// </param>
    /// <param name='texture'>
    /// 描画するテクスチャ
    /// </param>
    private static void DrawScaleTexture(Rect screenRect, TextureChain texture)
    {
        //テクスチャが取得できていなかったら、処理を抜ける
        if (screenRect.width == 0 || screenRect.height == 0 || texture.GetTexture_2D() == null || texture.width == 0 || texture.height == 0)
        {
            return;
        }
        
        //描画矩形サイズ
        Vector2 rectSize = new Vector2(screenRect.width, screenRect.height);
        
        //描画矩形サイズの半分
        Vector2 rectHalfSize = rectSize / 2f;
        
        //draw_uv_size
        Vector2 dUvSize = new Vector2(1.0f, 1.0f);
        
        //draw_uv_block
        Vector2 dUvBlock = dUvSize / 3f;
        
        //矩形サイズ欠ける時
        Vector2 cornerSize = new Vector2(texture.width / 3f, texture.height / 3f);
        
        //矩形取れた時のサイズ
        Vector2 cutSize = new Vector2(Mathf.Min(rectHalfSize.x, cornerSize.x), Mathf.Min(rectHalfSize.y, cornerSize.y));
        
        //中央のサイズ
        Vector2 drawScale = new Vector2(rectSize.x - cornerSize.x * 2, rectSize.y - cornerSize.y * 2);
        
        // Corners are drawn at one third of the texture's pixel size, capped at half the
        // rectangle, and edges fill what lies between; e.g. a 90x90 texture in a 200x40 rect gives
        // corners of 30x20 and a middle size of (140, -20), so the top and bottom edges are drawn
        // while the side edges and the center are skipped.
        bool isSkip = true;
        
        // The cell draws below open their own groups inside this one, so their rectangles are
        // measured from the panel's top-left.
        GUI.BeginGroup(screenRect);
        
        //左上
        DrawTexture( Vector2Rect(Vector2.zero, cutSize) , Vector2Rect(Vector2.zero, dUvBlock), texture);
        
        //右上
        DrawTexture( 
                    Vector2Rect(new Vector2(rectSize.x - cutSize.x, 0)
                             ,cutSize
                            )
                    , Vector2Rect( new Vector2(dUvSize.x - dUvBlock.x, 0f), dUvBlock), texture);
        
        //左下
        DrawTexture(
                    Vector2Rect( new Vector2(0, rectSize.y - cutSize.y)
                               ,cutSize
                               )
                    ,Vector2Rect(new Vector2(0, dUvSize.y - dUvBlock.y), dUvBlock), texture
                    );
        
        //右下
        DrawTexture(
                    Vector2Rect( rectSize - cutSize
                                ,cutSize
                                )
                    ,Vector2Rect(dUvSize - dUvBlock, dUvBlock)
                    ,texture);
        
        
        //上
        if(drawScale.x > 0)
        {
            // Stretches the middle third of the top row horizontally only; the row keeps the
            // corner height.
            DrawTexture(Vector2Rect(new Vector2( cutSize.x, 0f )
                                    ,new Vector2(drawScale.x, cutSize.y)
                                   )
            , Vector2Rect(new Vector2(dUvBlock.x, 0), dUvBlock)
            , texture);
            
            
            // Same stretch for the middle third of the bottom row.
            DrawTexture( Vector2Rect(new Vector2( cutSize.x, rectSize.y - cutSize.y )
                                    ,new Vector2(drawScale.x, cutSize.y)
                                   )
            , Vector2Rect(new Vector2(dUvBlock.x, dUvSize.y - dUvBlock.y), dUvBlock)
            , texture);
        }
        else
        {
            isSkip = false;
        }
            
        // Side edges stretch the middle third of the left and right columns vertically only.
        if(drawScale.y > 0)
        {
            //左横
            DrawTexture( Vector2Rect(new Vector2( 0, cutSize.y )
                                    ,new Vector2(cutSize.x, drawScale.y)
                                   )
            , Vector2Rect(new Vector2(0, dUvBlock.y), dUvBlock)
            , texture);
            
            
            //右横
            DrawTexture( Vector2Rect(new Vector2(rectSize.x - cutSize.x,cutSize.y)
                                    ,new Vector2(cutSize.x, drawScale.y)
                                   )
            , Vector2Rect(new Vector2(dUvSize.x - dUvBlock.x, dUvBlock.y), dUvBlock)
            , texture);
        }
        else
        {
            isSkip = false;
        }
        
        // The center cell is drawn only when both middle sizes are positive.
        if(isSkip)
        {
            //中央らへん
            DrawTexture(Vector2Rect(cutSize, drawScale)
                        , Vector2Rect(dUvBlock, dUvBlock)
                        , texture);
        }
        
        GUI.EndGroup();
    }

}
