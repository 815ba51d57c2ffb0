/*
 * Holds two model indexes for a draw request, one for the loaded model and one for the requested
 * model, both -1 until assigned.
 */
using UnityEngine;


//==========================================================================
// 描画申請情報
public class ComResModelData
{
    // インデックス管理
    private int m_ModelNo = -1;             // 読み込み完了
    private int m_ModelNoReq = -1;          // 読込リクエスト

    public int ModelNo
    {
        get { return m_ModelNo; }
        set { m_ModelNo = value; }
    }

    public int ModelNoReq
    {
        get { return m_ModelNoReq; }
        set { m_ModelNoReq = value; }
    }
}
