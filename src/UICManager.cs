// ---------------------------------------------
// UI Consoller Managerクラス
//
// 説明：UI操作クラス
// ---------------------------------------------
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the root layouts and UI controllers for a screen. Update finds the view under the first
/// touch across the layouts, passes it to every registered controller, and then runs their
/// per-frame events and delayed callbacks.
/// </summary>
public class UICManager
{
	//-------------------------------------------------------------
	// member構造体
	class stUICLayoutInfo
	{
		public Layout layout;
		/// <summary>
		/// When several layouts report a hit, the one with the higher layer wins.
		/// </summary>
		public int layer;
		public stUICLayoutInfo()
		{
			layout = null;
			layer = 0;
		}
	}

	/// <summary>
	/// Update checks the root layouts in registration order, and AddRootLayout keeps each layout in
	/// the list at most once.
	/// </summary>
	private List<stUICLayoutInfo>	m_layout_list = new List<stUICLayoutInfo>();
    // メイン画面Ui
	private List<BaseUIC>			m_uic_list = new List<BaseUIC>();
    // コンポーネント操作可能かどうか
	private bool					m_input_enable = false;
	// エラー時のタッチ処理を使うかどうか
	private bool					m_is_error = false;

	// 現在位置チェック
	// 現在位置チェックの有効化
	private bool					m_CurCheckFg = false;
	// チェック位置Ｘ
	private float					m_CurCheckPosX = -1f;
	// チェック位置Ｙ
	private float					m_CurCheckPosY = -1f;

	// 当たり判定された時の返り値として使用
	// CallbackでこのＵＩＣを判定した時のみ有効
	private BaseUIC					m_ReferenceForCallback = null;

	//-------------------------------------------------------------
	public UICManager()
	{
		// -1,-1 with the flag off means no cursor position has been set.
		m_uic_list.Clear();
		m_CurCheckPosX = -1f;
		m_CurCheckPosY = -1f;
		m_CurCheckFg = false;
	}
	//-------------------------------------------------------------
	// 当たり判定された時の返り値として使用
	// CallbackでこのＵＩＣを判定した時のみ有効
	public BaseUIC HitBaseUIC
	{
		get { return m_ReferenceForCallback; }
	}

	// メイン画面のコンポーネント操作ONOFF
	public bool InputEnable
	{
		get { return m_input_enable; }
		// The field starts false, so no layout or controller sees touches until this is set true.
		// The per-frame events in Update's last loop run either way.
		set { m_input_enable = value;  }
	}
	// エラー時のタッチ処理を使うかどうか
	public bool IsError
	{
		get { return m_is_error; }
		set { m_is_error = value; }
	}

