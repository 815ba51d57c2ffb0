/*
 * Builds and runs the hub's sub-menu. InitStart stores the type, builds every layout unit on
 * m_Screen, and maps buttons to hub menu types by shared enum names. The closed unit hosts a
 * vertical scroll list with one unit per button, and the open and close animations are both played
 * on that unit. ContMain must run each frame to advance the animation state, refresh the
 * friend-list notice mark, and update and draw the screen. A touched button reaches the callback
 * set with SetCallback through OnButton, carrying the mapped menu type. ContChangeScene releases
 * the screen.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Hubサブメニュー用2DScreen
/// </summary>
public class HubDisp2DSubMenu
{
  //---------------------------------------------------------------------------
  // 定数.
  //---------------------------------------------------------------------------
  // スクロール用レイアウトのサーフェイス登録と関係があるので変更する際は注意.
  private const string PATH_LAYOUT = "Layout/layout/hub/";
  private const string PATH_TEX = "Layout/tex/";

  // ユニット管理.
  private const string UNIT_OPEN_NAME = "UNIT_ON";
  /// <summary>
  /// Name of the unit that holds the whole panel and its scroll list; both open and close
  /// animations are played on it, and GetBaseLayout returns it.
  /// </summary>
  private const string UNIT_CLOSE_NAME = "-1";

  // アニメ.
  private const string ANIM_OPEN_NAME = "ANIM_ON";
  private const string ANIM_CLOSE_NAME = "ANIM_OFF";
  /// <summary>
  /// Full length in seconds of an open or close animation; m_AnimTime runs between 0 and this
  /// value.
  /// </summary>
  private const float ANIM_TIME = 0.15f;

  //---------------------------------------------------------------------------
  // メンバ変数.
  //---------------------------------------------------------------------------
  private nsComDisp2DScreen.Disp2DScreen2 m_Screen = null; // Hub画面.
  private nsComDisp2DScreen.Disp2DScreen2 m_Scroll = null; // Hubスクロール画面.

  private eType m_Type = eType.OTHER; // サブメニュー種別.
  private HubCallbackType m_Callback = null; // コールバック関数.
  private Dictionary<eButton, eHubMenuType> m_BtnDic = null; // 遷移ボタン.

  private bool m_IsOpen = false; // 開いている場合にtrue.
  /// <summary>
  /// True while an open or close animation is playing; ContMain clears it when the closed unit
  /// stops animating.
  /// </summary>
  private bool m_LayoutAnime = false;
  /// <summary>
  /// Progress of the current animation in seconds, counted up while opening and down while closing,
  /// so Open can reverse a half-finished animation with a matching duration.
  /// </summary>
  private float m_AnimTime = 0f;
  
  //---------------------------------------------------------------------------
  // メソッド.
  //---------------------------------------------------------------------------

  /// <summary>
  /// コンストラクタ
  /// </summary>
  public HubDisp2DSubMenu(Layout2TouchManager touchMgr)
  {
    m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);
    m_Scroll = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);

    // 各画面で使うデータを作る.
    m_BtnDic = new Dictionary<eButton, eHubMenuType>();
  }

  /// <summary>
  /// 完全に開いている場合にtrue.
  /// </summary>
  public bool IsOpenComplete
  {
    get
    {
      // Open and not animating; both this and IsCloseComplete are false during an animation.
      return (m_IsOpen && !m_LayoutAnime);
    }
  }

  /// <summary>
  /// 完全に閉じている場合にtrue.
  /// </summary>
  public bool IsCloseComplete
  {
    get
    {
      return (!m_IsOpen && !m_LayoutAnime);
    }
  }

  /// <summary>
  /// 展開中か.
  /// </summary>
  public bool IsAnimation
  {
    get
    {
      return m_LayoutAnime;
    }
  }
  
  /// <summary>
  /// シーンを抜ける時の処理
  /// </summary>
  public void ContChangeScene()
  {
    // Afterwards the screen and dictionary references are null, so methods that touch m_Screen or
    // m_BtnDic cannot be called again on this instance.
    m_Screen.Release();
    m_Screen = null;
    m_Scroll = null;
    m_BtnDic = null;
  }

/// <summary>
  /// 初期化開始
  /// </summary>
  /// <param name="type">サブメニュー種別</param>
  public void InitStart(eType type)
  {
    // 引数の値をコピー.
    m_Type = type;

    // フラッシュのデータを生成.
    InitFlashData();
    // ディクショナリ生成.
    CreateDictionary();
  }

  /// <summary>
  /// フラッシュのデータを生成
  /// </summary>
  void InitFlashData()
  {
    // 使用するレイアウト.
    nsComDisp2DScreen.UnitLayoutPath[] layoutList = new nsComDisp2DScreen.UnitLayoutPath[]
    {
      //----------------------------------------
      // 0.サブメニュー閉じ状態.
      new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_sub_off_layout", new nsComDisp2DScreen.TexUVPath[] { new nsComDisp2DScreen.TexUVPath("hub_pack", "hub_pack_uvlist"), new nsComDisp2DScreen.TexUVPath("hub_2_pack", "hub_2_pack_uvlist") }),
      //----------------------------------------
      // 1.サブメニューボタン単体.
      new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_sub_btn_layout", new nsComDisp2DScreen.TexUVPath[] { new nsComDisp2DScreen.TexUVPath("hub_pack", "hub_pack_uvlist"), new nsComDisp2DScreen.TexUVPath("hub_2_pack", "hub_2_pack_uvlist") }),
      //----------------------------------------
      // 2.アニメ展開用定義.
      new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_sub_on_layout", null),
      // 3.アニメ収縮用定義.
      new nsComDisp2DScreen.UnitLayoutPath(PATH_LAYOUT + "hub_sub_off_layout", null),
    };
    
    // レイアウトを生成.
    nsComDisp2DScreen.UnitLayout2 layout;
    // The closed unit and every button unit share this priority on layer BOTTOM_B, while the two
    // animation definition units use 0 on BOTTOM.
    uint render_priority = 4;
    m_Screen.SetDisp(true);
    m_Screen.SetTouchCheck(true);

    // 閉じユニットを作成.
    layout = m_Screen.CreateUnit(UNIT_CLOSE_NAME, new nsComDisp2DScreen.UnitLayoutResource(layoutList[0]), render_priority, Render2DManager.eLayer.BOTTOM_B);

    // スクロール登録.
    m_Screen.CreateScroll("SCR_VIEW", UNIT_CLOSE_NAME, Utility.GetStringList("parts_hub_sub_back", "scr_hub_sub"), true);
    // The scroll is built from the closed unit's template parts, so its initial content is emptied
    // here before the per-button units are added.
    m_Screen.RemoveScrollAllUnit("SCR_VIEW", false);
    m_Screen.SetScrollMouseWheelEnable("SCR_VIEW", true);

    // 下のスクロールテンプレートは使用しない.
    layout.SetRootDisp(false);

    // Only the OTHER type gets buttons; for any other type the scroll list stays empty.
    if(m_Type == eType.OTHER)
    {
      // The order must follow eButton, because index i selects the image here and also equals the
      // button value.
      string[] btn_name_list = new string[]
      {
        "btn_tx_hub_sub_pl_info",
        "btn_tx_hub_sub_all_list",
        "btn_tx_hub_sub_fr_list",
        "btn_tx_hub_sub_option",
        "btn_tx_hub_sub_sns",
        "btn_tx_hub_sub_purchase_info",
        "btn_tx_hub_sub_web",
        "btn_tx_hub_sub_help",
        "btn_tx_hub_sub_title",
      };
      // Only index 2, FRIEND_LIST, is true, so only that button gets a notice mark.
      bool[] notice_flg_list = new bool[]
      {
        false,
        false,
        true,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
        false,
      };

      // Frame indices for the notice sprite, used only in the ReplaceImage calls below.
      const int anim_notice_top = 218;
      const int anim_notice_end = 223;
      const int anim_notice_start = 224;

      // 開きユニットを作成.
      string anim_obj;
      eButton btn = eButton.USERINFO_VIEW;
      // btn advances together with i even on continue, because the for-increment still runs, so
      // btn always names the button at index i; e.g. a skipped SNS_LINK (4) leaves the next pass
      // at i = 5 with btn = MAGICSTONE.
      for (int i = 0; i < btn_name_list.Length; i++, btn++)
      {
        // When ChkAccessApple returns true, SNS_LINK, MAGICSTONE, OFFICIAL_SITE and HELP get no
        // unit at all, so lookups of those units by name must tolerate their absence.
        if (((i == (int)eButton.SNS_LINK) ||
            (i == (int)eButton.MAGICSTONE) ||
            (i == (int)eButton.OFFICIAL_SITE) ||
            (i== (int)eButton.HELP)) &&
            HttpAdrData.ChkAccessApple())
        {
          continue;
        }
        // The SUB_, ITEM_, SWF_ and BTN_ prefixes plus the enum name are how UpdateSpriteAnime and
        // ChkButtonEnable find these controls later, so the names must stay in step.
        anim_obj = "SUB_" + btn.ToString();
        layout = m_Screen.CreateUnit(anim_obj, new nsComDisp2DScreen.UnitLayoutResource(layoutList[1]), render_priority, Render2DManager.eLayer.BOTTOM_B);
        layout.AddImageCtrl("ITEM_" + btn.ToString(), new string[] { "btn_tx_hub_sub" }, btn_name_list, i);
        if(notice_flg_list[i])
        {
          SwfView2 ximage = layout.AddSwfCtrl("SWF_" + btn.ToString(), new string[] { "common_mark_notice_r" });
          ximage.Sprite = new SpriteAnime();
          ximage.Sprite.SetAnime(5, nsCOMMON_MARK.common_mark_anm_data.AnmList, 11);
          ximage.Sprite.UseAnimeMatrix = true;
          // The mark starts hidden; UpdateSpriteAnime shows it and starts its loop while
          // ComUser.FriendListNoticeFg is set.
          ximage.SetDisp(false);
          for (int j = anim_notice_top; j <= anim_notice_end; j++)
          {
            ximage.Sprite.ReplaceImage(j, -1);
          }
          // This comes after the loop so that the anim_notice_top entry, cleared to -1 with the
          // rest, ends up replaced by anim_notice_start.
          ximage.Sprite.ReplaceImage(anim_notice_top, anim_notice_start);
        }
        m_Screen.AddScrollUnit("SCR_VIEW", anim_obj, true);
        layout.SetRootDisp(true);
        // The button number is the eButton value, which OnButton reads back from info.No.
        RegUnitButton("BTN_" + btn.ToString(), anim_obj, new string[] { "btn_hub_sub" }, btn);
      }
    }
    // スクロールの情報.
    m_Screen.SetScrollMargin("SCR_VIEW", new RectOffset(0, 0, 0, 40), new RectOffset(0, 0, 0, 0));
    // Sorting runs once, after all units are added, stacking them vertically in the scroll.
    m_Screen.SortScrollUnit("SCR_VIEW", nsComDisp2DScreen.Disp2DScreen2.eScrollSortType.SORT_V, true);

    // アニメ用ユニットを作成.
    m_Screen.CreateUnit(ANIM_OPEN_NAME, new nsComDisp2DScreen.UnitLayoutResource(layoutList[2]), 0, Render2DManager.eLayer.BOTTOM);
    // Both animation units serve as definitions passed by name to SetAnime; the close one reuses
    // the closed layout file without textures.
    m_Screen.CreateUnit(ANIM_CLOSE_NAME, new nsComDisp2DScreen.UnitLayoutResource(layoutList[3]), 0, Render2DManager.eLayer.BOTTOM);
  }

  // ボタンＵＩリスナー登録.
  void RegUnitButton(string label, string unit_id, string[] ids, eButton btn)
  {
    // Fires OnButton on touch up, with the eButton value as the button number.
    m_Screen.GetUnit(unit_id).AddButtonEvent(label, (int)btn, ids, ViewBase2.eTouchState.TOUCH_UP, OnButton, nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL, false, true);
  }
  
  /// <summary>
  /// ディクショナリを作成.
  /// </summary>
  public void CreateDictionary()
  {
    Type t1 = typeof(eButton);
    Type t2 = typeof(eHubMenuType);
    // Pairs members of eButton and eHubMenuType that share a name; e.g. a FRIEND_LIST member in
    // both enums maps eButton.FRIEND_LIST to eHubMenuType.FRIEND_LIST. A button with no namesake
    // gets no entry, so every button that OnButton can receive needs one.
    String[] name = Enum.GetNames(t1);
    foreach (string label in name)
    {
      if (Enum.IsDefined(t2, label))
      {
        eButton btn = (eButton)((int)Enum.Parse(t1, label));
        m_BtnDic[btn] = (eHubMenuType)((int)Enum.Parse(t2, label));
      }
    }
  }

  /// <summary>
  /// 終了処理.
  /// </summary>
  public void SetFinish()
  {
		// リソースを破棄.
    m_Screen.Clear();

    // ゴミ回収.
    UnityTool.GC_Collect(this.GetType().FullName);
  }

  /// <summary>
  /// メイン
  /// </summary>
  public void ContMain()
  {
    // フレーム時間を取得.
    float frame_time = AppEnv.GetFrameSec();
    
    // Completion is detected by polling the closed unit, on which Open plays both animations.
    if(m_LayoutAnime)
    {
      if(m_IsOpen)
      {
        if(!m_Screen.IsPlayAnime(UNIT_CLOSE_NAME))
        {
          m_LayoutAnime = false;
          // Opening finished: progress is pinned at the full duration, so a later close starts
          // counting down from ANIM_TIME.
          m_AnimTime = ANIM_TIME;
        }
        else
        {
          m_AnimTime += frame_time;
        }
      }
      else
      {
        if(!m_Screen.IsPlayAnime(UNIT_CLOSE_NAME))
        {
          // The panel is hidden only after the close animation ends, so it stays visible while
          // shrinking.
          m_Screen.GetUnit(UNIT_CLOSE_NAME).SetRootDisp(false);
          m_LayoutAnime = false;
          m_AnimTime = 0f;
        }
        else
        {
          m_AnimTime -= frame_time;
        }
      }
    }
    // Runs every frame, even while closed, so the notice mark keeps following
    // ComUser.FriendListNoticeFg.
    UpdateSpriteAnime();
    m_Screen.Update(frame_time);
    m_Screen.Draw();
  }
  
  // フレンドリスト通知マーク用のスプライトを更新.
  private void UpdateSpriteAnime()
  {
    string name = eButton.FRIEND_LIST.ToString();
    string unit_name = "SUB_" + name;
    nsComDisp2DScreen.UnitLayout2 layout = m_Screen.GetUnit(unit_name);
    SwfView2 ximage = layout.GetRefView("SWF_" + name) as SwfView2;
    // Play and stop are triggered only on a change of state, detected through the view's own
    // visibility, so the loop is not restarted every frame.
    if(ComUser.FriendListNoticeFg)
    {
      if(!ximage.IsDisp())
      {
        short anmStart = 0;
        short anmEnd = 1;
        ximage.Sprite.PlayLoopByLabel(anmStart, anmEnd);
        ximage.SetDisp(true);
      }
    }
    else
    {
      if(ximage.IsDisp())
      {
        ximage.Sprite.Stop();
        ximage.SetDisp(false);
      }
    }
  }
  /// <summary>
  /// 表示状態の切り替え
  /// </summary>
  /// <param name="disp">表示する場合は true</param>
  public void SetDisp(bool disp)
  {
    m_Screen.SetDisp(disp);
  }

  /// <summary>
  /// UICの有効状態を設定(UICとは…ユーザーインターフェースコントローラー)
  /// </summary>
  public void SetExecuteUIC(bool on)
  {
    m_Screen.SetTouchCheck(on);
  }

  /// <summary>
  /// 生成に使ったレイアウトを取得する.
  /// </summary>
  public nsComDisp2DScreen.UnitLayout2 GetBaseLayout()
  {
    return m_Screen.GetUnit(UNIT_CLOSE_NAME);
  }

  /// <summary>
  /// ボタン処理
  /// </summary>
  public void OnButton(Layout2TouchInfo info)
  {
    // Touches that arrive before SetCallback are ignored.
    if (m_Callback == null)
    {
      return;
    }
    eButton btn = (eButton)info.No;
    HubCallbackArgs args = new HubCallbackArgs();
    // The callback receives one integer: the hub menu type mapped from the button.
    args.IValueList.Add((int)m_BtnDic[btn]);
    m_Callback(args);
  }

  /// <summary>
  /// コールバック関数を登録する.
  /// </summary>
  public void SetCallback(HubCallbackType cb)
  {
    m_Callback = cb;
  }

  /// <summary>
  /// Requests the open or closed state and does nothing if already there; touch input follows the
  /// requested state at once, before any animation ends.
  /// </summary>
  public void Open(bool open, bool anim = true)
  {
    if(m_IsOpen != open)
    {
      m_IsOpen = open;
      this.SetExecuteUIC(open);

      if(open)
      {
        // スクロールを初期位置に飛ばすためにタッチを無効にしてから移動
        ScrollView2 view = m_Screen.GetScrollView("SCR_VIEW");
        if(view != null)
        {
          view.SetTargetScrollPos(0, 0, 1, false);
          view.StopInertia();
        }
      }
      // Reversing mid-animation uses the time already spent. E.g. if a close from fully open
      // (m_AnimTime 0.15) is reversed after 0.05 s, m_AnimTime is 0.10 and the open runs for 0.15
      // - 0.10 = 0.05 s; a close that interrupts an open 0.05 s in also runs for 0.05 s.
      float anime_time = ANIM_TIME;
      if(m_LayoutAnime)
      {
        if(open)
        {
          anime_time = ANIM_TIME - m_AnimTime;
        }
        else
        {
          anime_time = m_AnimTime;
        }
      }

      if(anim)
      {
        // アニメを設定.
        if(open)
        {
          // Shown before animating, so the opening is visible from its first frame.
          m_Screen.GetUnit(UNIT_CLOSE_NAME).SetRootDisp(true);
          m_Screen.SetAnime(UNIT_CLOSE_NAME, ANIM_OPEN_NAME, anime_time);
          ComSound.PlaySe(ComSound.eSeList.WINDOW_OPEN);
        }
        else
        {
          m_Screen.SetAnime(UNIT_CLOSE_NAME, ANIM_CLOSE_NAME, anime_time);
          ComSound.PlaySe(ComSound.eSeList.WINDOW_CLOSE);
        }
        m_LayoutAnime = true;
      }
      else
      {
        // Without animation, the zero-length SetAnime jumps straight to the end pose and
        // visibility switches at once instead of waiting for ContMain.
        m_LayoutAnime = false;
        // アニメを設定.
        if(open)
        {
          m_Screen.SetAnime(UNIT_CLOSE_NAME, ANIM_OPEN_NAME, 0f);
          m_AnimTime = 0f;
          m_Screen.GetUnit(UNIT_CLOSE_NAME).SetRootDisp(true);
        }
        else
        {
          m_Screen.SetAnime(UNIT_CLOSE_NAME, ANIM_CLOSE_NAME, 0f);
          m_AnimTime = ANIM_TIME;
          m_Screen.GetUnit(UNIT_CLOSE_NAME).SetRootDisp(false);
        }
      }
    }
  }

  /// <summary>
  /// 指定の建設種別の建物を所持しているかを判定し、ボタンの有効・無効を切り替える
  /// </summary>
  /// <param name="type">チェック対象の建設種別</param>
  /// <param name="btn">有効・無効を切り替える対象のボタンID</param>
  private void ChkButtonEnable(eBuildType type, eButton btn)
  {
    string unit_name = "SUB_" + btn.ToString();
    // The null check skips buttons whose unit was never created, such as those left out in
    // InitFlashData.
    nsComDisp2DScreen.UnitLayout2 layout = m_Screen.GetUnit(unit_name, false);
    if(layout != null)
    {
      // Any count above zero of placed facilities of that type enables the button; otherwise it is
      // set INVALID.
      bool own = (ComUser.ChkFacPlacement(type) > 0);
      layout.SetButtonEventDisp("BTN_" + btn.ToString(), own ? nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE : nsComDisp2DScreen.UnitLayout2.eDISP.INVALID);
    }
  }

  /// <summary>
  /// 現在時間でのタッチ処理判定
  /// </summary>
  public bool ChkHitRealTime(float posx, float posy, string name = null)
  {
    return m_Screen.IsHitLayoutImage(null, posx, posy);
  }

  //===========================================================================
  // enum.
  //===========================================================================

  /// <summary>
  /// ボタン種別.
  /// </summary>
  public enum eButton
  {
    USERINFO_VIEW = 0,
    INFO_LIST,
    FRIEND_LIST,
    OPTION,
    SNS_LINK,
    MAGICSTONE,
    OFFICIAL_SITE,
    HELP,
    TITLE,

    NUM,
  }

  /// <summary>
  /// サブメニュー.
  /// </summary>
  public enum eType
  {
    OTHER = 0,

    NUM,
  }
}
