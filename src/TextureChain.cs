// ------------------------------------------------
// テクスチャーのラッパー
// ------------------------------------------------
using UnityEngine;

//===============================================================
// テクスチャーのラッパー
//===============================================================

/// <summary>
/// テクスチャーのラッパー
/// </summary>
public class TextureChain
{
    //===============================================================
    // 内部パラメータ
    //===============================================================
    /// <summary>
    /// テクスチャー
    /// </summary>
    private Texture2D	texture_2d;

    //===============================================================
    // プロパティ
    //===============================================================
    /// <summary>
    /// テクスチャ名
    /// </summary>
    public string name
    {
        get
        {
            // Dummy wrappers and wrappers emptied by DestroyTexture_2D or SetTexture(null) take
            // the fallback.
            if (texture_2d != null)
            {
                return texture_2d.name;
            }
            return string.Empty;    // nullは返さないように
        }
    }

    /// <summary>
    /// テクスチャのフィルタモード
    /// </summary>
    public FilterMode filterMode
    {
        get
        {
            if (texture_2d != null)
            {
                return texture_2d.filterMode;
            }
            return FilterMode.Bilinear; // 標準値
        }

        set
        {
            // Setters on an empty wrapper are ignored, so the getter keeps returning the fallback
            // rather than the assigned value.
            if (texture_2d != null)
            {
                texture_2d.filterMode = value;
            }
        }
    }

    /// <summary>
    /// テクスチャのラップモード
    /// </summary>
    public TextureWrapMode wrapMode
    {
        get
        {
            if (texture_2d != null)
            {
                return texture_2d.wrapMode;
            }
            return TextureWrapMode.Clamp;   // 標準値
        }

        set
        {
            if (texture_2d != null)
            {
                texture_2d.wrapMode = value;
            }
        }
    }

    /// <summary>
    /// 指定されたピクセルの色を取得する
    /// </summary>
    public Color GetPixel(int a_x, int a_y)
    {
        if (texture_2d != null)
        {
            return (texture_2d.GetPixel(a_x, a_y));
        }
        // Color.clear has all four components at zero, which is transparent black.
        return Color.clear; // エラーが出ても処理が動くような値を返す
    }

    /// <summary>
    /// テクスチャの幅
    /// </summary>
    public int width
    {
        get
        {
            if (texture_2d != null)
            {
                return texture_2d.width;
            }
            // The fallback is 1, not 0, so code that divides by width or height, such as u = x /
            // width, does not divide by zero on an empty wrapper.
            return 1; // 標準値：エラーが出ても処理が動くような値を返す
        }
    }

    /// <summary>
    /// テクスチャの高さ
    /// </summary>
    public int height
    {
        get
        {
            if (texture_2d != null)
            {
                return texture_2d.height;
            }
            return 1; // 標準値
        }
    }

    /// <summary>
    /// テクスチャの異方性レベル
    /// </summary>
    public int anisoLevel
    {
        get
        {
            if (texture_2d != null)
            {
                return texture_2d.anisoLevel;
            }
            return 0; // 標準値
        }

        set
        {
            if (texture_2d != null)
            {
                texture_2d.anisoLevel = value;
            }
        }
    }

    //===============================================================
    // 関数
    //===============================================================


    /// <summary>
    /// ピクセルセット（仮）
    /// </summary>
    public void SetPixel(int a_x, int a_y, Color a_color)
    {
        if (texture_2d != null)
        {
            // SetPixel changes only the texture's CPU-side copy. Call Apply after a batch of
            // SetPixel calls to upload the changes to the GPU.
            texture_2d.SetPixel(a_x, a_y, a_color);
        }
    }

    /// <summary>
    /// Apply（仮）
    /// </summary>
    public void Apply()
    {
        if (texture_2d != null)
        {
            texture_2d.Apply();
        }
    }

