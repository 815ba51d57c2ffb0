/*
 * Holds one banner's parameters, filled by SetParam, and loads its image when polled.
 * ContLoadTexture is called repeatedly until it returns true. An image id of 0 means there is no
 * image. Ids of 90000 or more are read through AssetBundleData. Any other id is downloaded through
 * ComImageLoad from a URL built on the asset bundle base address. m_ImageStep moves from 0 to 1 on
 * the first poll and is never reset, so each instance starts its load once. GetTexture then
 * returns the image from whichever path was taken.
 */
using System;

//==========================================
// バナー情報クラス
//==========================================
public class VillageHomeBannerData
{
    /// <summary>
    /// A value of -1 means SetParam has not run; while it stays -1, ContLoadTexture keeps returning
    /// false.
    /// </summary>
    private int m_Id = -1;                          // ID
    /// <summary>
    /// 0 means no image; 90000 and above selects the asset bundle path.
    /// </summary>
    private int m_ImageId = -1;                     // 画像ID
    private string m_Link = string.Empty;           // リンクパス
    private string m_Outline = string.Empty;        // 概要
    private string m_Content = string.Empty;        // 本文
    private long m_StartDate = 0;                   // 開始日時
    private long m_EndDate = 0;                     // 終了日時
    /// <summary>
    /// Defaults to NONE (0) until SetParam assigns it.
    /// </summary>
    private eAction m_Action;                       // 押下時の挙動
    private string m_ImageUrl = string.Empty;       // 画像のURL
    private string m_AssetName = string.Empty;      // アセットバンドルでの読み込み時の画像名
    private ComImageLoad m_ImageLoad;               // 画像読み込みクラス
    /// <summary>
    /// 0 means the load has not started and 1 means it is waiting for a result; nothing resets it.
    /// </summary>
    private int m_ImageStep;                        // 画像読み込み用のステップ
    /// <summary>
    /// Set only on the asset bundle path; GetTexture uses it to choose where to read the image
    /// from.
    /// </summary>
    private bool m_AssetFlag;                       // アセットバンドルで取得した画像用フラグ

    //==========================================
    // 押下時の動きの列挙型
    //==========================================
    public enum eAction : int
    {
        NONE = 0,        // 押してもなにも起きない
        WEB_SITE,        // Web サイト
        GACHA,           // ガチャ
        QUEST,           // 闇雲クエスト
        SHOP,            // ショップ
        CORPS,           // 部隊編成
        QUEST_EV,        // イベントクエスト
        QUEST_CH,        // チャレンジクエスト
        DAILY,           // 戦闘ダウンロード
        EXPEDITION,      // 遠征
        ARENA,           // 闘技場
        ACHIEVE,         // 冒険の書
        TRADE,            // 船荷

        NUM,
    }

    //==========================================
    // コンストラクタ
    //==========================================
    public VillageHomeBannerData()
    {
        // The loader is created up front so that IsSuccess, IsFailed and GetTexture can query it
        // on the download path.
        m_ImageLoad = ComImageLoad.MakeInstance();
    }

    //==============================
    // IDを返す
    //==============================
    public int ID
    {
        get { return m_Id; }
    }

    //==============================
    // 画像IDを返す
    //==============================
    public int ImageId
    {
        get { return m_ImageId; }
    }

    //==============================
    // 概要を返す
    //==============================
    public string Outline
    {
        get { return m_Outline; }
    }

    //==============================
    // 本文を返す
    //==============================
    public string Content
    {
        get { return m_Content; }
    }

    //==============================
    // リンクパスを返す
    //==============================
    public string Link
    {
        get { return m_Link; }
    }

    //==============================
    // 開始日時を返す
    //==============================
    public long StartDate
    {
        get { return m_StartDate; }
    }

    //==============================
    // 終了日時を返す
    //==============================
    public long EndDate
    {
        get { return m_EndDate; }
    }

    //==============================
    // 押下時の動きを返す
    //==============================
    public eAction Action
    {
        get { return m_Action; }
    }

    //==============================
    // 画像ダウンロード完了状態を返す
    //==============================
    public bool IsSuccess
    {
        // Reflects only the HTTP download path; images read from an asset bundle never update this
        // loader.
        get { return m_ImageLoad.ChkAccessResult() == eLoadStat.SUCCESS; }
    }

