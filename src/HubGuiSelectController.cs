/*
 * Shows a set of id-labelled buttons through the base panel and records which one was clicked.
 * Selected is true only in the frame of a click, since Update clears it before drawing, while
 * SelectId keeps the last clicked id until ResetSelect, Clear or closing. ReleaseEvent only flags
 * an entry; ExecuteReleaseEvent, run at the start of the base Update, removes flagged entries.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 選択仕様ボタン管理.
/// </summary>
public class HubGuiSelectController : HubGuiControllerBase
{
  public class ButtonInfo
  {
    public bool m_Release;
    public bool m_Selected;

    public int m_Id = -1;
    public string m_Text = string.Empty;

    public ButtonInfo()
    {

    }

    public ButtonInfo(int id, string text)
    {
      m_Id = id;
      m_Text = text;

      m_Release = false;
      m_Selected = false;
    }
  }

  private int  m_SelectId = -1;
  private bool m_Selected;
  private List<ButtonInfo> m_InfoList;

  // コンストラクタ.
  public HubGuiSelectController()
  {
    m_InfoList = new List<ButtonInfo>();
    m_SelectId = -1;
    m_Selected = false;

    m_Rect.Set(885, 330, 60, 60);
  }

  /// <summary>
  /// 選択されているボタンの ID.
  /// </summary>
  public int SelectId
  {
    get
    {
      return m_SelectId;
    }
  }

  /// <summary>
  /// 何らかのボタンが選択されていれば true.
  /// </summary>
  public bool Selected
  {
    get
    {
      return m_Selected;
    }
  }

  // クリア.
  public override void Clear()
  {
    m_Page = -1;
    m_ButtonNo = 0;

    m_SelectId = -1;
    m_Selected = false;

    m_InfoList.Clear();
  }

  public override void Update()
  {
    m_Selected = false;

    base.Update();
  }

  // ボタン生成.
  protected override void UpdateCreateButton()
  {
    foreach(ButtonInfo info in m_InfoList)
    {
      info.m_Selected = false;
      // Every entry is drawn each frame; if more than one reports a click, the last one in list
      // order sets SelectId.
      if (Button(info.m_Text))
      {
        info.m_Selected = true;
        m_Selected = true;
        m_SelectId = info.m_Id;
      }
    }
  }

  /// <summary>
  /// ボタン情報を登録する.
  /// </summary>
  public void RegistEvent(int id, string text = "")
  {
    // A flagged entry still counts as registered until it is removed, so registering the same id
    // again before the next Update is ignored.
    if(IsRegistedEvent(id))
    {
      return;
    }

    // An empty text falls back to the id, so id 12 shows as "12".
    if(text == string.Empty)
    {
      text = id.ToString();
    }

    m_InfoList.Add(new ButtonInfo(id, text));
  }

  /// <summary>
  /// 指定した ID のボタン情報が登録されているかを確認.
  /// </summary>
  public bool IsRegistedEvent(int id)
  {
    return (SearchInfo(id) != null);
  }

  /// <summary>
  /// ボタン情報を削除する.
  /// </summary>
  public void ReleaseEvent(int id)
  {
    ButtonInfo info = SearchInfo(id);
    if(info != null)
    {
      info.m_Release = true;
    }
  }

  // リリースイベントを実行.
  public override void ExecuteReleaseEvent()
  {
    m_InfoList.RemoveAll(info => info.m_Release);
  }

  // id と摺り合わせて情報インスタンスを返す.
  private ButtonInfo SearchInfo(int id)
  {
    foreach(ButtonInfo info in m_InfoList)
    {
      if(info.m_Id == id)
      {
        return info;
      }
    }

    return null;
  }

  /// <summary>
  /// 選択フラグをリセット
  /// </summary>
  public void ResetSelect()
  {
    m_SelectId = -1;
    m_Selected = false;
  }

  /// <summary>
  /// オーバーライド：クローズ時に呼び出されるイベント.
  /// 選択フラグをリセット.
  /// </summary>
  protected override void OnClose()
  {
    ResetSelect();
  }
}
