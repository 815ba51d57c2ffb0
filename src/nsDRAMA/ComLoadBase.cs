/*
 * Loads one text file either from an AssetBundle URL through UnityTool.WWWEx or synchronously
 * through ResLoad, as chosen by ReqLoad's flag. Callers call ReqLoad once, poll IsLoaded until it
 * is true, and then check GetLoadState for COMP before reading GetText, as the drama resource
 * tables do.
 */
namespace nsDRAMA
{
using UnityEngine;

/// <summary>
/// Comロードクラス
/// </summary>
public class ComLoadBase
{
    /// <summary>
    /// ロード状態定義
    /// </summary>
    public enum EnLOAD_STATE
    {
        NONE = 0,   // 未設定
        COMP,       // ロード終了
        WAIT,       // 読み込み中
        INIT_ERR,   // 初期化失敗
        LOAD_ERR,   // 読み込み失敗
    }

    // メンバー
    private bool                m_AssetLocalFlg;    // AssetBundle
    /// <summary>
    /// Defaults to true, so an object that never got ReqLoad takes the AssetBundle branches with no
    /// request, and reports loaded with INIT_ERR.
    /// </summary>
    private bool                m_AssetBundleFg = true;

    private UnityTool.WWWEx     m_WWW               = null; // AssetBundle
    private bool                m_WWW_loaded        = false;// AssetBundle

    private TextAsset           m_TextAsset         = null; // Resources
    private bool                m_TextAssetErrFg    = false;// Resources

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ComLoadBase()
    {
    }
    ~ComLoadBase()
    {
    }

    /// <summary>
    /// 読みフラグの立て
    /// </summary>
    public void ReqLoad( string fileName, bool assetBundleFg=true )
    {
        m_AssetBundleFg = assetBundleFg;

        if( m_AssetBundleFg )
        {
            // AssetBundle

            m_WWW_loaded = false;
            string url = string.Empty;
            // The URL is the bundle base address with the requested file name appended.
            url += HttpAdrData.GetAssetBundleUrl( -1, m_AssetLocalFlg );
            url += fileName;
            m_WWW = new UnityTool.WWWEx( url );
        }
        else
        {
            // Resources

            string filename = fileName.Replace( ".bytes", string.Empty );
            // The Resources branch loads synchronously, so IsLoaded is already true when ReqLoad
            // returns; the ".bytes" extension is stripped before the name is passed to ResLoad.
            m_TextAsset = ResLoad.ContBinaryLoad( filename );

            m_TextAssetErrFg = false;
            if( m_TextAsset == null )
            {
                m_TextAssetErrFg = true;
            }
        }
    }

    /// <summary>
    /// ロード完了しているか
    /// </summary>
    public virtual bool IsLoaded()
    {
        if( !m_AssetBundleFg )
        {
            // Resources
            if( (m_TextAsset != null)||m_TextAssetErrFg )
            {
                return true;
            }
            return false;
        }

        // AssetBundle

        if(  m_WWW == null )
        {
            return true; // 読み込んでいなければ終了しているとみなす
        }

        // WWW読み込み
        if( m_WWW_loaded == false )
        {
            if( m_WWW.IsDone() == false )
            {
                return false;
            }

            // Latches once the request is done, so later calls skip IsDone.
            m_WWW_loaded = true;
        }

        return true;
    }

    /// <summary>
    /// ロード状態取得
    /// </summary>
    public virtual EnLOAD_STATE GetLoadState()
    {
        if( !m_AssetBundleFg )
        {
            // Resources
            if( m_TextAsset == null ) { return EnLOAD_STATE.INIT_ERR; }
            if( m_TextAssetErrFg )    { return EnLOAD_STATE.LOAD_ERR; }
            return EnLOAD_STATE.COMP;
        }

        // AssetBundle

        if( m_WWW == null )
        {
            return EnLOAD_STATE.INIT_ERR;
        }

        // Completion is checked before Error, so an error is reported only after the request has
        // finished.
        if( !IsLoaded() )
        {
            return EnLOAD_STATE.WAIT;
        }

        if( m_WWW.Error() != null)
        {
            return EnLOAD_STATE.LOAD_ERR;
        }

        return EnLOAD_STATE.COMP;
    }

    /// <summary>
    /// TEXTデータの取得
    /// </summary>
    public string GetText()
    {
        if( !m_AssetBundleFg )
        {
            // Resources
            if( GetLoadState() == EnLOAD_STATE.COMP )
            {
                return m_TextAsset.ToString();
            }
            return null;
        }

        // AssetBundle

        if( IsLoaded() )
        {
            // Unlike the Resources branch this does not consult GetLoadState, so callers check for
            // COMP first, as the resource tables do.
            return m_WWW.Text();
        }

        return null;
    }
}
}