    //==============================
    // 画像ダウンロード失敗状態を返す
    //==============================
    public bool IsFailed
    {
        get { return m_ImageLoad.ChkAccessResult() == eLoadStat.FAILED; }
    }

    //==============================
    // 解放処理
    //==============================
    public void Release()
    {
        // After this the loader is gone, so members that use it must not be called on this
        // instance again.
        m_ImageLoad = null;
    }

    //========================================
    // バナーパラメータ設定
    //========================================
    public void SetParam(
        int id,
        int img_id,
        string link,
        string outline,
        string content,
        long srt,
        long end,
        int act)
    {
        m_Id = id;
        m_ImageId = img_id;
        m_Link = link;
        m_Outline = outline;
        m_Content = content;
        m_StartDate = srt;
        m_EndDate = end;
        // The raw int is cast without a range check; for example, 3 becomes QUEST.
        m_Action = (eAction)act;
    }

    //========================================
    // テクスチャ読み込み
    // return 読み込み終了なら true 継続なら false
    //========================================
    public bool ContLoadTexture()
    {
        // Stays false while a load is still in progress; true tells the caller this banner is
        // finished.
        bool flag = false;

        if (m_Id == -1)
        {
            return false;
        }
        
        // A banner with no image counts as finished at once, and no load is started.
        if (m_ImageId == 0)
        {
            return true;
        }

        if (m_ImageId >= 90000)
        {
            return ContLoadAssetBundleTexture();
        }

        switch (m_ImageStep)
        {
            case 0:
                // The file name pads the id to five digits, so image id 42 gives Image/a00042.png
                // under the base address.
                m_ImageUrl = HttpAdrData.GetAssetBundleUrl(-2, false);
                m_ImageUrl += "Image/a" + m_ImageId.ToString("D5") + ".png";
                m_ImageLoad.SetStart(m_ImageUrl);
                // Later calls fall into case 1 and poll for the result.
                m_ImageStep++;
                break;

            case 1:
                eLoadStat stat = m_ImageLoad.ChkAccessResult();
                if (stat == eLoadStat.SUCCESS)
                {
                    flag = true;
                    TextureChain tex = m_ImageLoad.GetTexture();
                    // Point filtering makes the banner sample its pixels without smoothing.
                    tex.filterMode = UnityEngine.FilterMode.Point;
                }
                else if (stat == eLoadStat.FAILED)
                {
                    // A failure also ends this banner's load so the manager moves on; GetTexture
                    // then returns null for it.
                    flag = true;
                }
                break;
        }
        return flag;
    }

    //========================================
    // アセットバンドルから画像を読み込む
    //========================================
    private bool ContLoadAssetBundleTexture()
    {
        bool flag = false;

        switch (m_ImageStep)
        {
            case 0:
                // Uses the same five-digit name with no folder or extension, e.g. 90001 becomes
                // a90001.
                m_AssetName = "a" + m_ImageId.ToString("D5");
                m_AssetFlag = true;
                m_ImageStep++;
                break;

            case 1:
                // Result codes 1 and 2 both end the load; any other value keeps the caller
                // polling.
                switch (AssetBundleData.ContReadResourceNameReq(m_AssetName, false))
                {
                    case 1:
                        flag = true;
                        break;

                    case 2:
                        flag = true;
                        break;

                    default:
                        break;
                }
                break;
        }
        return flag;
    }
    
    //========================================
    // 読み込んだ画像を返す
    // 外部から続けて呼ばれたときは、一回の画像読み込みで複数回呼ぶことを想定していない
    // ↑この場合は最初に読み込んだ画像は残っているが、次に読み込んだ画像で上書きされるためメモリリークとなる
    //========================================
    public TextureChain GetTexture()
    {
        if (m_ImageId == 0)
        {
            return null;
        }

        // On the download path a texture is returned only after the loader reports success;
        // otherwise the method falls through to null.
        if (m_AssetFlag == false)
        {
            if (m_ImageLoad.ChkAccessResult() == eLoadStat.SUCCESS)
            {
                return m_ImageLoad.GetTexture();
            }
        }

        else
        {
            // Each call builds a new TextureChain from the asset data and then calls
            // AssetBundleData.SetDeleteData for the same name.
            TextureChain tex = TextureChain.CreateTextureChain(AssetBundleData.InitData(m_AssetName));
            AssetBundleData.SetDeleteData(m_AssetName, false);
            return tex;
        }

        return null;
    }
}
