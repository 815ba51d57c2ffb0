/*
 * Keeps a list of labelled callbacks and shows each one as a button through the base class's
 * Update loop. A clicked entry either runs at once or, when registered with wait set, is held in
 * m_Reserve until the owner calls CallReserve or drops it with ResetReserve, which closing also
 * does. Release requests are queued and applied by ExecuteReleaseEvent, which the base Update
 * calls before drawing, so entries are never removed while UpdateCreateButton is iterating them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// コールバック管理
/// </summary>
public class HubGuiCallbackController : HubGuiControllerBase
{
  /// <summary>
  /// コールバック設定時の情報格納用クラス
  /// </summary>
  protected class ReleaseFactor
  {
    /// <summary>
    /// Selects which fields Equals compares: text only, callback only, or both.
    /// </summary>
    public enum eType
    {
      TEXT,     // テキスト
      CALLBACK, // コールバック
      ALL,      // 全て
    }

    public eType m_Type;
    public string m_Text = string.Empty;
    public HubCallbackType m_Callback;

    // コンストラクタ.
    public ReleaseFactor(eType type, string text, HubCallbackType cb)
    {
      m_Type = type;
      m_Text = text;
      m_Callback = cb;
    }

    // デストラクタ.
    ~ReleaseFactor()
    {
      m_Callback = null;
    }

    // 引数のコールバック情報に合致するなら true を返す.
    public bool Equals(HubCallback cb)
    {
      // An overload taking HubCallback, not an override of object.Equals; a factor of an unlisted
      // type matches nothing.
      if (m_Type == eType.TEXT)
      {
        return (m_Text == cb.m_Text);
      }
      else if (m_Type == eType.CALLBACK)
      {
        return (m_Callback == cb.m_Callback);
      }
      else if (m_Type == eType.ALL)
      {
        return (m_Text == cb.m_Text && m_Callback == cb.m_Callback);
      }

      return false;
    }
  }

  private List<HubCallback> m_CallbackList = null;  // コールバック情報格納.
  private List<ReleaseFactor> m_ReleaseList = null;
  /// <summary>
  /// Set when a wait entry is clicked; only one is held, and a later click replaces it.
  /// </summary>
  private HubCallback m_Reserve = null; // 決定時に処理を遅延させる場合に使用.

  // コンストラクタ.
  public HubGuiCallbackController()
  {
    m_Page = -1;
    m_ButtonNo = 0;

    m_CallbackList = new List<HubCallback>();
    m_ReleaseList = new List<ReleaseFactor>();

    // Position and size of the open/close toggle drawn by the base Update.
    m_Rect.Set(885, 330, 60, 60);
  }

  // デストラクタ.
  ~HubGuiCallbackController()
  {
    m_CallbackList = null;
    m_ReleaseList = null;
    m_Reserve = null;
  }

  // クリア.
  public override void Clear()
  {
    m_Page = -1;
    m_ButtonNo = 0;

    m_CallbackList.Clear();
    m_ReleaseList.Clear();

    m_Reserve = null;
  }

  // ボタン生成.
  protected override void UpdateCreateButton()
  {
    foreach (HubCallback cb in m_CallbackList)
    {
      // Button also advances the layout counter, and the loop stops at the first clicked entry, so
      // at most one callback fires per frame and entries after it are not drawn that frame.
      if (Button(cb.m_Text))
      {
        if (!cb.m_Wait)
        {
          cb.Call();
        }
        else
        {
          m_Reserve = cb;
        }
        break;
      }
    }
  }

  /// <summary>
  /// コールバック情報を登録.
  /// </summary>
  /// <param name="text">ボタンに表示するテキスト</param>
  /// <param name="cb">コールバック関数</param>
  /// <param name="wait">コールバック関数を関数呼び出し時点で実行する場合は false 遅延させる場合は true</param>
  public void RegistEvent(string text, HubCallbackType cb, bool wait, HubCallbackArgs args = null)
  {
    // An entry counts as a duplicate only when text, callback, wait flag and arguments all match;
    // the same text with a different callback is added as a separate button.
    if(IsRegistedEvent(text,cb, wait, args))
    {
      return;
    }

    m_CallbackList.Add(new HubCallback(text, cb, args,wait));
  }

  /// <summary>
  /// コールバック情報を登録.
  /// </summary>
  /// <param name="callback">コールバック情報を格納したクラスインスタンス</param>
  public void RegistEvent(HubCallback callback)
  {
    if (IsRegistedEvent(callback.m_Text, callback.m_Callback, callback.m_Wait, callback.m_Args))
    {
      return;
    }
    m_CallbackList.Add(callback);
  }

  /// <summary>
  /// 指定のコールバック情報が登録されているかを判定する.
  /// </summary>
  public bool IsRegistedEvent(string text,HubCallbackType cb, bool wait, HubCallbackArgs args)
  {
    foreach(HubCallback cb_instance in m_CallbackList)
    {
      // Args match when both are null or both hold the same values (HubCallbackArgs.Equals).
      if(cb_instance.m_Text == text && cb_instance.m_Callback == cb && cb_instance.m_Wait == wait && (cb_instance.m_Args == args || (cb_instance.m_Args != null && args != null && cb_instance.m_Args.Equals(args))))
      {
        return true;
      }
    }

    return false;
  }

	/// <summary>
  /// コールバック情報を削除.テキストで検索.
  /// </summary>
  /// <param name="text">ボタンに表示するテキスト</param>
  public void ReleaseEvent(string text)
  {
    // Removal is deferred until the next ExecuteReleaseEvent, so the entry still shows and can
    // fire until then.
    m_ReleaseList.Add(new ReleaseFactor(ReleaseFactor.eType.TEXT, text, null));
  }

  /// <summary>
  /// コールバック情報を削除.コールバックで検索.
  /// </summary>
  /// <param name="cb">コールバック関数</param>
  public void ReleaseEvent(HubCallbackType cb)
  {
    m_ReleaseList.Add(new ReleaseFactor(ReleaseFactor.eType.CALLBACK, string.Empty, cb));
  }

  /// <summary>
  /// コールバック情報を削除.テキスト・コールバックで検索.
  /// </summary>
  /// <param name="text">ボタンに表示するテキスト</param>
  /// <param name="cb">コールバック関数</param>
  public void ReleaseEvent(string text, HubCallbackType cb)
  {
    m_ReleaseList.Add(new ReleaseFactor(ReleaseFactor.eType.ALL, text, cb));
  }

  /// <summary>
  /// リリースイベントを、必ず実行されるメソッド(Update)の最後で実行する.
  /// </summary>
  public override void ExecuteReleaseEvent()
  {
    // Each queued factor removes only the first matching entry; the break is required because
    // Remove changes the list being enumerated.
    foreach(ReleaseFactor factor in m_ReleaseList)
    {
      foreach (HubCallback cb in m_CallbackList)
      {
        if (factor.Equals(cb))
        {
          m_CallbackList.Remove(cb);
          break;
        }
      }
    }

    m_ReleaseList.Clear();
  }

  /// <summary>
  /// 遅延コールを呼ぶ.
  /// </summary>
  public void CallReserve()
  {
    // Call only when IsReserve returns true; m_Reserve is cleared after the call.
    m_Reserve.Call();
    m_Reserve = null;
  }

  /// <summary>
  /// 遅延コールを無効にする.
  /// </summary>
  public void ResetReserve()
  {
    m_Reserve = null;
  }

  public bool IsReserve()
  {
    return (m_Reserve != null);
  }

  /// <summary>
  /// オーバーライド：クローズ時に呼び出されるイベント.
  /// 遅延コールを無効に.
  /// </summary>
  protected override void OnClose()
  {
    ResetReserve();
  }
}
