/*
 * Keeps two lists of banners: m_Data, which callers read by index, and m_Req, which gathers
 * incoming banners until Merge reconciles them. The expected order is AddRequest for each new
 * banner, then Merge, then InitLoadTexture, then ContLoadTexture repeatedly until it returns true,
 * and then Get or GetTexture. Merge keeps existing instances whose ID still appears, so their load
 * progress survives. It drops the rest and appends only the genuinely new IDs.
 */
using System.Collections.Generic;

//==========================================
// バナー情報を保持するクラス
//==========================================
public class VillageHomeBannerDataManager
{
    private List<VillageHomeBannerData> m_Data;     // 現状画面上に表示されているバナー情報
    private List<VillageHomeBannerData> m_Req;      // 次回表示させたいバナー情報(通信が終了してから入れ替える)
    /// <summary>
    /// ContLoadTexture works through the banners one at a time in list order, and this field holds
    /// the position of the current one.
    /// </summary>
    private int m_LoadIndex;                        // テクスチャの読み込み用列挙

    // コンストラクタ
    public VillageHomeBannerDataManager()
    {
        m_Data = new List<VillageHomeBannerData>();
        m_Req = new List<VillageHomeBannerData>();
    }

    //===================================
    // 情報数を返す
    //===================================
    public int Count
    {
        // Counts only the displayed banners, not the pending requests.
        get { return m_Data.Count; }
    }

    //===================================
    // 解放処理
    //===================================
    public void Release()
    {
        // Only displayed banners are released; pending requests in m_Req are left as they are.
        for (int i = 0; i < m_Data.Count; i++)
        {
            m_Data[i].Release();
        }
        m_Data.Clear();
    }

    //===================================
    // 現状残してあるバナー情報をリクエストに追加する
    //===================================
    public void AddRequest(VillageHomeBannerData data)
    {
        // If a banner with the same ID is already queued, the new one is dropped, so the first one
        // queued wins.
        bool del_stat = false;
        for (int i = 0; i < m_Req.Count; i++)
        {
            if (m_Req[i].ID == data.ID)
            {
                del_stat = true;
                break;
            }
        }
        if (!del_stat)
        {
            m_Req.Add(data);
        }
    }

    //===================================
    // リクエストをクリアする
    //===================================
    public void ClearRequest()
    {
        m_Req.Clear();
    }

    //===================================
    // 旧情報と新情報を比較して追加・削除を行う
    //===================================
    public void Merge(bool del_no_match = true)
    {
        // 新リクエスト側に存在しない(非表示になった)項目を削除する
        if (del_no_match)
        {
            // num is fixed before the loop, and ctr points at the current element because Remove
            // shifts later items down. With IDs [1,2,3] and request [2]: ID 1 is removed at ctr 0;
            // ID 2, now at 0, is kept and ctr becomes 1; ID 3 at 1 is removed, leaving [2].
            int num = m_Data.Count;
            int ctr = 0;
            for (int i = 0; i < num; i++)
            {
                VillageHomeBannerData data = m_Data[ctr];
                bool del_stat = false;

                // リクエスト中のものをすべて検索し照合する
                for (int j = 0; j < m_Req.Count; j++)
                {
                    if (data.ID == m_Req[j].ID)
                    {
                        del_stat = true;
                        break;
                    }
                }
                if (!del_stat)
                {
                    m_Data.Remove(data);
                }
                else
                {
                    ctr++;
                }
            }
        }

        // 新リクエスト側新たに追加された項目をいれる
        for (int i = 0; i < m_Req.Count; i++)
        {
            // Matching is by ID only, so an existing banner is kept even if the new one with that
            // ID has different text or dates, and the new instance is discarded.
            bool disp = false;
            for (int j = 0; j < m_Data.Count; j++)
            {
                if (m_Data[j].ID == m_Req[i].ID)
                {
                    disp = true;
                    break;
                }
            }
            if (!disp)
            {
                m_Data.Add(m_Req[i]);
            }
        }
        // The request list is cleared so the next round of AddRequest starts empty.
        m_Req.Clear();
    }

    //===================================
    // テクスチャダウンロード初期化
    //===================================
    public void InitLoadTexture()
    {
        // Call this after Merge so loading restarts from the first banner.
        m_LoadIndex = 0;
    }

    //===================================
    // テクスチャのダウンロード処理
    // return 値は終了なら true 継続なら false
    //===================================
    public bool ContLoadTexture()
    {
        // An empty list reports completion straight away.
        if (m_LoadIndex >= m_Data.Count)
        {
            return true;
        }

        // The index advances only when the banner reports it is finished, so a banner that is
        // still loading keeps the manager on the same index.
        if (m_Data[m_LoadIndex].ContLoadTexture())
        {
            m_LoadIndex++;
        }
        return false;
    }

    //===================================
    // バナー情報を返す
    //===================================
    public VillageHomeBannerData Get(int index)
    {
        // An index out of range returns null instead of throwing.
        if (index >= 0 && index < m_Data.Count)
        {
            return m_Data[index];
        }
        return null;
    }

    //===================================
    // ダウンロードしたテクスチャを返す
    //===================================
    public TextureChain GetTexture(int index)
    {
        if (index >= 0 && index < m_Data.Count)
        {
            // For asset bundle banners, each call creates a new texture.
            return m_Data[index].GetTexture();
        }
        return null;
    }
}