	// 全領域消去
	public void Clear()
	{
		// Only the controllers are removed, and the root layouts stay registered.
		m_uic_list.Clear();
	}
	#region スタティック構築
	//===============================================================
	//===============================================================
	/// <summary>
	/// ルートレイアウトを追加する
	/// </summary>
	/// <param name="layout"></param>
	public void AddRootLayout(Layout layout, int layer = 0)
	{
		//既に登録済みなら無視
		foreach (stUICLayoutInfo rinfo in m_layout_list)
		{
			// Duplicates are detected by reference. Adding the same layout again with a different
			// layer keeps its old layer.
			if (rinfo.layout == layout)
			{
				return;
			}
		}
		stUICLayoutInfo info = new stUICLayoutInfo();
		info.layout = layout;
		info.layer = layer;
		m_layout_list.Add(info);
	}
	/// <summary>
	/// ルートレイアウト消去
	/// </summary>
	/// <param name="layout"></param>
	public void DeleteRootLayout(Layout layout)
	{
		int i;
		for (i = 0; i < m_layout_list.Count; i++)
		{
			if (m_layout_list[i].layout == layout)
			{
				// Only the first match is removed, which is enough because AddRootLayout never
				// stores a layout twice.
				m_layout_list.RemoveAt(i);
				break;
			}
		}
	}
	/// <summary>
	/// ＵＩＣの追加
	/// </summary>
	/// <param name="obj"></param>
	public void AddUIC(BaseUIC obj)
	{
		// Unlike AddRootLayout, there is no duplicate check here. A controller added twice is
		// updated twice per call, and DeleteUIC removes one entry at a time.
		m_uic_list.Add(obj);
	}
	/// <summary>
	/// ＵＩＣの削除
	/// </summary>
	/// <param name="obj"></param>
	public void DeleteUIC(BaseUIC obj)
	{
		if (obj == null)
		{
			return;
		}
		int index = m_uic_list.IndexOf(obj);
		if (index != -1)
		{
			m_uic_list.RemoveAt(index);
		}
	}
	//===============================================================
    //===============================================================
    /// <summary>
    /// 更新。
	/// uic_updateで画面が変更された時のソフトウェアキーボード対応。
	/// cur_checkで隠れてしまっている領域のコンポーネントに対するマウスオーバーの誤検出対応。
	/// </summary>
    public void Update(bool uic_update = true, bool cur_check = true)
	{
		bool touch = false;
        MyTouchInfo info = null;
        int touch_count = 0;
		ViewBase base_view = null;
        stUICLayoutInfo base_layout_info = null;

        // With input disabled or uic_update false, the whole touch pass is skipped and no
        // controller receives touch info on this call.
        if (m_input_enable && uic_update == true)
        { // 操作可能な場合
            if (m_is_error == true)
            { // エラー時にタッチ処理を受けないようにする。
                // In error mode both the count and the touch info come from the error touch
                // source.
                touch_count = TouchManager.Instance.ErrorTouchCount;
            }
            else
            { // 通常のタッチ処理
                touch_count = TouchManager.Instance.TouchCount;
            }

            if (touch_count > 0)
            { // タッチが登録されている
                touch = true;
                // とりあえずは先頭のタッチのみ有効にする
                if (m_is_error == true)
                {
                    info = TouchManager.Instance.GetErrorTouchInfo(0);
                }
                else
                {
                    // Only the first touch is used, and any further fingers are ignored.
                    info = TouchManager.Instance.GetTouchInfo(0);
                }

                // 画面内をタッチしている場合のみ判定を行う
                if (info.x >= 0f && info.x <= AppEnv.BaseWidth && info.y >= 0f && info.y <= AppEnv.BaseHeight)
                {
                    // A touch outside 0..AppEnv.BaseWidth by 0..AppEnv.BaseHeight leaves base_view
                    // null while touch stays true, so controllers see a touch that hit nothing.
                    foreach (stUICLayoutInfo layinfo in m_layout_list)
                    {
                        // A layout is skipped without calling TouchUpdateGetView when its layer is
                        // not above the current hit. Example: with A at layer 0, B at 2 and C at
                        // 2, all hit, A is taken, then B replaces it, and C is skipped, so on
                        // equal layers the earlier layout wins.
                        if (base_layout_info != null && base_layout_info.layer >= layinfo.layer)
                        {
                            // 現状で対象になっているＬａｙｏｕｔが前回画面より前面にいると無視
                            continue;
                        }
						ViewBase touched_view = layinfo.layout.TouchUpdateGetView(info);
                        if (touched_view!=null)
                        { // タッチが判定された。
                            base_view = touched_view;
                            base_layout_info = layinfo;
                        }
                    }
                }
            }
            else
            { // その他
                // With no touch, every layout gets UntouchUpdate. It also gets a hover check at
                // the stored cursor position when SetCursorOverPos is active and cur_check is
                // true.
                foreach (stUICLayoutInfo layinfo in m_layout_list)
                {
                    layinfo.layout.UntouchUpdate();
					if( m_CurCheckFg && cur_check){
	                    layinfo.layout.ChkCursorOver( m_CurCheckPosX, m_CurCheckPosY );
					}
                }
            }

			// 当たり判定
			foreach (BaseUIC uic in m_uic_list)
			{
                // HitBaseUIC returns this controller only while its call runs, so a callback fired
                // inside updateTouchInfo can find which controller raised it. It is null
                // afterward.
                m_ReferenceForCallback = uic;
                // All controllers receive the same touch flag, touch info and hit view, whichever
                // layout the view came from.
                uic.updateTouchInfo(touch, info, base_view);
				m_ReferenceForCallback = null;
			}
        }

        foreach (BaseUIC uic in m_uic_list)
        {
			// With uic_update false, the per-frame events are skipped, but the delayed callbacks
			// still run and receive the flag.
			if(uic_update){
				uic.eventBaseUpdate();
				uic.eventUpdate();
			}
            m_ReferenceForCallback = uic;
            // m_DelayCbFrm is static, so every UICManager passes the same frame count.
            uic.UpdateDelayCallback(uic_update, m_DelayCbFrm);
            m_ReferenceForCallback = null;
        }
	}
	//===============================================================
    /// <summary>
    /// サーバー通信が完了したときのイベント
    /// </summary>
	public void CompleteRequestNetData()
	{
		foreach (BaseUIC uic in m_uic_list)
		{
			uic.eventCompleteRequestNetData();
		}
	}
	//===============================================================
    /// <summary>
    /// ステートリセット
    /// </summary>
	public void ResetState()
	{
		foreach(BaseUIC uic in m_uic_list)
		{
			uic.ResetState();
		}
		foreach (stUICLayoutInfo layinfo in m_layout_list)
		{
			// Clearing touch state in every root layout drops any press still in progress.
			layinfo.layout.UntouchUpdate();
		}
	}
#endregion

	//ディレイコールバックフレーム数設定/取得処理
	static int m_DelayCbFrm	 = 0;
	public static int DelayCbFrm	{ get { return m_DelayCbFrm; } }

	/// <summary>
	/// ディレイコールバックフレーム数の設定
	/// </summary>
	public void SetDelayCallbackFrm(int frm){
		// This instance method writes the static field, so one manager's setting applies to all
		// managers.
		m_DelayCbFrm = frm;
	}

	/// <summary>
	/// 現在参照カーソルオーバー位置のセット
	/// </summary>
	public void SetCursorOverPos(float posx, float posy)
	{
		m_CurCheckPosX = posx;
		m_CurCheckPosY = posy;
		// The position stays in use for the hover checks in Update until SetCursorOverOff is
		// called.
		m_CurCheckFg = true;
	}
	/// <summary>
	/// 現在参照カーソルオーバー消去
	/// </summary>
	public void SetCursorOverOff()
	{
		m_CurCheckFg = false;
	}
	/// <summary>
	/// 現在の参照カーソルオーバー座標
	/// PickupContents.cs など UIの挙動を拾えない問題への対応に使用する。
	/// </summary>
	public bool ChkHitRealTime( float posx, float posy , string name=null )
	{
		foreach (stUICLayoutInfo layinfo in m_layout_list)
		{
			// Unlike Update, this ignores layers and InputEnable. It returns true at the first
			// layout whose ChkCursorOver reports a hit, and later layouts are not checked.
			if( layinfo.layout.ChkCursorOver( posx, posy, name ))
			{
				//選択対象を見つけた
				return true;
			}
		}
		return false;
	}
}
