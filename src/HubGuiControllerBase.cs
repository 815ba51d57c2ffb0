/*
 * Draws a simple IMGUI panel. While closed, Update shows one toggle button at m_Rect; clicking it
 * sets page 0 and calls OnOpen. While open, Update blocks touches through TouchManager and draws a
 * close button. It then resets the per-frame counters, asks the subclass for CalcButtonMax, and
 * lets it draw its entries through UpdateCreateButton, where each Button call is placed by the
 * layout function chosen by m_Type. ExecuteReleaseEvent runs first in each Update, so subclasses
 * apply deferred removals before drawing; m_Page doubles as the open flag, with -1 meaning closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class HubGuiControllerBase
{
  protected const int V_MAX = 6;
  protected const int H_MAX = 5;
  /// <summary>
  /// Buttons per list page, matching H_MAX columns by V_MAX rows.
  /// </summary>
  protected const int PAGE_MAX = 30;

  public enum eType
  {
    LIST = 0,   // リスト

    LINE_L,     // →　横並び左側へ
    LINE_R,     // →　横並び右側へ
    LINE_U,     // ↓　縦並び上へ
    LINE_D,     // ↓　縦並び下へ

    MULTI_LINE_L,
    MULTI_LINE_R,
    MULTI_LINE_U,
    MULTI_LINE_D,
  }

  protected int m_Page = -1;

  protected int m_ButtonNo;
  protected int m_ButtonMax;

  protected eType m_Type;
  protected string m_Name = string.Empty;
  protected Rect m_Rect = new Rect();
  /// <summary>
  /// Buttons per line in the multi-line layouts.
  /// </summary>
  protected int m_MultiLineNum = 10;

  protected delegate bool ButtonFunction(string text);
  protected List<ButtonFunction> m_BtnFunc;

  // コンストラクタ.
  public HubGuiControllerBase()
  {
    m_Page = -1;

    m_ButtonNo = 0;
    m_ButtonMax = 0;

    m_MultiLineNum = 10;

    m_Name = "Hub";
    m_Rect.Set(10, 10, 50, 50);

    SetupButtonFunction();
  }

  // コンストラクタ.
  public HubGuiControllerBase(string name, Rect rect)
  {
    m_Page = -1;

    m_ButtonNo = 0;
    m_ButtonMax = 0;

    m_MultiLineNum = 10;

    m_Name = name;
    m_Rect = rect;

    SetupButtonFunction();
  }

  // 表示名.
  public string Name
  {
    get { return m_Name; }
    set { m_Name = value; }
  }

  // 本体の Rect.
  public Rect RootRect
  {
    get { return m_Rect; }
    set { m_Rect = value; }
  }

  // Type.
  public eType Type
  {
    get { return m_Type; }
    set { m_Type = value; }
  }

  // マルチライン1列あたりのボタン数.
  public int MultiLineNum
  {
    get { return m_MultiLineNum; }
    set { m_MultiLineNum = value; }
  }
  public bool IsOpen
  {
    get { return (m_Page >= 0); }
  }

  // デストラクタ.
  ~HubGuiControllerBase()
  {
    m_BtnFunc.Clear();
    m_BtnFunc = null;
  }

  // ボタンを作成する関数をまとめる.
  protected void SetupButtonFunction()
  {
    m_BtnFunc = new List<ButtonFunction>();
    // Button indexes these entries by the eType value, so this order must match the enum's
    // declaration order.
    m_BtnFunc.Add(ListButton);        // リスト.
    m_BtnFunc.Add(LineButton);        // →　横並び左側へ
    m_BtnFunc.Add(LineButton);        // →　横並び右側へ
    m_BtnFunc.Add(LineButton);        // ↓　縦並び上へ
    m_BtnFunc.Add(LineButton);        // ↓　縦並び下へ
    m_BtnFunc.Add(MultiLineButton);   // マルチライン左
    m_BtnFunc.Add(MultiLineButton);   // マルチライン右
    m_BtnFunc.Add(MultiLineButton);   // マルチライン上
    m_BtnFunc.Add(MultiLineButton);   // マルチライン下
  }

  // クリア.
  public virtual void Clear()
  {
    m_Page = -1;

    m_ButtonNo = 0;
    m_ButtonMax = 0;
  }

  // ｵﾝﾗｲﾝ.
  public virtual void Update()
  {
    // リリースイベントを実行.
    ExecuteReleaseEvent();

    // 各クラスから実行すべき処理を実行.
    if (m_Page == -1)
    {
      if (GUI.Button(m_Rect, m_Name))
      {
        m_Page = 0;
        OnOpen();
      }
    }
    else
    {
      // タッチ無効に.
      TouchManager.Instance.TouchProhibit = true;

      // 閉じるボタン.
      if (GUI.Button(m_Rect, "×"))
      {
        m_Page = -1;
        OnClose();
      }

      // m_ButtonNo is the running index the layout functions use to place each button, so it is
      // reset every frame before the subclass draws.
      m_ButtonNo = 0;
      m_ButtonMax = 0;
      m_ButtonMax = CalcButtonMax();

      // ボタン生成.
      UpdateCreateButton();

      // ページ移送用のボタンを表示.
      CreatePageMoveButton();
    }
  }

  // ボタン生成.
  protected bool Button(string text)
  {
    bool ret = false;

    ret = m_BtnFunc[(int)m_Type](text);

    return ret;
  }

  // ページ移送用のボタン生成.
  protected virtual void CreatePageMoveButton()
  {
    if (m_Type != eType.LIST)
    {
      return;
    }

    // The page count comes from every button counted this frame, including those on other pages;
    // e.g. 31 buttons give (31 - 1) / 30 = 1, two pages, and 0 buttons give (0 - 1) / 30 = 0,
    // because integer division truncates toward zero.
    int max = (m_ButtonNo - 1) / PAGE_MAX;
    float sy = 485;

    // The else if allows only one page move per frame.
    if (m_Page >= 1 && GUI.Button(new Rect(100, sy, 140, 60), "<<"))
    {
      m_Page--;
    }
    else if (m_Page < max && GUI.Button(new Rect(700, sy, 140, 60), ">>"))
    {
      m_Page++;
    }

    GUI.Box(new Rect(270, sy, 400, 60), string.Format("Page　{0} / {1}", m_Page + 1, max + 1));
  }

  // リスト表示.
  protected bool ListButton(string text)
  {
    float now_x, now_y;
    bool result;

    // The index is taken before the page check, so buttons off the current page still count toward
    // the page total.
    int x = m_ButtonNo++;
    int page = x / PAGE_MAX;
    if (page != m_Page)
    {
      return false;
    }

    // E.g. index 37 is on page 1, column 37 % 5 = 2 and row (37 / 5) % 6 = 1, giving x = 400 and y
    // = 135.
    now_x = 100 + 150 * (x % H_MAX);
    now_y = 65 + 70 * ((x / H_MAX) % V_MAX);

    result = GUI.Button(new Rect(now_x, now_y, 140, 60), text);

    return result;
  }

  // 横並び表示.
  protected bool LineButton(string text)
  {
    float now_x, now_y;
    bool result;

    int x = m_ButtonNo++;

    switch (m_Type)
    {
      // Buttons run outward from the rect in steps of 150 across or 70 down, one step per index.
      case eType.LINE_L:
        now_x = m_Rect.x - 150 * (x + 1);
        now_y = m_Rect.y;
        break;

      case eType.LINE_R:
        now_x = m_Rect.x + m_Rect.width + 10 + 150 * (x);
        now_y = m_Rect.y;
        break;

      case eType.LINE_U:
        // Centres the 140-wide button on the rect: with a width of 60 it starts 40 left of
        // m_Rect.x.
        now_x = m_Rect.x - (70 - (m_Rect.width * 0.5f));
        now_y = m_Rect.y - 70 * (x + 1);
        break;

      case eType.LINE_D:
        now_x = m_Rect.x - (70 - (m_Rect.width * 0.5f));
        now_y = m_Rect.y + m_Rect.height + 10 + 70 * (x);
        break;

      default:
        now_x = m_Rect.x;
        now_y = m_Rect.y;
        break;
    }

    result = GUI.Button(new Rect(now_x, now_y, 140, 60), text);

    return result;
  }

  // マルチライン.
  protected bool MultiLineButton(string text)
  {
    // ボタン0個の時は呼び出さない.(計算の関係でエラーになるため)
    if (m_ButtonMax <= 0)
    {
      return false;
    }

    int no = m_ButtonNo++;
    float now_x = m_Rect.x;
    float now_y = m_Rect.y;
    bool result;

    // Gives the position across the lines. line_max is the number of lines rounded up, and the
    // lines are spread symmetrically around the rect's centre.
    System.Func<float, float, float, float> set_func =
      (base_pos, base_size, stride) =>
      {
        // ラインの数.
        int line = no / m_MultiLineNum;

        // ラインの最大数.
        int line_max = (m_ButtonMax / m_MultiLineNum) + Mathf.Min(m_ButtonMax % m_MultiLineNum, 1);

        // 中央位置.
        int center = (int)(line_max * 0.5f);

        float now_pos = base_pos;
        if (line_max % 2 == 0)
        {
          if (line < center)
          {
            int diff = center - line;
            now_pos = base_pos + ((base_size + 10) * 0.5f) - (stride * diff);
          }
          else
          {
            int diff = line - center;
            now_pos = base_pos + ((base_size + 10) * 0.5f) + (stride * diff);
          }
        }
        else
        {
          now_pos = base_pos - (((stride - 10 - base_size)) * 0.5f);

          if (line < center)
          {
            int diff = center - line;
            now_pos -= stride * diff;
          }
          else if (line > center)
          {
            int diff = line - center;
            now_pos += stride * diff;
          }
        }

        return now_pos;
      };

    if (m_Type == eType.MULTI_LINE_L)
    {
      // Along a line, the position follows no % m_MultiLineNum as in LineButton, while set_func
      // uses the line number for the cross position.
      now_x = m_Rect.x - 150 * ((no % m_MultiLineNum) + 1);
    }
    else if (m_Type == eType.MULTI_LINE_R)
    {
      now_x = m_Rect.x + m_Rect.width + 10 + 150 * ((no % m_MultiLineNum));
    }
    else if (m_Type == eType.MULTI_LINE_U || m_Type == eType.MULTI_LINE_D)
    {
      now_x = set_func(m_Rect.x, m_Rect.width, 150);
    }

    if (m_Type == eType.MULTI_LINE_L || m_Type == eType.MULTI_LINE_R)
    {
      now_y = set_func(m_Rect.y, m_Rect.height, 70);
    }
    else if (m_Type == eType.MULTI_LINE_U)
    {
      now_y = m_Rect.y - 70 * ((no % m_MultiLineNum) + 1);
    }
    else if (m_Type == eType.MULTI_LINE_D)
    {
      now_y = m_Rect.y + m_Rect.height + 10 + 70 * ((no % m_MultiLineNum));
    }

    result = GUI.Button(new Rect(now_x, now_y, 140, 60), text);

    return result;
  }

  // ボタンの数を計算する.
  protected virtual int CalcButtonMax()
  {
    // Subclasses that use the multi-line layouts must return their button count here, since
    // MultiLineButton draws nothing while this is zero.
    return 0;
  }

  // パネルの中身に表示するボタンを生成.
  protected virtual void UpdateCreateButton()
  {

  }

  /// <summary>
  /// 【継承クラス向け】
  /// リリースイベント
  /// </summary>
  public virtual void ExecuteReleaseEvent()
  {

  }

  /// <summary>
  /// パネルを閉じる.
  /// </summary>
  /// <param name="notice">クローズイベントを発生させる場合はtrue.既定ではfalse.</param>
  public virtual void Close(bool notice=false)
  {
    // Closing this way raises OnClose only when notice is true, unlike the close button in Update,
    // which always raises it.
    m_Page = -1;

    if(notice)
    {
      OnClose();
    }
  }

  /// <summary>
  /// 継承クラス向け
  /// クローズ時に呼び出されるイベント.
  /// </summary>
  protected virtual void OnClose()
  {

  }

  /// <summary>
  /// 継承クラス向け
  /// オープン時に呼び出されるイベント
  /// </summary>
  protected virtual void OnOpen()
  {

  }
}