    /// <summary>
    /// テクスチャのセット
    /// </summary>
    public void SetTexture(TextureChain a_texturechain)
    {
        if (a_texturechain != null)
        {
            // This shares the other wrapper's Texture2D rather than copying it. DestroyTexture_2D
            // on one wrapper clears only that wrapper's field, and the other keeps the destroyed
            // texture.
            this.texture_2d = a_texturechain.texture_2d;
        }
        else
        {
            // A null argument empties this wrapper, so it then behaves like a dummy.
            this.texture_2d = null;
        }
    }

    //===============================================================
    // スタティック関数
    //===============================================================

    /// <summary>
    /// テクスチャーのラッパー作成
    /// </summary>
    /// <param name="a_texture_2d_object">2Dテクスチャー</param>
    /// <returns>
    /// テクスチャーのラッパーのインスタンス。
    /// 生成に失敗したらnull
    /// </returns>
    public static TextureChain CreateTextureChain(Object a_texture_2d_object)
    {
        // The as cast yields null for any object that is not a Texture2D, and the overload below
        // then returns null.
        return CreateTextureChain((a_texture_2d_object as Texture2D));
    }

    /// <summary>
    /// テクスチャーのラッパー作成
    /// </summary>
    /// <param name="a_texture_2d">2Dテクスチャー</param>
    /// <returns>
    /// テクスチャーのラッパーのインスタンス。
    /// 生成に失敗したらnull
    /// </returns>
    public static TextureChain CreateTextureChain(Texture2D a_texture_2d)
    {
        if (a_texture_2d != null)
        {
            // The given texture is wrapped as is, so the caller and the wrapper refer to the same
            // Texture2D.
            return (new TextureChain { texture_2d = a_texture_2d });
        }
        return null;
    }

    /// <summary>
    /// テクスチャーのラッパー作成
    /// </summary>
    /// <param name="a_width">幅</param>
    /// <param name="a_height">高さ</param>
    /// <returns>
    /// テクスチャーのラッパーのインスタンス。
    /// 生成に失敗したらnull
    /// </returns>
    public static TextureChain CreateTextureChain(int a_width, int a_height)
    {
        Texture2D l_texture_2d = new Texture2D(a_width, a_height);
        if (l_texture_2d != null)
        {
            return (new TextureChain { texture_2d = l_texture_2d });
        }
        return null;
    }

    /// <summary>
    /// ダミーテクスチャーのラッパー作成
    /// </summary>
    /// <returns>
    /// 内部のテクスチャが空のラッパーのインスタンス
    /// </returns>
    public static TextureChain CreateDummyTextureChain()
    {
        // Every getter on the dummy returns its fallback and every setter does nothing, so it can
        // stand in where a texture is expected.
        TextureChain l_texturechain = new TextureChain();
        l_texturechain.texture_2d = null;
        return l_texturechain;
    }

    /// <summary>
    /// テクスチャーを返す
    /// </summary>
    /// <param name="a_texturechain">対象になるテクスチャーのラッパー</param>
    /// <returns>生成したテクスチャーの内部情報</returns>
    public static Texture2D GetTexture_2D(TextureChain a_texturechain)
    {
        // The static form accepts a null wrapper, while the instance form below needs a non-null
        // one.
        if (a_texturechain != null)
        {
            return a_texturechain.texture_2d;
        }
        return null;
    }

    public Texture2D GetTexture_2D()
    {
        return texture_2d;
    }

    /// <summary>
    /// テクスチャーを破棄する
    /// </summary>
    /// <param name="a_texturechain">テクスチャーのラッパー</param>
    public static void DestroyTexture_2D(TextureChain a_texturechain)
    {
        if (a_texturechain != null)
        {
            if (a_texturechain.texture_2d != null)
            {
                // Object.Destroy takes effect at the end of the frame. Clearing the field turns
                // the wrapper into a dummy at once and makes a second call do nothing.
                Object.Destroy(a_texturechain.texture_2d);
                a_texturechain.texture_2d = null;
            }
        }
    }

}
