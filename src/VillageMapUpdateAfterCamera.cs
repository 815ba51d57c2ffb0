using System;
using System.Collections.Generic;

/// <summary>
/// カメラ移動処理後に実行されるアップデータクラス.
/// </summary>
public class VillageMapUpdateAfterCamera
{
    List<UpdateFunc> m_UpdateFunc;

    /// <summary>
    /// インスタンスの生成.
    /// </summary>
    public VillageMapUpdateAfterCamera()
    {
        m_UpdateFunc = new List<UpdateFunc>();
    }

    /// <summary>
    ///	クリア.
    /// </summary>
    public void Clear()
    {
        m_UpdateFunc.Clear();
    }

    /// <summary>
    /// Adds the function.
    /// </summary>
    /// <param name="func">Func.</param>
    public void Add( UpdateFunc func )
    {
        m_UpdateFunc.Add( func );
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public void Update()
    {
        // Functions registered while the list runs are also called in the same pass, since Count
        // is read each iteration. The list is then emptied, so each registration runs once.
        for( int i = 0; i < m_UpdateFunc.Count; ++i )
        {
            m_UpdateFunc[i]();
        }

        m_UpdateFunc.Clear();
    }

    /// <summary>
    /// アップデートしたい関数を登録するようのデリゲート.
    /// </summary>
    public delegate void UpdateFunc();
}
