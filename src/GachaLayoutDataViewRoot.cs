/*
 * Builds and drives a draw page on a layout screen with three layers: a base layer with tabs,
 * banner, character and header parts, extra panel A for a timed reward showcase, and extra panel B
 * for the single-draw and ten-draw buttons with their notes. The owner calls the constructor once,
 * then InitStart to create the parts, SetDisp to fill the page for a tab, and ContMain once per
 * frame; SetFinish releases everything. ContMain runs three frame-counted sequences that share the
 * tab index m_Data_ListIndex: banner loading and swapping, the hide, pause, refill and reopen
 * steps of panel B, and a showcase state machine timed by the model view's frame counter. Button
 * taps either forward a request through the IGachaLayoutDataViewRoot callback or set a field that
 * ContMain reads on a later frame.
 */
using System;
using nsSWF_SPRITE_ID;
using nsKAIWA;
using nsGACHA2;
using nsCOMMON_MARK;

// ガチャページ「表示関連」の情報。

public class GachaLayoutDataViewRoot : IComDispLayoutDataInterface {
  /// <summary>
  /// Name this page registers under with the layout item collector, and the prefix of the header
  /// parts' names, so the stone counter is named "GachaLayoutDataViewRoot.MagicStone" and the
  /// weapon counter "GachaLayoutDataViewRoot.WeaponCount".
  /// </summary>
  public const string s_MyClassName = "GachaLayoutDataViewRoot";

  // コールバック＆リンク情報。
  private LayoutScreen                                        m_LayoutScreen;
  /// <summary>
  /// Receiver of every request this page raises: draws, banner taps, the skip toggle, tab changes,
  /// stamp cards, the enhance screen and voice cues. The constructor also hands this same object to
  /// the three header parts.
  /// </summary>
  private IGachaLayoutDataViewRoot                            m_CallBack;
  /// <summary>
  /// Page state shared with the owner. This class only reads it: the draw list, both stamp cards,
  /// the owner's current tab index, the skip setting and whether the stamp window is open over the
  /// page.
  /// </summary>
  private GachaTool.GachaWorkData                             m_WorkData;

  // レイアウトデータへの参照。
  private LayoutDataReturnButton                          m_LayoutData_ReturnButton;
  /// <summary>
  /// Header counter hung on the "common_hd_res_ryu" anchor. SetDisp shows it with the Ryu icon type
  /// and direct mode off, SetDisp_DirectMode redraws it with a chosen direct-mode flag, and hiding
  /// the page hides it with icon type None.
  /// </summary>
  private LayoutDataResourceCount                         m_LayoutData_MagicStoneCount;
  /// <summary>
  /// Header counter hung on the "common_hd_capa" anchor. SetDisp shows it each time the page is
  /// shown, and nothing in this class hides it again.
  /// </summary>
  private LayoutDataWeaponCount                           m_LayoutData_WeaponCount;

  // モデルデータへの参照。
  private GachaModelDataView                              m_ModelData_View;

  // パーツ。
  private int                                             m_Data_ListIndex = -1;

  /// <summary>
  /// Anchors in the "mask" layout with the same names the constructor used when it attached the
  /// three header sub-layouts. SetDisp enables all three whenever the page is shown.
  /// </summary>
  private LayoutAbsolute                                  m_ConnectPoint_ReturnButton_LayoutAbsolute;
  private LayoutAbsolute                                  m_ConnectPoint_MagicStoneCount_LayoutAbsolute;
  private LayoutAbsolute                                  m_ConnectPoint_WeaponCount_LayoutAbsolute;

  /// <summary>
  /// Page background on the base layout; SetDisp enables it, and nothing in this class disables it.
  /// </summary>
  private LayoutImageView                                 m_Bg_LayoutImageView;
  /// <summary>
  /// Toggle for skipping the draw animation. Its tap goes to cbButtonSkip, and the separate check
  /// image beside it is shown by SetDisp only while m_WorkData.m_AnimeSkip is set.
  /// </summary>
  private LayoutImageButton                               m_Skip_LayoutImageButton;
  private LayoutImageView                                 m_Skip_LayoutImageView;

  /// <summary>
  /// -1 is stopped. Otherwise this is the frame step of the button panel sequence in ContMain, from
  /// 0 to 21.
  /// </summary>
  private int                                             m_GachaButton_Step             = -1;

  /// <summary>
  /// Button roots on the "button" layout, which InitStart registers as extra panel B. The button
  /// sequence in ContMain hides them on steps 0 to 17 and shows them again on step 20, just before
  /// panel B opens.
  /// </summary>
  private LayoutAbsolute                                  m_GachaButton_Once_Root;
  private LayoutAbsolute                                  m_GachaButton_Multi_Root;
  /// <summary>
  /// Cost labels of the two buttons. SetDisp writes a draw-item cost, a stone cost in one of two
  /// wordings, or "---" when neither price applies.
  /// </summary>
  private LayoutTextView                                  m_GachaButton_Once_LayoutTextView;
  private LayoutTextView                                  m_GachaButton_Multi_LayoutTextView;
  /// <summary>
  /// Tap targets of the two draws. SetDisp keeps them visible but passes false as the last
  /// Set_Enable_ParentAbsoluteEnable_Active flag when a draw cannot be paid, and the tap handlers
  /// also check that panel B is open before sending anything.
  /// </summary>
  private LayoutImageButton                               m_GachaButton_Once_LayoutImageButton;
  private LayoutImageButton                               m_GachaButton_Multi_LayoutImageButton;
  /// <summary>
  /// Button backgrounds whose frame follows the draw kind: kind % 20 for the single draw and that
  /// plus 20 for the ten-draw, so kind 7 gives frames 7 and 27.
  /// </summary>
  private LayoutImageView                                 m_GachaButton_Once_LayoutImageView;
  private LayoutImageView                                 m_GachaButton_Multi_LayoutImageView;
  /// <summary>
  /// Cost icons. SetDisp shows the draw item's own icon frame, frame 2 of the item icon texture for
  /// stones, or disables the icon when neither price applies.
  /// </summary>
  private LayoutImageView                                 m_GachaButton_Once_Icon_LayoutImageView;
  private LayoutImageView                                 m_GachaButton_Multi_Icon_LayoutImageView;

  /// <summary>
  /// Note windows above each button, created hidden. Step 20 of the button sequence decides whether
  /// each one shows first-sale prices, a stamp bonus, the draw's own button text, or nothing.
  /// </summary>
  private LayoutAbsolute                                  m_GachaInfoWindow_Once_Root;
  private LayoutAbsolute                                  m_GachaInfoWindow_Multi_Root;
  private LayoutTextView                                  m_GachaInfoWindow_Once_LayoutTextView;
  private LayoutTextView                                  m_GachaInfoWindow_Multi_LayoutTextView;
  /// <summary>
  /// Bonus multipliers read from the two stamp cards. ContMain resets all four to 1 and recomputes
  /// them at the start of every displayed frame, so a bonus period that has ended is dropped on the
  /// next frame; they only reach the notes when step 20 runs.
  /// </summary>
  private int                                             m_GachaInfoWindow_Once_Nomal_BonusRate = 1;
  private int                                             m_GachaInfoWindow_Once_Event_BonusRate = 1;
  private int                                             m_GachaInfoWindow_Multi_Nomal_BonusRate = 1;
  private int                                             m_GachaInfoWindow_Multi_Event_BonusRate = 1;

  /// <summary>
  /// Owned-item panel on panel B. Step 20 shows it when either GetGachaCount call with type 1 gives
  /// zero or more, and SetDisp fills its icon, name and owned count.
  /// </summary>
  private LayoutAbsolute                                  m_GachaItem_Root;
  private LayoutTextView                                  m_GachaItem_Name;
  private LayoutTextView                                  m_GachaItem_Count;
  private LayoutImageView                                 m_GachaItem_Icon;

  /// <summary>
  /// Four parallel arrays with one element per tab slot. Slot n always shows draw n of
  /// m_WorkData.m_GachaList, so a list longer than the slot count gets tabs only for its first
  /// entries.
  /// </summary>
  private LayoutAbsolute[]                                m_Tab_Root;
  private LayoutImageButton[]                             m_Tab_LayoutImageButton;
  private LayoutImageView[]                               m_Tab_LayoutImageView;
  private LayoutSwfView[]                                 m_Tab_LayoutSwfView;

  /// <summary>
  /// Banner tap target, created disabled. ContMain enables it only after a banner intro has
  /// finished, and a tab change disables it again until the next banner's intro ends.
  /// </summary>
  private LayoutImageButton                               m_Banner_LayoutImageButton;
  /// <summary>
  /// Textures gathered by the banner loader in ContMain. The swap step looks an entry up by tab
  /// index with GetItem and waits while it is missing or has no texture.
  /// </summary>
  private LayoutUvTextureData                             m_Banner_LayoutUvTextureData;
  /// <summary>
  /// Index of the next banner to fetch, or -1 when there is nothing left to fetch.
  /// </summary>
  private int                                             m_Banner_LoadStep              = -1;
  /// <summary>
  /// Banner animation. Its custom play step is 0 while a new banner may be swapped in and 1 while
  /// the intro of a swapped-in banner is playing.
  /// </summary>
  private LayoutSwfView                                   m_Banner_LayoutSwfView;
  /// <summary>
  /// Tab index whose banner is on screen, or -1 for none. m_Banner_ViewIndexReq holds the tab
  /// wanted next; ContMain swaps only when the two differ and the wanted index is 0 or more.
  /// </summary>
  private int                                             m_Banner_ViewIndex             = -1;
  private int                                             m_Banner_ViewIndexReq          = -1;
  /// <summary>
  /// Load in progress for the banner at m_Banner_LoadStep, or null between loads and after loading
  /// has finished.
  /// </summary>
  private DataReferenceAssetBundle.LoadItem               m_Banner_AssetBundle_LoadItem;

  /// <summary>
  /// Character animation on the "chara" node of the base layout, started by SetDisp_Chara.
  /// </summary>
  private LayoutSwfView                                   m_Chara_LayoutSwfView;
  /// <summary>
  /// Frames left before the character animation is stopped, counted down once per displayed frame,
  /// or -1 when no countdown runs.
  /// </summary>
  private int                                             m_Chara_Flag                   = -1;

  /// <summary>
  /// Current showcase entry, or -1 before the first one. m_Attention_Index_Req holds an entry
  /// requested by a dot and -1 when there is none.
  /// </summary>
  private int                                             m_Attention_Index              = -1;
  /// <summary>
  /// Entry count of the showcase list for the tab in m_Attention_Data_Index, or 0 when that tab has
  /// none. It is the dot count passed to SetDisp_GuideItem.
  /// </summary>
  private int                                             m_Attention_IndexMax           = -1;
  private int                                             m_Attention_Index_Req          = -1;
  /// <summary>
  /// Set by SetDisp_AssetBundleEndRequest. It keeps the idle branch from starting an entry and
  /// makes step 2 cut a running entry short. Only InitSetFinishClear clears it, so once set the
  /// showcase stays idle until the page is rebuilt.
  /// </summary>
  private bool                                            m_Attention_Index_EndReq       = false;

  /// <summary>
  /// Tab whose showcase list the current entry was taken from, or -1 when the showcase has nothing
  /// to play.
  /// </summary>
  private int                                             m_Attention_Data_Index         = -1;

  /// <summary>
  /// Negative values count up one per frame to delay the next showcase entry.
  /// </summary>
  private int                                             m_Attention_Request            = -1;
  /// <summary>
  /// -1 is idle, 0 prepares the model, 1 waits for it, and 2 plays the timed entry.
  /// </summary>
  private int                                             m_Attention_Step               = -1;
  /// <summary>
  /// Reward of the current entry, made at step 0 and passed both to the model view and, at frame
  /// 55, to SetDisp_Attention.
  /// </summary>
  private LayoutParam_Reward                              m_Attention_Reward;
  /// <summary>
  /// Set by the full-screen "next" button and cleared at the end of every displayed frame, so a
  /// press lives for at most one ContMain call.
  /// </summary>
  private bool                                            m_Attention_Skip_Req;

  /// <summary>
  /// Weapon and item roots on the "attention" layout, i.e. panel A. SetDisp_Attention enables
  /// exactly one of the two per entry.
  /// </summary>
  private LayoutAbsolute                                  m_Attention_Weapon_Root;
  private LayoutAbsolute                                  m_Attention_Item_Root;
  /// <summary>
  /// Full-screen "next" button on panel B, created disabled and with no tap sound. It is enabled
  /// once the model is ready at step 1 and disabled whenever an entry ends, normally or cut short.
  /// </summary>
  private LayoutImageButton                               m_Attention_Skip_LayoutImageButton;
  /// <summary>
  /// Weapon detail parts on panel A, all filled by SetDisp_Attention from the reward's weapon
  /// parameters.
  /// </summary>
  private LayoutImageView                                 m_Attention_Weapon_Bg_LayoutImageView;
  private LayoutTextView                                  m_Attention_Weapon_SkillInfo_LayoutTextView;
  private LayoutTextView                                  m_Attention_Weapon_SkillName_LayoutTextView;
  private LayoutTextView                                  m_Attention_Weapon_Recover_LayoutTextView;
  private LayoutTextView                                  m_Attention_Weapon_Defence_LayoutTextView;
  private LayoutTextView                                  m_Attention_Weapon_Attack_LayoutTextView;
  private LayoutTextView                                  m_Attention_Weapon_Hp_LayoutTextView;
  private LayoutTextView                                  m_Attention_Weapon_Cost_LayoutTextView;
  private LayoutTextView                                  m_Attention_Weapon_Annotation_LayoutTextView;
  private LayoutImageView                                 m_Attention_Weapon_SkillIcon_LayoutImageView;
  private LayoutTextView                                  m_Attention_Weapon_WeaponName_LayoutTextView;
  private LayoutImageView                                 m_Attention_Weapon_Rare_LayoutImageView;
  private LayoutImageView                                 m_Attention_Weapon_WeaponKind_LayoutImageView;

  /// <summary>
  /// Item detail parts on panel A, filled by SetDisp_Attention when the reward has no weapon
  /// parameters.
  /// </summary>
  private LayoutTextView                                  m_Attention_Item_ItemName_LayoutTextView;
  private LayoutTextView                                  m_Attention_Item_Info_LayoutTextView;
  private LayoutImageView                                 m_Attention_Item_Icon_LayoutImageView;

  /// <summary>
  /// Note shown with weapon entries only. SetDisp_Attention sets its text and keeps its image
  /// disabled.
  /// </summary>
  private LayoutAbsolute                                  m_Attention_CastInfo_Root;
  private LayoutTextView                                  m_Attention_CastInfo_LayoutTextView;
  private LayoutImageView                                 m_Attention_CastInfo_LayoutImageView;

  /// <summary>
  /// Pickup logos on the mask layout, large for weapons and small for every other reward kind. Both
  /// are disabled whenever an entry ends or is cut short.
  /// </summary>
  private LayoutSwfView                                   m_Attention_Weapon_Pickup_LayoutSwfView;
  private LayoutSwfView                                   m_Attention_Item_Pickup_LayoutSwfView;
  /// <summary>
  /// While false, the idle showcase keeps waiting and starts no new entry. It is set from outside
  /// through SetDisp_AttentionAnimeFlag and has no effect on an entry that is already running.
  /// </summary>
  private bool                                            m_Attention_AnimeFlag          = true;

  /// <summary>
  /// Nineteen page dots on the mask layout. InitStart creates them hidden, and only
  /// SetDisp_GuideItem changes them afterwards.
  /// </summary>
  private LayoutImageView[]                               m_GuideItem_LayoutImageView;
  /// <summary>
  /// Shift applied by SetDisp_GuideItem to centre the dots. Dot presses use it to get back the
  /// entry index.
  /// </summary>
  private int                                             m_GuideItem_CenteringAdd       = 0;

  /// <summary>
  /// Stamp card buttons with their notice marks. SetDisp enables a card button when its stamp data
  /// exists and plays its mark only when a reward notice is pending.
  /// </summary>
  private LayoutImageButton                               m_Stamp_Nomal_LayoutImageButton;
  private LayoutSwfView                                   m_Stamp_Nomal_Notice_LayoutSwfView;
  private LayoutImageButton                               m_Stamp_Event_LayoutImageButton;
  private LayoutSwfView                                   m_Stamp_Event_Notice_LayoutSwfView;

  /// <summary>
  /// Opens the enhance screen through cbButtonWeapon; SetDisp enables it each time the page is
  /// shown.
  /// </summary>
  private LayoutImageButton                               m_Enhance_LayoutImageButton;

  /// <summary>
  /// Free and paid stone balance panel on panel B, shown by SetDisp only for a draw with m_PayFlag
  /// set and no draw item.
  /// </summary>
  private LayoutAbsolute                                  m_PayMagicStone_Root;
  private LayoutTextView                                  m_PayMagicStone_FreeName_LayoutTextView;
  private LayoutTextView                                  m_PayMagicStone_PayName_LayoutTextView;
  private LayoutTextView                                  m_PayMagicStone_FreeCount_LayoutTextView;
  private LayoutTextView                                  m_PayMagicStone_PayCount_LayoutTextView;

  // 構築・消滅系

  public GachaLayoutDataViewRoot(GachaTool.GachaWorkData a_workdata, IGachaLayoutDataViewRoot a_callback, Render2DManager.eLayer a_layer, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager) {
    // ワークデータのセット。
    m_WorkData = a_workdata;

    // 変数のクリア。
    InitSetFinishClear();

    // タッチ管理を作る。
    m_LayoutScreen = new LayoutScreen(GetType().FullName, a_touchmanager);

    // レイヤーのセット。
    m_LayoutScreen.SetLayer(Render2DManager.eLayer.UNDER, (Render2DManager.eLayer)((int)a_layer + 2));
    // Both extra layers sit one above the base layer. The mask layer, the header parts and the
    // layer given to them sit two above it, so the header parts draw over both extra panels.
    m_LayoutScreen.SetLayer_Additional_A((Render2DManager.eLayer)((int)a_layer + 1));
    m_LayoutScreen.SetLayer_Additional_B((Render2DManager.eLayer)((int)a_layer + 1));

    // コールバックをセット。
    m_CallBack = a_callback;

    // レイアウトアイテムコレクターのセット。
    m_LayoutScreen.SetLayoutItemCollector(a_layoutitemcollector, CollectorEventCallBack);

    // リターンボタン。
    m_LayoutData_ReturnButton = null;
    // Each header part gets the same work data, callback, collector and touch manager as this
    // page, and draws on layer +2 together with the mask layout.
    m_LayoutData_ReturnButton = new LayoutDataReturnButton(a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer + 2), a_layoutitemcollector, a_touchmanager, LayoutDataReturnButton.ButtonType.Back, s_MyClassName);
    // The sub-layout is attached to the named anchor of the "mask" layout; InitStart later creates
    // a LayoutAbsolute for the same anchor, which SetDisp enables.
    m_LayoutScreen.AddSubLayout(false, m_LayoutData_ReturnButton, null, "mask", "btn_comonn_hd_bt_back");

    // 魔法石の装飾。
    m_LayoutData_MagicStoneCount = new LayoutDataResourceCount(a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer + 2), a_layoutitemcollector, a_touchmanager, s_MyClassName + ".MagicStone");
    m_LayoutScreen.AddSubLayout(false, m_LayoutData_MagicStoneCount, null, "mask", "common_hd_res_ryu");

    // ウェポンカウントの装飾。
    m_LayoutData_WeaponCount = new LayoutDataWeaponCount(a_workdata, a_callback, (Render2DManager.eLayer)((int)a_layer + 2), a_layoutitemcollector, a_touchmanager, s_MyClassName + ".WeaponCount");
    m_LayoutScreen.AddSubLayout(false, m_LayoutData_WeaponCount, null, "mask", "common_hd_capa");

    // モデルデータを作る。
    m_ModelData_View = new GachaModelDataView();
  }

  // 変数のクリア。
  private void InitSetFinishClear() {
    // Also used by InitStart and SetFinish, so every part is released and reset before the page is
    // built again.
    m_Data_ListIndex = -1;

    // パーツ。
    InstanceDeleter.SetFinish(ref m_ConnectPoint_ReturnButton_LayoutAbsolute);
    InstanceDeleter.SetFinish(ref m_ConnectPoint_MagicStoneCount_LayoutAbsolute);
    InstanceDeleter.SetFinish(ref m_ConnectPoint_WeaponCount_LayoutAbsolute);

    InstanceDeleter.SetFinish(ref m_Bg_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Skip_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_Skip_LayoutImageView);

    // Step -1 stops the button sequence, so ContMain stops touching the button parts that are
    // released right after.
    m_GachaButton_Step = -1;
    InstanceDeleter.SetFinish(ref m_GachaButton_Once_Root);
    InstanceDeleter.SetFinish(ref m_GachaButton_Multi_Root);
    InstanceDeleter.SetFinish(ref m_GachaButton_Once_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_GachaButton_Multi_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_GachaButton_Once_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_GachaButton_Multi_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_GachaButton_Once_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_GachaButton_Multi_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_GachaButton_Once_Icon_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_GachaButton_Multi_Icon_LayoutImageView);

    InstanceDeleter.SetFinish(ref m_GachaInfoWindow_Once_Root);
    InstanceDeleter.SetFinish(ref m_GachaInfoWindow_Multi_Root);
    InstanceDeleter.SetFinish(ref m_GachaInfoWindow_Once_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_GachaInfoWindow_Multi_LayoutTextView);
    // The bonus rates return to 1, which means no bonus, until ContMain reads the stamp cards
    // again.
    m_GachaInfoWindow_Once_Nomal_BonusRate = 1;
    m_GachaInfoWindow_Once_Event_BonusRate = 1;
    m_GachaInfoWindow_Multi_Nomal_BonusRate = 1;
    m_GachaInfoWindow_Multi_Event_BonusRate = 1;

    InstanceDeleter.SetFinish(ref m_GachaItem_Root);
    InstanceDeleter.SetFinish(ref m_GachaItem_Name);
    InstanceDeleter.SetFinish(ref m_GachaItem_Count);
    InstanceDeleter.SetFinish(ref m_GachaItem_Icon);

    // The tab arrays are released as whole arrays; InitStart allocates fresh five-slot arrays.
    InstanceDeleter.SetFinish(ref m_Tab_Root);
    InstanceDeleter.SetFinish(ref m_Tab_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_Tab_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Tab_LayoutSwfView);

    InstanceDeleter.SetFinish(ref m_Banner_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_Banner_LayoutUvTextureData);
    // Banner loading stops here, and only InitStart restarts it at index 0; both banner indices go
    // back to -1, so nothing is shown until a tab is requested.
    m_Banner_LoadStep = -1;
    m_Banner_LayoutSwfView = null;
    m_Banner_ViewIndex = -1;
    m_Banner_ViewIndexReq = -1;

    InstanceDeleter.SetFinish(ref m_Chara_LayoutSwfView);
    m_Chara_Flag = -1;

    // Every showcase counter returns to its idle value, so the next displayed frame starts in the
    // idle branch.
    m_Attention_Index = -1;
    m_Attention_IndexMax = -1;
    m_Attention_Data_Index = -1;
    m_Attention_Request = -1;
    m_Attention_Step = -1;
    m_Attention_Reward = null;
    m_Attention_Skip_Req = false;
    m_Attention_Index_EndReq = false;
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Root);
    InstanceDeleter.SetFinish(ref m_Attention_Item_Root);
    InstanceDeleter.SetFinish(ref m_Attention_Skip_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Bg_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_SkillInfo_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_SkillName_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Recover_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Defence_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Attack_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Hp_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Cost_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Annotation_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_SkillIcon_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_WeaponName_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Rare_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_WeaponKind_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Attention_Item_ItemName_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Item_Info_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_Item_Icon_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Attention_CastInfo_Root);
    InstanceDeleter.SetFinish(ref m_Attention_CastInfo_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_Attention_CastInfo_LayoutImageView);
    InstanceDeleter.SetFinish(ref m_Attention_Weapon_Pickup_LayoutSwfView);
    InstanceDeleter.SetFinish(ref m_Attention_Item_Pickup_LayoutSwfView);
    // The animation flag returns to true, so a rebuilt page may start the showcase without an
    // outside call.
    m_Attention_AnimeFlag = true;

    InstanceDeleter.SetFinish(ref m_GuideItem_LayoutImageView);
    m_GuideItem_CenteringAdd = 0;

    InstanceDeleter.SetFinish(ref m_Stamp_Nomal_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_Stamp_Nomal_Notice_LayoutSwfView);
    InstanceDeleter.SetFinish(ref m_Stamp_Event_LayoutImageButton);
    InstanceDeleter.SetFinish(ref m_Stamp_Event_Notice_LayoutSwfView);

    InstanceDeleter.SetFinish(ref m_Enhance_LayoutImageButton);

    InstanceDeleter.SetFinish(ref m_PayMagicStone_Root);
    InstanceDeleter.SetFinish(ref m_PayMagicStone_FreeName_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_PayMagicStone_PayName_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_PayMagicStone_FreeCount_LayoutTextView);
    InstanceDeleter.SetFinish(ref m_PayMagicStone_PayCount_LayoutTextView);
  }

  // バックスクリーンの参照を契約する。
  public LayoutScreen GetLayoutScreen() {
    // Returns the screen created in the constructor; this class uses that same instance until
    // SetFinish.
    return m_LayoutScreen;
  }

  // 破棄する。
  public void SetFinish() {
    // タッチ管理の破棄。
    m_LayoutScreen.SetFinish();

    // 変数のクリア。
    InitSetFinishClear();

    // モデルデータを破棄する。
    m_ModelData_View.SetFinishAll();
  }

  // 入力を中断する。
  public void SetInput(bool a_flag) {
    // Passes the input switch to the screen, which owns every button created on it.
    m_LayoutScreen.SetInput(a_flag);
  }

  // Disable中まで入力を可能にする。
  public void SetMustDisableEvent(bool a_flag) {
    // タッチ回避レイアウトをセット。
    m_LayoutScreen.SetMustDisableEvent(a_flag);
  }


  // 初期化開始
  public void InitStart() {
    // 変数のクリア。
    InitSetFinishClear();

    // 起動時画面を作成。
    m_LayoutScreen.InitStart("gacha2_bg_off_layout"
      , new String[] { "gacha2_pack" }
      , new String[] { "gacha2_pack_uvlist" }
      , LayoutScreen.GuiType.Off
    );

    // ガチャ情報画面を作成。
    m_LayoutScreen.AddAdditional_A_Layout("gacha2_att_off_layout"
      , new String[] { "gacha2_pack", "common_unit_pack" }
      , new String[] { "gacha2_pack_uvlist", "common_unit_pack_uvlist" }
      , "attention"
      , LayoutScreen.GuiType.On
    );

    // 汎用画面を作成。
    m_LayoutScreen.AddAdditional_B_Layout("gacha2_btn_off_layout"
      , new String[] { "gacha2_pack" }
      , new String[] { "gacha2_pack_uvlist" }
      , "button"
      , LayoutScreen.GuiType.Off
    );

    // スクロールレイアウトを追加。
    m_LayoutScreen.AddScrollSubLayout("gacha2_off_layout"
      , new String[] { "gacha2_pack" }
      , new String[] { "gacha2_pack_uvlist" }
      , null
      , "mask"
      , LayoutScreen.GuiType.Off
      , -1
    );

    // 開閉アニメをセット。
    m_LayoutScreen.CreateOpenCloseAnime("gacha2_bg_on_layout"
      , "gacha2_bg_off_layout"
      , "gacha2_on_layout"
      , "gacha2_off_layout"
    );
    // Panel A and panel B each get their own open and close animation; ContMain opens and closes
    // them apart from the page-wide animation set just above.
    m_LayoutScreen.CreateOpenCloseAnime_Additional_A("gacha2_att_on_layout"
      , "gacha2_att_off_layout"
    );
    m_LayoutScreen.CreateOpenCloseAnime_Additional_B("gacha2_btn_on_layout"
      , "gacha2_btn_off_layout"
    );

    // ガチャページを登録する。
    m_LayoutScreen.RegToLayoutItemCollector(s_MyClassName);


    // メンバー変数の初期化。
    m_Data_ListIndex = -1;

    // リターンボタン。
    m_ConnectPoint_ReturnButton_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "btn_comonn_hd_bt_back", true);
    m_ConnectPoint_MagicStoneCount_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_res_ryu", true);
    m_ConnectPoint_WeaponCount_LayoutAbsolute = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "common_hd_capa", true);

    // The background hangs on the base layout with no parent, so it is not tied to panel A or
    // panel B.
    m_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView(null, null, null, "bg_gacha", true);
    // The skip tap plays the tab sound and calls cbButtonSkip, which only asks the owner to flip
    // the setting.
    m_Skip_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_gacha_skip", "btn", true, cbButtonSkip, new CallBackSoundData(ComSound.eSeList.TAB), "SKIP");
    m_Skip_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("mask", null, "btn_gacha_skip", "parts_gacha_skip_check", false);

    // The button sequence stays off until SetDisp_SetOpenAnime or a tab tap sets it to 0.
    m_GachaButton_Step = -1;
    m_GachaButton_Once_Root = m_LayoutScreen.CreateLayoutAbsolute("button", null, null, "btn_gacha_01", true);
    m_GachaButton_Multi_Root = m_LayoutScreen.CreateLayoutAbsolute("button", null, null, "btn_gacha_02", true);
    m_GachaButton_Once_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "btn_gacha_01", "tx_gh_use_item_01", true);
    m_GachaButton_Multi_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "btn_gacha_02", "tx_gh_use_item_02", true);
    // Taps on the two draw buttons go to cbButtonGachaOnce and cbButtonGachaMulti, which send
    // Req_Gacha only while panel B is open.
    m_GachaButton_Once_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("button", null, "btn_gacha_01", "btn", true, cbButtonGachaOnce, new CallBackSoundData(ComSound.eSeList.YES), "GACHAONCE");
    m_GachaButton_Multi_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("button", null, "btn_gacha_02", "btn", true, cbButtonGachaMulti, new CallBackSoundData(ComSound.eSeList.YES), "GACHAMULTI");
    m_GachaButton_Once_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("button", null, "btn_gacha_01", "parts_gacha_01", true);
    m_GachaButton_Multi_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("button", null, "btn_gacha_02", "parts_gacha_02", true);
    // Both cost icons start with the same image; SetDisp replaces or hides them for the shown
    // draw.
    m_GachaButton_Once_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("button", null, "btn_gacha_01", "parts_gh_own_ico1", true);
    m_GachaButton_Multi_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("button", null, "btn_gacha_02", "parts_gh_own_ico1", true);

    // The note windows are the "gc_txt_l" and "gc_txt_r" nodes of panel B and start hidden until
    // step 20.
    m_GachaInfoWindow_Once_Root = m_LayoutScreen.CreateLayoutAbsolute("button", null, null, "gc_txt_l", false);
    m_GachaInfoWindow_Multi_Root = m_LayoutScreen.CreateLayoutAbsolute("button", null, null, "gc_txt_r", false);
    m_GachaInfoWindow_Once_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "gc_txt_l", "tx_gacha2_gctxt_l", true);
    m_GachaInfoWindow_Multi_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "gc_txt_r", "tx_gacha2_gctxt_r", true);
    m_GachaInfoWindow_Once_Nomal_BonusRate = 1;
    m_GachaInfoWindow_Once_Event_BonusRate = 1;
    m_GachaInfoWindow_Multi_Nomal_BonusRate = 1;
    m_GachaInfoWindow_Multi_Event_BonusRate = 1;

    // The owned-item panel starts hidden and is shown by step 20 of the button sequence.
    m_GachaItem_Root = m_LayoutScreen.CreateLayoutAbsolute("button", null, null, "item_count", false);
    m_GachaItem_Name = m_LayoutScreen.CreateLayoutTextView("button", null, "item_count", "tx_gh_item_name", true);
    m_GachaItem_Count = m_LayoutScreen.CreateLayoutTextView("button", null, "item_count", "tx_gh_item_count", true);
    m_GachaItem_Icon = m_LayoutScreen.CreateLayoutImageView("button", null, "item_count", "ico_gh_item_ico", true);

    // Five tab slots, named btn_gacha_kind_00 to _04.
    m_Tab_Root = new LayoutAbsolute[5];
    for (int loop = 0; loop < m_Tab_Root.Length; loop++) {
      m_Tab_Root[loop] = m_LayoutScreen.CreateLayoutAbsolute("mask", null, null, "btn_gacha_kind_" + loop.ToString("d2"), true);
    }
    // The button, image and highlight arrays take their size from m_Tab_Root, so changing the slot
    // count there changes all four arrays.
    m_Tab_LayoutImageButton = new LayoutImageButton[m_Tab_Root.Length];
    BaseUIC.UICEventerCall[] a_tab_callback_list = {
        cbButtonSelectTab00, cbButtonSelectTab01, cbButtonSelectTab02, cbButtonSelectTab03, cbButtonSelectTab04, cbButtonSelectTab05
      };
    // Slot n's button calls the n-th entry of the callback list and is named "TAB_" plus n, so
    // each tab reports its own slot number to cbButtonSelectTab.
    for (int loop = 0; loop < m_Tab_LayoutImageButton.Length; loop++) {
      m_Tab_LayoutImageButton[loop] = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_gacha_kind_" + loop.ToString("d2"), "btn", true, a_tab_callback_list[loop], new CallBackSoundData(ComSound.eSeList.YES), "TAB_" + loop.ToString());
    }
    m_Tab_LayoutImageView = new LayoutImageView[m_Tab_Root.Length];
    for (int loop = 0; loop < m_Tab_LayoutImageView.Length; loop++) {
      m_Tab_LayoutImageView[loop] = m_LayoutScreen.CreateLayoutImageView("mask", null, "btn_gacha_kind_" + loop.ToString("d2"), "parts_gacha_kind", true);
    }
    m_Tab_LayoutSwfView = new LayoutSwfView[m_Tab_Root.Length];
    // Each slot gets a highlight animation looping over labels 0..1, created hidden; SetDisp
    // enables and plays only the selected tab's.
    for (int loop = 0; loop < m_Tab_LayoutSwfView.Length; loop++) {
      m_Tab_LayoutSwfView[loop] = m_LayoutScreen.CreateLayoutSwfView(
                                                    "mask",
                                                    null,
                                                    "btn_gacha_kind_" + loop.ToString("d2"),
                                                    "gacha2_btn_active",
                                                    "GACHA2_BTN_ACTIVE",
                                                    false,
                                                    typeof(gacha2_anm_data.eGACHA2_ANM_DATA),
                                                    gacha2_anm_data.AnmList,
                                                    sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK
                                                  );
      // 再生モード。
      m_Tab_LayoutSwfView[loop].SetLabel_Loop(0, 1);
    }


    // The banner button starts disabled; ContMain enables it once a banner intro has finished.
    m_Banner_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_banner", "btn", false, cbButtonBanner, new CallBackSoundData(ComSound.eSeList.YES), "BANNER");
    m_Banner_LayoutUvTextureData = new LayoutUvTextureData();
    // Banner loading starts at draw 0 as soon as the page is built and fetches one banner per
    // index, in list order.
    m_Banner_LoadStep = 0;
    m_Banner_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(
                                                    "mask",
                                                    null,
                                                    null,
                                                    "gacha2_banner",
                                                    "GACHA2_BANNER",
                                                    false,
                                                    typeof(gacha2_anm_data.eGACHA2_ANM_DATA),
                                                    gacha2_anm_data.AnmList,
                                                    sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK
                                                  );
    // 再生モード。
    m_Banner_LayoutSwfView.SetLabel_Once(0, 1);
    // Labels 0..1 are the intro played once on each swap, and labels 2..3 the loop played after
    // it.
    m_Banner_LayoutSwfView.SetLabel_Loop(2, 3);
    // Step 0 lets ContMain swap in the first banner once a tab is requested and its texture is
    // loaded.
    m_Banner_LayoutSwfView.SetCustomPlayStep(0);
    m_Banner_ViewIndex = -1;
    m_Banner_ViewIndexReq = -1;

    // The character hangs on the "chara" node of the base layout and uses the IMAGE_ID_TERMINAL
    // sprite data, not the gacha sprite pack used by the other animations.
    m_Chara_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(
                                                    null,
                                                    null,
                                                    "chara",
                                                    "chr013",
                                                    "KAIWA_CHR005A",
                                                    false,
                                                    typeof(kaiwa_anm_data.eKAIWA_ANM_DATA),
                                                    kaiwa_anm_data.AnmList,
                                                    sprite_data.eSPRITE_DATA.IMAGE_ID_TERMINAL
                                                  );
    // 再生モード。
    m_Chara_LayoutSwfView.SetLabel_Once(4, 5);
    // SetDisp_Chara plays labels 4..5 once, and ContMain ends the countdown with Play_Stop, for
    // which labels 2..3 are set here.
    m_Chara_LayoutSwfView.SetLabel_Stop(2, 3);
    // No countdown runs until SetDisp_Chara sets it.
    m_Chara_Flag = -1;

    // ガチャドリーム（天井）アイテム解説メンバー。
    m_Attention_Index = -1;
    m_Attention_IndexMax = -1;
    m_Attention_Data_Index = -1;
    m_Attention_Request = -1;
    m_Attention_Step = -1;
    m_Attention_Reward = null;
    m_Attention_Skip_Req = false;
    // The weapon and item roots hang on the "attention" layout, panel A, so they appear with its
    // open animation at frame 55 of an entry.
    m_Attention_Weapon_Root = m_LayoutScreen.CreateLayoutAbsolute("attention", null, null, "set_gacha_status", true);
    m_Attention_Item_Root = m_LayoutScreen.CreateLayoutAbsolute("attention", null, null, "set_gacha_status_item", true);
    // The showcase "next" button hangs on panel B with no tap sound and starts disabled.
    m_Attention_Skip_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("button", null, "btn_screen_next", "btn", false, cbButtonAttentionSkip, null, "ATTENTIONSKIP");
    m_Attention_Weapon_Bg_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("attention", null, "set_gacha_status", "parts_gh_fr_wp2", true);
    m_Attention_Weapon_SkillInfo_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_skill_dtl", true);
    // Only the skill description text view has wrap mode and GUI mode switched on.
    m_Attention_Weapon_SkillInfo_LayoutTextView.SetWrapMode(true);
    m_Attention_Weapon_SkillInfo_LayoutTextView.SetGuiMode(true);
    m_Attention_Weapon_SkillName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_skill_name", true);
    m_Attention_Weapon_Recover_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_rec", true);
    m_Attention_Weapon_Defence_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_def", true);
    m_Attention_Weapon_Attack_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_atk", true);
    m_Attention_Weapon_Hp_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_vit", true);
    m_Attention_Weapon_Cost_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_cost", true);
    m_Attention_Weapon_Annotation_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_max", true);
    m_Attention_Weapon_SkillIcon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("attention", null, "set_gacha_status", "icon_common_unit_skill", true);
    m_Attention_Weapon_WeaponName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status", "tx_aegis_name", true);
    m_Attention_Weapon_Rare_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("attention", null, "set_gacha_status", "gh_result_rare", true);
    m_Attention_Weapon_WeaponKind_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("attention", null, "set_gacha_status", "icon_common_unit_kind_sword", true);
    m_Attention_Item_ItemName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status_item", "tx_item_name", true);
    m_Attention_Item_Info_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_status_item", "tx_item_dtl", true);
    m_Attention_Item_Icon_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("attention", null, "set_gacha_status_item", "icon_common_unit_kind_sword", true);
    // The cast note starts hidden; SetDisp_Attention shows it for weapon entries.
    m_Attention_CastInfo_Root = m_LayoutScreen.CreateLayoutAbsolute("attention", null, null, "set_gacha_aegis_cast", false);
    m_Attention_CastInfo_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("attention", null, "set_gacha_aegis_cast", "tx_gacha_aegis_cast", true);
    m_Attention_CastInfo_LayoutImageView = m_LayoutScreen.CreateLayoutImageView("attention", null, "set_gacha_aegis_cast", "parts_gh_fr_item", true);
    m_Attention_Weapon_Pickup_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(
                                                    "mask",
                                                    null,
                                                    null,
                                                    "gacha2_pickup_logo",
                                                    "GACHA2_PICKUP_LOGO",
                                                    false,
                                                    typeof(gacha2_anm_data.eGACHA2_ANM_DATA),
                                                    gacha2_anm_data.AnmList,
                                                    sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK
                                                  );
    // Each logo plays labels 0..1 once, started at frame 55 of a flagged entry.
    m_Attention_Weapon_Pickup_LayoutSwfView.SetLabel_Once(0, 1);
    m_Attention_Item_Pickup_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(
                                                    "mask",
                                                    null,
                                                    null,
                                                    "gacha2_pickup_logo_s",
                                                    "GACHA2_PICKUP_LOGO_S",
                                                    false,
                                                    typeof(gacha2_anm_data.eGACHA2_ANM_DATA),
                                                    gacha2_anm_data.AnmList,
                                                    sprite_data.eSPRITE_DATA.IMAGE_ID_GACHA2_SWF_PACK
                                                  );
    m_Attention_Item_Pickup_LayoutSwfView.SetLabel_Once(0, 1);
    m_Attention_AnimeFlag = true;

    // Stamp buttons start disabled; SetDisp enables each when its stamp data exists.
    m_Stamp_Nomal_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_gh_stamp_1", "btn", false, cbButtonStampNomal, new CallBackSoundData(ComSound.eSeList.YES), "STAMP_NOMAL");
    m_Stamp_Nomal_Notice_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(
                                                    "mask",
                                                    null,
                                                    "btn_gh_stamp_1",
                                                    "common_mark_notice_l_1",
                                                    "COMMON_MARK_NOTICE_L",
                                                    false,
                                                    typeof(common_mark_anm_data.eCOMMON_MARK_ANM_DATA),
                                                    common_mark_anm_data.AnmList,
                                                    sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_MARK_SWF_PACK
                                                  );
    // 再生モード。
    m_Stamp_Nomal_Notice_LayoutSwfView.SetLabel_Loop(0, 1);
    // Notice marks start looping but hidden. SetDisp enables them only when a reward notice is
    // pending.
    m_Stamp_Nomal_Notice_LayoutSwfView.Play_Loop();
    m_Stamp_Nomal_Notice_LayoutSwfView.SetEnable(false);
    // リプレイスをクリア。
    m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, -1);
    // All six replacement slots start cleared, so nothing is substituted until SetDisp assigns
    // images for a pending reward.
    m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(219, -1);
    m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(220, -1);
    m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(221, -1);
    m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(222, -1);
    m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(223, -1);
    // The event card's button reports to cbButtonStampEvent, which passes false to Req_Stamp.
    m_Stamp_Event_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_gh_stamp_2", "btn", false, cbButtonStampEvent, new CallBackSoundData(ComSound.eSeList.YES), "STAMP_NOMAL");
    m_Stamp_Event_Notice_LayoutSwfView = m_LayoutScreen.CreateLayoutSwfView(
                                                    "mask",
                                                    null,
                                                    "btn_gh_stamp_2",
                                                    "common_mark_notice_l_2",
                                                    "COMMON_MARK_NOTICE_L",
                                                    false,
                                                    typeof(common_mark_anm_data.eCOMMON_MARK_ANM_DATA),
                                                    common_mark_anm_data.AnmList,
                                                    sprite_data.eSPRITE_DATA.IMAGE_ID_COMMON_MARK_SWF_PACK
                                                  );
    // 再生モード。
    m_Stamp_Event_Notice_LayoutSwfView.SetLabel_Loop(0, 1);
    m_Stamp_Event_Notice_LayoutSwfView.Play_Loop();
    m_Stamp_Event_Notice_LayoutSwfView.SetEnable(false);
    // リプレイスをクリア。
    m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, -1);
    m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(219, -1);
    m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(220, -1);
    m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(221, -1);
    m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(222, -1);
    m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(223, -1);

    // The enhance button starts disabled and calls cbButtonWeapon when tapped.
    m_Enhance_LayoutImageButton = m_LayoutScreen.CreateLayoutImageButton("mask", null, "btn_to_wepup", "btn", false, cbButtonWeapon, new CallBackSoundData(ComSound.eSeList.YES), "WEAPON");

    // The stone balance panel starts hidden; SetDisp shows it for paid draws without a draw item.
    m_PayMagicStone_Root = m_LayoutScreen.CreateLayoutAbsolute("button", null, null, "ryu_count", false);
    m_PayMagicStone_FreeName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "ryu_count", "tx_gh_ryu_name_1", true);
    m_PayMagicStone_PayName_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "ryu_count", "tx_gh_ryu_name_2", true);
    m_PayMagicStone_FreeCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "ryu_count", "tx_gh_ryu_count_1", true);
    m_PayMagicStone_PayCount_LayoutTextView = m_LayoutScreen.CreateLayoutTextView("button", null, "ryu_count", "tx_gh_ryu_count_2", true);
    // ガイド画像。
    string[] guide_img_name_list = {
      "gc_page_ic_10_00",
      "gc_page_ic_09_00",
      "gc_page_ic_10_01",
      "gc_page_ic_09_01",
      "gc_page_ic_10_02",
      "gc_page_ic_09_02",
      "gc_page_ic_10_03",
      "gc_page_ic_09_03",
      "gc_page_ic_10_04",
      "gc_page_ic_09_04",
      "gc_page_ic_10_05",
      "gc_page_ic_09_05",
      "gc_page_ic_10_06",
      "gc_page_ic_09_06",
      "gc_page_ic_10_07",
      "gc_page_ic_09_07",
      "gc_page_ic_10_08",
      "gc_page_ic_09_08",
      "gc_page_ic_10_09"
    };
    // The order of the name list matters: SetDisp_GuideItem treats even indices as the ten-slot
    // row and odd indices as the nine-slot row, so moving a name moves a dot to the other row.
    m_GuideItem_LayoutImageView = new LayoutImageView[guide_img_name_list.Length];
    for (int loop = 0; loop < m_GuideItem_LayoutImageView.Length; loop++) {
      // Every dot starts hidden until the first SetDisp_GuideItem call.
      m_GuideItem_LayoutImageView[loop] = m_LayoutScreen.CreateLayoutImageView("mask", null, null, guide_img_name_list[loop], false);
    }
    m_GuideItem_CenteringAdd = 0;
  }

  // 初期化チェック
  public bool IsInitNow() {
    // Reports the screen's start-up state; ContMain's InitNow case ends it with
    // SetContMainState_EndInit.
    return m_LayoutScreen.IsInitNow();
  }

  // 破棄開始
  public void DisableStart(bool a_fadeout, int a_delay_count) {
    // Passes the fade-out flag and delay frame count to the screen; IsDisableNow reports when the
    // close has finished.
    m_LayoutScreen.DisableStart(a_fadeout, a_delay_count);
  }

  // 破棄チェック
  public bool IsDisableNow() {
    return m_LayoutScreen.IsDisableNow();
  }


  // メインでない制御
  public void ContGuiMain() {
    // Per-frame work outside ContMain, handed to the screen unchanged.
    m_LayoutScreen.ContGuiMain();
  }

  // メイン
  public void ContMain(bool a_uic_flag) {
    // The input flag is not used by this page's own logic; it is only passed on to the screen's
    // ContMain at the end.
    bool uic_flag = a_uic_flag;
    // Filled by GetContMainState, true on the first frame of a state.
    bool first_frame = false;

    // メインステートのコンティニュー。
    switch (m_LayoutScreen.GetContMainState(ref first_frame)) {
      // InitNow and DisableNow each end on the second call in that state, because the first call
      // only sees first_frame true.
      case LayoutScreen.ContMainState.InitNow: {
          if (!first_frame) {
            m_LayoutScreen.SetContMainState_EndInit();
          }
        } break;
      case LayoutScreen.ContMainState.DisableNow: {
          if (!first_frame) {
            m_LayoutScreen.SetContMainState_EndDisable();
          }
        } break;
      // Everything this page animates runs here, once per frame while the page is displayed.
      case LayoutScreen.ContMainState.DispNow: {
          // キャラの画像停止。
          if (m_Chara_Flag >= 0) {
            // The countdown starts at 90 and this check runs before the decrement, so the voice is
            // requested on the 11th displayed frame after SetDisp_Chara, unless the stamp window
            // is open at that moment.
            if (m_Chara_Flag == 80 && !m_WorkData.m_IsDisp_GachaStampWindow) {
              m_CallBack.Req_PlaySound(new CallBackSoundData(VillageSoundMain.eSeType.VOICE_GACHA1, true));
            }
            m_Chara_Flag--;
            // The counter reaches 0 on the 90th displayed frame; the animation is stopped and -1
            // ends the countdown.
            if (m_Chara_Flag <= 0) {
              m_Chara_LayoutSwfView.Play_Stop();
              m_Chara_Flag = -1;
            }
          }

          // ボーナス個数を取得しておく。
          m_GachaInfoWindow_Once_Nomal_BonusRate = 1;
          m_GachaInfoWindow_Once_Event_BonusRate = 1;
          m_GachaInfoWindow_Multi_Nomal_BonusRate = 1;
          m_GachaInfoWindow_Multi_Event_BonusRate = 1;
          // A stamp card counts only while GachaTool.TimeRangeCheck accepts its bonus start and
          // end times; rates of 1 or less keep the default 1.
          if (m_WorkData.m_GachaStampData_Nomal != null && GachaTool.TimeRangeCheck(m_WorkData.m_GachaStampData_Nomal.m_Bonus_StartTime, m_WorkData.m_GachaStampData_Nomal.m_Bonus_EndTime)) {
            if (m_WorkData.m_GachaStampData_Nomal.m_Bonus_BonusRate_Once > 1) {
              m_GachaInfoWindow_Once_Nomal_BonusRate = m_WorkData.m_GachaStampData_Nomal.m_Bonus_BonusRate_Once;
            }
            if (m_WorkData.m_GachaStampData_Nomal.m_Bonus_BonusRate_Multi > 1) {
              m_GachaInfoWindow_Multi_Nomal_BonusRate = m_WorkData.m_GachaStampData_Nomal.m_Bonus_BonusRate_Multi;
            }
          }
          // The event card is read the same way, so both cards can give a bonus at once and the
          // notes below then take the event rate.
          if (m_WorkData.m_GachaStampData_Event != null && GachaTool.TimeRangeCheck(m_WorkData.m_GachaStampData_Event.m_Bonus_StartTime, m_WorkData.m_GachaStampData_Event.m_Bonus_EndTime)) {
            if (m_WorkData.m_GachaStampData_Event.m_Bonus_BonusRate_Once > 1) {
              m_GachaInfoWindow_Once_Event_BonusRate = m_WorkData.m_GachaStampData_Event.m_Bonus_BonusRate_Once;
            }
            if (m_WorkData.m_GachaStampData_Event.m_Bonus_BonusRate_Multi > 1) {
              m_GachaInfoWindow_Multi_Event_BonusRate = m_WorkData.m_GachaStampData_Event.m_Bonus_BonusRate_Multi;
            }
          }

          // バナー関連。
          int custom_play_step = m_Banner_LayoutSwfView.GetCustomPlayStep();
          // Swaps happen only between intros: step 0 may start a new banner, and step 1 waits for
          // the running intro to end.
          if (custom_play_step == 0) {
            // バナーのインデックス指定があれば切り替える。
            if (m_Banner_ViewIndex != m_Banner_ViewIndexReq && m_Banner_ViewIndexReq >= 0) {
              // The texture is looked up by tab index, so the swap waits frame after frame until
              // the loader has added one for that index.
              UvData_And_Texture uv_data = m_Banner_LayoutUvTextureData.GetItem(m_Banner_ViewIndexReq);
              if (uv_data != null && uv_data.texture != null) {
                // While the HttpAdrData access check in this condition returns true, no banner is
                // swapped in, and since this is the only place the banner view is enabled, it
                // stays hidden.
                if (!HttpAdrData.ChkAccessApple()) {
                  // The view index is updated first, so this branch runs once per request; a later
                  // request for another tab starts a new swap.
                  m_Banner_ViewIndex = m_Banner_ViewIndexReq;
                  m_Banner_LayoutSwfView.SetEnable(true);
                  // The loaded texture replaces image 1 of the banner animation before the intro
                  // is played.
                  m_Banner_LayoutSwfView.ReplaceImage(uv_data.texture, 1);
                  m_Banner_LayoutSwfView.Play_Once();
                  m_Banner_LayoutSwfView.SetCustomPlayStep(1);
                }
              }
            }
          }
          else if (custom_play_step == 1) {
            // When the intro has stopped, the loop is played and the tap target is enabled, so a
            // banner can be tapped only once it is looping.
            if (!m_Banner_LayoutSwfView.IsPlayAnime()) {
              m_Banner_LayoutSwfView.Play_Loop();
              m_Banner_LayoutSwfView.SetCustomPlayStep(0);
              m_Banner_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            }
          }

          // バナーの順読み込み。
          if (m_Banner_LoadStep >= 0) {
            // One banner is loaded at a time, in draw list order, with m_Banner_LoadStep as the
            // index.
            int load_num = m_Banner_LoadStep;
            // Past the end of the list, loading stops for good; tab changes and SetDisp do not
            // restart it.
            if (load_num < m_WorkData.m_GachaList.Count) {
              bool a_isSecure = false;
              // The base address comes from HttpAdrData with arguments -2 and false, and the file
              // part is appended below.
              String url = HttpAdrData.GetAssetBundleUrl( -2, a_isSecure);
              // The file name is the banner ID padded to four digits, so ID 7 gives
              // "Image/b10007.png".
              url = url + "Image/b1" + m_WorkData.m_GachaList[load_num].m_BannerID.ToString("d4") + ".png";
              // 違ったらクリアしちゃえ。
              if (m_Banner_AssetBundle_LoadItem != null) {
                // A load item whose asset name differs from this address is dropped, so a new one
                // is made for the current index.
                if (m_Banner_AssetBundle_LoadItem.GetAssetName() != url) {
                  m_Banner_AssetBundle_LoadItem = null;
                }
              }
              if (m_Banner_AssetBundle_LoadItem == null) {
                // The banner slot for this index is reset before a fresh load item is made for the
                // same index.
                ComDisp2DMain.Instance.ResetGachaBanner(load_num);
                m_Banner_AssetBundle_LoadItem = new DataReferenceAssetBundle.LoadItem();
                m_Banner_AssetBundle_LoadItem.SetParam_GachaBanner(url, load_num);
              }
              if (m_Banner_AssetBundle_LoadItem != null) {
                // Any result other than None finishes this index. The texture found at the
                // returned list index is registered under that index and the loader moves on; the
                // index is never requested again.
                if (m_Banner_AssetBundle_LoadItem.Get_Result() != DataReferenceAssetBundle.eResult.None) {
                  // The finished load names a sprite list entry; that entry's texture is read from
                  // ComDisp2DMain.ImageLoad and added to the banner textures under the same
                  // number.
                  int sprite_data_listindex = m_Banner_AssetBundle_LoadItem.GetDataListIndex();
                  TextureChain texture_chain = ComDisp2DMain.ImageLoad[sprite_data_listindex].GetTexture();
                  m_Banner_LayoutUvTextureData.AddItem(sprite_data_listindex, texture_chain);
                  m_Banner_AssetBundle_LoadItem = null;
                  m_Banner_LoadStep++;
                }
              }
            }
            else {
              m_Banner_LoadStep = -1;
            }
          }
          else {
            // Once loading has finished, any leftover load item is cleared on every frame.
            m_Banner_AssetBundle_LoadItem = null;
          }

          // 汎用ボタンステップ。
          if (m_GachaButton_Step < 0) {
            // 何もしない。
          }
          else if (m_GachaButton_Step <= 17) {
            // Steps 0 to 17 hide the button parts on every frame; a panel B that is still open is
            // asked to close as soon as no animation runs on it.
            m_GachaButton_Step++;
            if (m_LayoutScreen.OpenCloseAnime_GetFlag_Additional_B()) {
              if (!m_LayoutScreen.OpenCloseAnime_IsAnime_Additional_B()) {
                m_LayoutScreen.OpenCloseAnime_Close_Additional_B(true);
              }
              // Clamp: with panel B still open the counter cannot pass 17, so the panel is never
              // refilled while it is visible.
              if (m_GachaButton_Step > 17) {
                m_GachaButton_Step = 17;
              }
            }
            m_GachaButton_Once_Root.SetEnable(false);
            m_GachaButton_Multi_Root.SetEnable(false);
            m_GachaInfoWindow_Once_Root.SetEnable(false);
            m_GachaInfoWindow_Multi_Root.SetEnable(false);
            m_GachaItem_Root.SetEnable(false);
          }
          else if (m_GachaButton_Step <= 19) {
            // Steps 18 and 19 are two pause frames with panel B closed and its parts hidden.
            m_GachaButton_Step++;
          }
          else if (m_GachaButton_Step == 20) {
            // Step 20 runs once: it fills the notes, shows the owned-item panel if needed and
            // opens panel B, then the sequence rests at 21. Starting from step 0 with panel B
            // already closed, this is the 21st displayed frame.
            m_GachaButton_Step++;
            // Without a valid tab the buttons stay hidden from the earlier steps, but panel B is
            // still opened below.
            if (0 <= m_Data_ListIndex && m_Data_ListIndex < m_WorkData.m_GachaList.Count) {
              GachaTool.GachaListItem gacha_list_item = m_WorkData.m_GachaList[m_Data_ListIndex];
              if (gacha_list_item != null) {
                // ガチャ回数を取得しておく。
                long once_gacha_count = -1;
                long multi_gacha_count = -1;
                if (gacha_list_item != null) {
                  // These type 1 counts only decide whether the owned-item panel is shown.
                  once_gacha_count = gacha_list_item.GetGachaCount(true, 1);
                  multi_gacha_count = gacha_list_item.GetGachaCount(false, 1);
                }

                LayoutAbsolute once_btn_root = null;
                LayoutAbsolute multi_btn_root = null;
                LayoutAbsolute once_info_root = null;
                LayoutAbsolute multi_info_root = null;
                LayoutTextView once_info_textview = null;
                LayoutTextView multi_info_textview = null;

                // The fields are copied into locals so the note code below reads the same for both
                // buttons.
                once_btn_root = m_GachaButton_Once_Root;
                multi_btn_root = m_GachaButton_Multi_Root;
                once_info_root = m_GachaInfoWindow_Once_Root;
                multi_info_root = m_GachaInfoWindow_Multi_Root;
                once_info_textview = m_GachaInfoWindow_Once_LayoutTextView;
                multi_info_textview = m_GachaInfoWindow_Multi_LayoutTextView;

                // Both button roots are shown again here; SetDisp has already set their colour and
                // active state.
                if (once_btn_root != null) {
                  once_btn_root.SetEnable(true);
                }
                if (multi_btn_root != null) {
                  multi_btn_root.SetEnable(true);
                }

                // First-sale prices take priority over bonus and button notes. If either button
                // has a first-sale flag, both notes show only the before/after prices, and a note
                // whose old price equals the new one is hidden.
                bool is_dispdeal = false;
                // A first sale on either button switches both notes to price mode.
                if (gacha_list_item.m_FirstSale_Once_Flag_Item || gacha_list_item.m_FirstSale_Once_Flag_MagicStone) {
                  is_dispdeal = true;
                }
                if (gacha_list_item.m_FirstSale_Multi_Flag_Item || gacha_list_item.m_FirstSale_Multi_Flag_MagicStone) {
                  is_dispdeal = true;
                }
                if (is_dispdeal) {
                  if (once_info_root != null) {
                    // The item first-sale flag is checked before the magic-stone one, so the note
                    // shows the item prices when both flags are set.
                    if (gacha_list_item.m_FirstSale_Once_Flag_Item) {
                      // Example: a before count of 300 and a current count of 150 shows a note
                      // formatted with 300 and 150; had both been 150, the note would be hidden.
                      if (gacha_list_item.m_FirstSale_Before_Once_UseCount_Item != gacha_list_item.m_Once_UseCount_Item) {
                        once_info_root.SetEnable(true);
                        if (once_info_textview != null) {
                          once_info_textview.SetTextFormat(true, "TextFormat_Gacha_FirstSaleInfo", gacha_list_item.m_FirstSale_Before_Once_UseCount_Item, gacha_list_item.m_Once_UseCount_Item);
                        }
                      }
                      else {
                        once_info_root.SetEnable(false);
                      }
                    }
                    else if (gacha_list_item.m_FirstSale_Once_Flag_MagicStone) {
                      if (gacha_list_item.m_FirstSale_Before_Once_UseCount_MagicStone != gacha_list_item.m_Once_UseCount_MagicStone) {
                        once_info_root.SetEnable(true);
                        if (once_info_textview != null) {
                          once_info_textview.SetTextFormat(true, "TextFormat_Gacha_FirstSaleInfo", gacha_list_item.m_FirstSale_Before_Once_UseCount_MagicStone, gacha_list_item.m_Once_UseCount_MagicStone);
                        }
                      }
                      else {
                        once_info_root.SetEnable(false);
                      }
                    }
                    else {
                      // In price mode a button with no first-sale flag of its own gets no note.
                      once_info_root.SetEnable(false);
                    }
                  }
                  if (multi_info_root != null) {
                    if (gacha_list_item.m_FirstSale_Multi_Flag_Item) {
                      if (gacha_list_item.m_FirstSale_Before_Multi_UseCount_Item != gacha_list_item.m_Multi_UseCount_Item) {
                        multi_info_root.SetEnable(true);
                        if (multi_info_textview != null) {
                          multi_info_textview.SetTextFormat(true, "TextFormat_Gacha_FirstSaleInfo", gacha_list_item.m_FirstSale_Before_Multi_UseCount_Item, gacha_list_item.m_Multi_UseCount_Item);
                        }
                      }
                      else {
                        multi_info_root.SetEnable(false);
                      }
                    }
                    else if (gacha_list_item.m_FirstSale_Multi_Flag_MagicStone) {
                      if (gacha_list_item.m_FirstSale_Before_Multi_UseCount_MagicStone != gacha_list_item.m_Multi_UseCount_MagicStone) {
                        multi_info_root.SetEnable(true);
                        if (multi_info_textview != null) {
                          multi_info_textview.SetTextFormat(true, "TextFormat_Gacha_FirstSaleInfo", gacha_list_item.m_FirstSale_Before_Multi_UseCount_MagicStone, gacha_list_item.m_Multi_UseCount_MagicStone);
                        }
                      }
                      else {
                        multi_info_root.SetEnable(false);
                      }
                    }
                    else {
                      multi_info_root.SetEnable(false);
                    }
                  }
                }
                else {
                  // ボタン情報を表示するリソースがあるか。
                  int is_res_flag = -1;
                  // Note choice: 0 is the stamp bonus, 1 the draw's own button text, -1 no note. A
                  // bonus on either stamp card wins over the button text.
                  if (m_GachaInfoWindow_Once_Nomal_BonusRate > 1 || m_GachaInfoWindow_Once_Event_BonusRate > 1) {
                    is_res_flag = 0;
                  }
                  else if (gacha_list_item.m_Once_ButtonInfo.Length > 0) {
                    // A zero-length m_Once_ButtonInfo counts as no button text, and the note is
                    // hidden.
                    is_res_flag = 1;
                  }
                  else {
                    is_res_flag = -1;
                  }
                  if (is_res_flag == 0) {
                    if (once_info_root != null) {
                      // The note is shown here and may be hidden again below when the reduced
                      // numbers are both 1.
                      once_info_root.SetEnable(true);
                    }
                    // The bonus rates are reduced to 1, 2 or 3, with anything above 3 shown as 3.
                    // When the event rate is 2 or more it sets the number after the normal rate
                    // has been applied. Example: normal 3 with event 2 gives 2, and normal 3 with
                    // event 1 gives 3.
                    int first_num = 1;
                    int second_num = 1;
                    if (m_GachaInfoWindow_Once_Nomal_BonusRate >= 3) {
                      first_num = 3;
                    }
                    else if (m_GachaInfoWindow_Once_Nomal_BonusRate >= 2) {
                      first_num = 2;
                    }
                    if (m_GachaInfoWindow_Once_Event_BonusRate >= 3) {
                      first_num = 3;
                    }
                    else if (m_GachaInfoWindow_Once_Event_BonusRate >= 2) {
                      first_num = 2;
                    }
                    // A note left at 1 and 1 says nothing, so it is hidden even though the bonus
                    // branch was taken.
                    if (first_num == 1 && second_num == 1) {
                      if (once_info_root != null) {
                        once_info_root.SetEnable(false);
                      }
                    }
                    else {
                      if (once_info_root != null) {
                        once_info_root.SetEnable(true);
                      }
                      if (once_info_textview != null) {
                        // The format gets both numbers, and the second one is 1 on every path
                        // here.
                        once_info_textview.SetTextFormat(true, "TextFormat_Gacha_StampBonusInfo", first_num, second_num);
                      }
                    }
                  }
                  else if (is_res_flag == 1) {
                    if (once_info_root != null) {
                      once_info_root.SetEnable(true);
                    }
                    if (once_info_textview != null) {
                      // The draw's own text goes straight into the button-info format.
                      once_info_textview.SetTextFormat(true, "TextFormat_Gacha_ButtonInfo", gacha_list_item.m_Once_ButtonInfo);
                    }
                  }
                  else {
                    if (once_info_root != null) {
                      once_info_root.SetEnable(false);
                    }
                  }

                  // ボタン情報を表示するリソースがあるか。
                  is_res_flag = -1;
                  // The ten-draw note follows the same rules with the ten-draw rates and
                  // m_Multi_ButtonInfo.
                  if (m_GachaInfoWindow_Multi_Nomal_BonusRate > 1 || m_GachaInfoWindow_Multi_Event_BonusRate > 1) {
                    is_res_flag = 0;
                  }
                  else if (gacha_list_item.m_Multi_ButtonInfo.Length > 0) {
                    is_res_flag = 1;
                  }
                  else {
                    is_res_flag = -1;
                  }
                  if (is_res_flag == 0) {
                    if (multi_info_root != null) {
                      multi_info_root.SetEnable(true);
                    }
                    int first_num = 1;
                    int second_num = 1;
                    if (m_GachaInfoWindow_Multi_Nomal_BonusRate >= 3) {
                      first_num = 3;
                    }
                    else if (m_GachaInfoWindow_Multi_Nomal_BonusRate >= 2) {
                      first_num = 2;
                    }
                    if (m_GachaInfoWindow_Multi_Event_BonusRate >= 3) {
                      first_num = 3;
                    }
                    else if (m_GachaInfoWindow_Multi_Event_BonusRate >= 2) {
                      first_num = 2;
                    }
                    if (first_num == 1 && second_num == 1) {
                      if (multi_info_root != null) {
                        multi_info_root.SetEnable(false);
                      }
                    }
                    else {
                      if (multi_info_root != null) {
                        multi_info_root.SetEnable(true);
                      }
                      if (multi_info_textview != null) {
                        multi_info_textview.SetTextFormat(true, "TextFormat_Gacha_StampBonusInfo", first_num, second_num);
                      }
                    }
                  }
                  else if (is_res_flag == 1) {
                    if (multi_info_root != null) {
                      multi_info_root.SetEnable(true);
                    }
                    if (multi_info_textview != null) {
                      multi_info_textview.SetTextFormat(true, "TextFormat_Gacha_ButtonInfo", gacha_list_item.m_Multi_ButtonInfo);
                    }
                  }
                  else {
                    if (multi_info_root != null) {
                      multi_info_root.SetEnable(false);
                    }
                  }
                }

                // ガチャ回数があるなら枠を表示。
                if (once_gacha_count >= 0 || multi_gacha_count >= 0) {
                  // The panel shows when at least one of the two type 1 counts is zero or more,
                  // even if the other is negative.
                  m_GachaItem_Root.SetEnable(true);
                }
                else {
                  m_GachaItem_Root.SetEnable(false);
                }
              }
            }
            // Panel B opens every time step 20 runs, so after a tab change the refilled buttons
            // appear with its open animation.
            m_LayoutScreen.OpenCloseAnime_Open_Additional_B();
          }
          else if (m_GachaButton_Step == 21) {
          }

          // ガチャアイテム内容制御。
          if (m_Attention_Step < 0) {
            // リセットリクエストを待機。
            if (m_Attention_Request < 0) {
              // Counting up to zero: the pause before the next showcase entry.
              m_Attention_Request++;
            }
            else {
              // 各画面が閉じるまで待つ。
              if (m_LayoutScreen.OpenCloseAnime_IsAnime_Additional_A()) {
                // 待機。
              }
              else if (m_LayoutScreen.OpenCloseAnime_IsAnime_Additional_B()) {
                // 待機。
              }
              else if (!m_Attention_AnimeFlag) {
                // 待機。
              }
              else if (m_Attention_Index_EndReq) {
                // 待機。
              }
              else {
                // The showcase follows the tab shown now. Step 2 compares this index with
                // m_CurrentGachaIndex to detect a tab change mid-entry.
                m_Attention_Data_Index = m_Data_ListIndex;

                // A pending dot request picks the entry directly and is consumed. Otherwise the
                // showcase starts at entry 0, or moves to the next entry and wraps to 0 past the
                // end of the list.
                if (m_Attention_Index_Req < 0) {
                  // 全くリクエストがない場合、最初から。
                  if (m_Attention_Index < 0) {
                    // The showcase starts at entry 0 after a reset or after a tab that had no
                    // entries.
                    m_Attention_Index = 0;
                  }
                  else {
                    // Example: with three entries the order is 0, 1, 2, and the next increment
                    // gives 3, which the range check below turns back into 0.
                    m_Attention_Index++;
                  }
                }
                else {
                  // A dot request is taken once and cleared, so the following entry continues from
                  // it in order.
                  m_Attention_Index = m_Attention_Index_Req;
                  m_Attention_Index_Req = -1;
                }
                int attention_max_count = 0;
                // An out-of-range tab index gives a count of 0 and leaves the showcase idle.
                if (0 <= m_Attention_Data_Index && m_Attention_Data_Index < m_WorkData.m_GachaList.Count) {
                  attention_max_count = m_WorkData.m_GachaList[m_Attention_Data_Index].m_AttentionList.Count;
                }
                // A tab with no showcase entries, or an invalid tab index, leaves the showcase
                // idle. Both indices are set to -1, so step 0 is never entered with a bad index.
                if (attention_max_count <= 0) {
                  m_Attention_Data_Index = -1;
                  m_Attention_Index = -1;
                  m_Attention_IndexMax = 0;
                }
                else {
                  m_Attention_IndexMax = attention_max_count;
                  // リストの範囲内に収まっているか。
                  if (m_Attention_Index >= attention_max_count) {
                    m_Attention_Index = 0;
                  }
                }

                // Step 0 is entered only with both indices valid for the current list.
                if (m_Attention_Index >= 0 && m_Attention_Data_Index >= 0) {
                  m_Attention_Step = 0;
                }
              }
            }
          }
          else if (m_Attention_Step == 0) {
            // モデルリクエストを出すための表示データをセッティング。
            GachaTool.AttentionItem attention_item = m_WorkData.m_GachaList[m_Attention_Data_Index].m_AttentionList[m_Attention_Index];
            // A new LayoutParam_Reward is filled by Copy from the entry's reward; step 2 later
            // passes this one to SetDisp_Attention.
            m_Attention_Reward = new LayoutParam_Reward();
            m_Attention_Reward.Copy(attention_item.m_Attention_Reward);
            // The model view is started from this reward, and step 1 waits on its InitWait.
            m_ModelData_View.InitStart(m_Attention_Reward);
            m_Attention_Step++;
          }
          else if (m_Attention_Step == 1) {
            // モデルの作成待機。
            if (m_ModelData_View.InitWait()) {
              // The "next" button becomes active only once the model is ready, so it cannot be
              // pressed during steps 0 and 1.
              m_Attention_Skip_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
              m_Attention_Step++;
            }
          }
          else if (m_Attention_Step == 2) {
            // 300フレーム経過を待つ。
            int frame_prog = m_ModelData_View.GetFrame();
            // reset_flag ends the entry and clears the dots; forcus_flag ends it on a skip press
            // and leaves the dots as they are.
            bool reset_flag = false;
            bool forcus_flag = false;
            // The running entry is cut short when a different entry is requested, when another
            // draw tab became current, or when the page asked the showcase to end. In these cases
            // the dots are also reset.
            if (m_Attention_Index_Req >= 0 && m_Attention_Index_Req != m_Attention_Index) {
              reset_flag = true;
            }
            // The tab change check compares with the owner's current tab in the work data, not
            // with m_Data_ListIndex.
            if (m_Attention_Data_Index != m_WorkData.m_CurrentGachaIndex) {
              reset_flag = true;
            }
            if (m_Attention_Index_EndReq) {
              reset_flag = true;
            }
            // A skip press counts only after frame 60 of the entry, so the window cannot be
            // dismissed while it is still opening. The request flag is cleared at the end of every
            // displayed frame, so an early press is dropped, not queued.
            if (m_Attention_Skip_Req) {
              if (frame_prog >= 60) {
                forcus_flag = true;
              }
            }
            if (reset_flag || forcus_flag) {
              // Panel A is closed with argument true here, while the timed close at frame 210
              // passes false.
              m_LayoutScreen.OpenCloseAnime_Close_Additional_A(true);
              m_Attention_Weapon_Pickup_LayoutSwfView.SetEnable(false);
              m_Attention_Item_Pickup_LayoutSwfView.SetEnable(false);
              // The model is reset so that the next step 0 can start it again for another reward.
              m_ModelData_View.Reset();
              if (reset_flag) {
                SetDisp_GuideItem(0, 0);
              }
              m_Attention_Step = -1;
              // -30 makes the idle branch count up one step per frame. The next entry therefore
              // starts no sooner than 30 frames after this one closes.
              m_Attention_Request = -30;
              m_Attention_Skip_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
            }
            else {
              // The dots are redrawn every frame while the entry runs, which also settles them
              // after a dot press.
              SetDisp_GuideItem(m_Attention_Index, m_Attention_IndexMax);
              m_ModelData_View.Update();
              // The frame is read again after Update, so the cue checks below see the advanced
              // frame.
              frame_prog = m_ModelData_View.GetFrame();
              // Frame 1 plays the window sound once. The voice cues below are requested only when
              // the stamp window is not open over this page.
              if (frame_prog == 1) {
                // The window sound goes straight through ComSound with argument 0.5f, not through
                // the callback, so the stamp-window check does not apply to it.
                ComSound.PlaySe(ComSound.eSeList.WINDOW_ON, 0.5f);
              }
              else if (frame_prog == 28 + 17) {
                // ボイス再生
                if( !m_WorkData.m_IsDisp_GachaStampWindow ) {
                  // Frame 28 + 17 = 45.
                  m_CallBack.Req_PlaySound(new CallBackSoundData(VillageSoundMain.eSeType.GACHA_DIR1, false));
                }
              }
              else if (frame_prog == 71 + 17) {
                // ボイス再生
                if( !m_WorkData.m_IsDisp_GachaStampWindow ) {
                  // Frame 71 + 17 = 88, a second request for the same cue.
                  m_CallBack.Req_PlaySound(new CallBackSoundData(VillageSoundMain.eSeType.GACHA_DIR1, false));
                }
              }
              else if (frame_prog == 196 + 17) {
                // ボイス再生
                if( !m_WorkData.m_IsDisp_GachaStampWindow ) {
                  // Frame 196 + 17 = 213, a different cue, three frames after panel A started
                  // closing at frame 210.
                  m_CallBack.Req_PlaySound(new CallBackSoundData(VillageSoundMain.eSeType.GACHA_DIR2, false));
                }
              }
              if (frame_prog >= 38 + 17) {
                // The showcase panel is opened and filled on exactly one frame, 55. From then
                // until frame 210 only the checks below run, so nothing is redrawn per frame.
                if (frame_prog == 38 + 17) {
                  // Panel A opens, and SetDisp_Attention fills it from the reward made at step 0.
                  m_LayoutScreen.OpenCloseAnime_Open_Additional_A();
                  SetDisp_Attention(m_Attention_Reward);
                  // The entry is read again from the list for its pickup flag and reward kind.
                  GachaTool.AttentionItem attention_item = m_WorkData.m_GachaList[m_Attention_Data_Index].m_AttentionList[m_Attention_Index];
                  // A pickup logo is shown only for flagged entries. The large logo is for weapons
                  // and the small one for all other kinds, and only one of the two is ever
                  // enabled.
                  if (attention_item.m_PickupFlag > 0) {
                    if (attention_item.m_Attention_Reward.Get_Kind() == eItemKind.WEAPON) {
                      m_Attention_Weapon_Pickup_LayoutSwfView.SetEnable(true);
                      m_Attention_Weapon_Pickup_LayoutSwfView.Play_Once();
                      m_Attention_Item_Pickup_LayoutSwfView.SetEnable(false);
                    }
                    else {
                      m_Attention_Item_Pickup_LayoutSwfView.SetEnable(true);
                      m_Attention_Item_Pickup_LayoutSwfView.Play_Once();
                      m_Attention_Weapon_Pickup_LayoutSwfView.SetEnable(false);
                    }
                  }
                  else {
                    // An entry without the pickup flag shows no logo.
                    m_Attention_Weapon_Pickup_LayoutSwfView.SetEnable(false);
                    m_Attention_Item_Pickup_LayoutSwfView.SetEnable(false);
                  }
                }
                else if (frame_prog >= 193 + 17) {
                  // Frame 193 + 17 = 210: panel A starts closing while the model keeps running.
                  if (frame_prog == 193 + 17) {
                    m_LayoutScreen.OpenCloseAnime_Close_Additional_A(false);
                  }
                  else if (frame_prog >= 283 + 17) {
                    // Frame 283 + 17 = 300 ends the entry, matching the 300-frame wait of this
                    // step.
                    m_Attention_Weapon_Pickup_LayoutSwfView.SetEnable(false);
                    m_Attention_Item_Pickup_LayoutSwfView.SetEnable(false);
                    m_ModelData_View.Reset();
                    m_Attention_Step = -1;
                    // Normal end of an entry: the same teardown as a cut-short entry, but the dots
                    // keep their state and the next entry follows after the 30-frame wait.
                    m_Attention_Request = -30;
                    m_Attention_Skip_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
                  }
                }
              }
            }
          }

          // Cleared after the state machine, so a press is seen by at most one step 2 check.
          m_Attention_Skip_Req = false;
        }
        break;
    }

    // メインコンティニューは共通で動かす。
    m_LayoutScreen.ContMain(uic_flag, false);
  }

  // 通知イベントのコールバックが登録する関数
  public bool CollectorEventCallBack(string a_eventname, long a_value) {
    // Every collector event is accepted.
    return true;
  }


  // レイヤー指定
  public void SetLayer(Render2DManager.eLayer a_layer, Render2DManager.eLayer a_layer_mask, Render2DManager.eLayer a_layer_additional_a) {
    // The caller's mask layer goes to the screen's second layer argument, the slot the constructor
    // filled with base + 2.
    m_LayoutScreen.SetLayer(a_layer, a_layer_mask);
    m_LayoutScreen.SetLayer_Additional_A(a_layer_additional_a);
    // Panel B takes the same layer as panel A here.
    m_LayoutScreen.SetLayer_Additional_B(a_layer_additional_a);
  }

  // 情報ウィンドウの表示或非。
  public void SetGuiType_Additional_A(LayoutScreen.GuiType a_guitype_additional_a) {
    // Only panel A's GUI type can be changed from outside; panel B keeps the type set in
    // InitStart.
    m_LayoutScreen.SetGuiType_Additional_A(a_guitype_additional_a);
  }

  // アセットバンドルの終了をリクエストして、完成時にTRUEが返る。
  public bool SetDisp_AssetBundleEndRequest() {
    // ガチャ情報ウィンドウの終了リクエストを出す。
    m_Attention_Index_EndReq = true;
    // Returns true only when the showcase is idle (step -1). Otherwise the end flag makes step 2
    // cut the entry short on a later frame, and the caller must keep calling until true comes
    // back.
    if (m_Attention_Step == -1) {
      // With the showcase idle the end request takes effect at once, and since the flag stays set,
      // no new entry will start.
      return true;
    }
    else {
      // 効果音の再生中は終了してはならぬ。
      return false;
    }
  }

  // 開く命令を出す。
  public void SetDisp_SetOpenAnime() {
    // The button sequence starts only once a tab has been set; before that there is no data for
    // step 20 to show.
    m_LayoutScreen.OpenCloseAnime_Open();
    if (m_Data_ListIndex >= 0) {
      // From step 0, panel B is refilled and reopened on the 21st displayed frame, or later if it
      // was still open and had to close first.
      m_GachaButton_Step = 0;
    }
  }

  // 閉じる命令を出す。
  public void SetDisp_SetCloseAnime() {
    // Step -1 halts the button sequence so that it cannot reopen panel B while the page is
    // closing.
    m_LayoutScreen.OpenCloseAnime_Close();
    // Panel B is closed with argument false here, unlike the hide step in ContMain, which passes
    // true.
    m_LayoutScreen.OpenCloseAnime_Close_Additional_B(false);
    m_GachaButton_Step = -1;
  }

  // アニメ中か？
  public bool SetDisp_IsAnime() {
    // Reports only the page-wide animation; the animations of panel A and panel B are followed
    // separately in ContMain.
    return m_LayoutScreen.OpenCloseAnime_IsAnime();
  }

  // 「ビジュアルシーンを表示しない設定の表示を制御する。
  public void SetDisp_DirectMode(bool a_directmode) {
    // メンバー起動時以外でボタン表示を切り替えた時は再描画命令を下す。
    m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, a_directmode);
  }


  // ガチャドリーム（天井）アイテム解説を開始する。
  public void SetDisp_Attention(LayoutParam_Reward a_reward) {
    // A reward with weapon parameters gets the weapon panel; every other reward gets the item
    // panel.
    if (a_reward.Get_Weapon_Param_WAC() != null) {
      // 武器用。
      m_Attention_Weapon_Root.SetEnable(true);
      m_Attention_Item_Root.SetEnable(false);
      // The frame background uses the weapon's rarity value as its frame number.
      m_Attention_Weapon_Bg_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gh_fr_wp2_xxx"), a_reward.Get_Weapon_Param_WAC().m_Weapon_Rarity, true);
      string skill_info = null;
      // The first skill slot decides the skill text, name and icon. A negative skill ID means no
      // skill: the text is empty, the name is "---", and the icon is hidden.
      if (m_Attention_Reward.Get_Weapon_Param_WAC().m_Weapon_SkillIdList[0] >= 0) {
        ParamSkill param_skill = ParamCommon.GetSkill((int)a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillIdList[0]);
        if (param_skill != null) {
          // The text comes from the master skill found by the first skill ID, at the first skill
          // level.
          skill_info = param_skill.GetInfoText((int)m_Attention_Reward.Get_Weapon_Param_WAC().m_Weapon_SkillLevelList[0], true, 0, null);
        }
      }
      // A missing master skill also leads to an empty text, not an error.
      if (skill_info == null) {
        skill_info = String.Empty;
      }
      m_Attention_Weapon_SkillInfo_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillInfo", skill_info);
      if (a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillIdList[0] >= 0) {
        m_Attention_Weapon_SkillName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponSkillName", a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillNameList[0]);
      }
      else {
        m_Attention_Weapon_SkillName_LayoutTextView.SetTextFormat(true, "---");
      }
      m_Attention_Weapon_Recover_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponRecover", a_reward.Get_Weapon_Param_WAC().m_Weapon_Recover);
      m_Attention_Weapon_Defence_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponDefence", a_reward.Get_Weapon_Param_WAC().m_Weapon_Defense);
      m_Attention_Weapon_Attack_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponAttack", a_reward.Get_Weapon_Param_WAC().m_Weapon_Attack);
      m_Attention_Weapon_Hp_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponHp", a_reward.Get_Weapon_Param_WAC().m_Weapon_Hp);
      m_Attention_Weapon_Cost_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponCost", a_reward.Get_Weapon_Param_WAC().m_Weapon_Cost);
      // The annotation shows the weapon level and the first skill level.
      m_Attention_Weapon_Annotation_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_Annotation", a_reward.Get_Weapon_Param_WAC().m_Weapon_Level, a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillLevelList[0]);
      if (a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillIdList[0] >= 0) {
        // Passive skills use icon frames from 0 and active skills use frames from 20, each offset
        // by the skill type. Type 3 is frame 3 when passive and frame 23 when active.
        if (a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillIsPassive[0]) {
          m_Attention_Weapon_SkillIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), (0 + a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillTypeList[0]), true);
        }
        else {
          m_Attention_Weapon_SkillIcon_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_skill_xxx"), (20 + a_reward.Get_Weapon_Param_WAC().m_Weapon_SkillTypeList[0]), true);
        }
      }
      else {
        // The icon is disabled for skill-less weapons; the branches above set its texture with
        // true.
        m_Attention_Weapon_SkillIcon_LayoutImageView.SetEnable(false);
      }
      // The name format also receives the weapon's rank point.
      m_Attention_Weapon_WeaponName_LayoutTextView.SetTextFormat(true, "TextFormat_Common_Simple_WeaponName", a_reward.Get_Weapon_Param_WAC().m_Weapon_Name, a_reward.Get_Weapon_Param_WAC().m_Weapon_RankPoint);
      // The rarity badge uses the same rarity value as the frame background, as a frame of
      // "gacha_rarex".
      m_Attention_Weapon_Rare_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("gacha_rarex"), a_reward.Get_Weapon_Param_WAC().m_Weapon_Rarity, true);
      // The kind icon frame is the weapon kind value.
      m_Attention_Weapon_WeaponKind_LayoutImageView.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("icon_common_unit_kind_xxx"), a_reward.Get_Weapon_Param_WAC().m_Weapon_Kind, true);
      // キャストの武器潜在解放案内は共通で対応。
      m_Attention_CastInfo_Root.SetEnable(true);
      m_Attention_CastInfo_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_CastInfo");
      // The cast note shows only its text; its image stays disabled.
      m_Attention_CastInfo_LayoutImageView.SetEnable(false);
    }
    else {
      // アイテム用。
      m_Attention_Weapon_Root.SetEnable(false);
      m_Attention_Item_Root.SetEnable(true);
      // The item name format receives the reward's name and count.
      m_Attention_Item_ItemName_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_Attention_ItemName", a_reward.Get_Name(), a_reward.Get_Count());
      // The item description comes from the master item looked up by the reward's item ID.
      ParamItem item_param = ParamCommon.GetItemFromItemId((int)a_reward.Get_Item_MasterId());
      m_Attention_Item_Info_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_Attention_ItemInfo", item_param.GetExplane());
      // The item icon part is only enabled here; this method sets no texture on it.
      m_Attention_Item_Icon_LayoutImageView.SetEnable(true);
    }
  }


  // ガイド表示を制御する。
  public void SetDisp_GuideItem(int a_value, int a_max) {
    // Lays out the page dots of the showcase. a_value is the highlighted entry and a_max the
    // number of entries; a negative a_max counts as zero, so every dot is hidden. The 19 dot
    // images come in two rows that interleave. Even indices are a row of ten slots, used when the
    // count is even. Odd indices are a row of nine slots, used when the count is odd. This keeps
    // the visible dots centred either way.
    int a_count = a_max;
    bool offset_flag = false;
    if (a_count >= 0) {
      if (a_count % 2 == 0) {
        offset_flag = true;
      }
    }
    else {
      // A negative a_max becomes 0 but leaves offset_flag false, so it uses the nine-slot row with
      // shift (9 - 0) / 2 = 4; no slot maps into an empty range, so every dot is hidden.
      a_count = 0;
    }
    if (offset_flag) {
      // Even count: the shift that centres the dots in the ten-slot row. With a_max 4 the shift is
      // (10 - 4) / 2 = 3, so slots 3..6 show, at image indices 6, 8, 10 and 12. With a_max 0 the
      // shift is 5 and nothing shows.
      m_GuideItem_CenteringAdd = (10 - a_count) / 2;
    }
    else {
      // Odd count: the shift that centres the dots in the nine-slot row. With a_max 3 the shift is
      // (9 - 3) / 2 = 3, so slots 3..5 show, at image indices 7, 9 and 11.
      m_GuideItem_CenteringAdd = (9 - a_count) / 2;
    }
    // Counts larger than a row give a negative shift: a_max 11 gives (9 - 11) / 2 = -1, so the
    // nine odd slots show entries 1..9, and entries 0 and 10 get no dot.
    for (int loop = 0; loop < m_GuideItem_LayoutImageView.Length; loop++) {
      bool uvset_flag = false;
      int effective_num = -1;
      // Even image index loop lies in slot loop / 2 of the ten-slot row. A slot shows a dot only
      // when it maps into 0..a_count-1 after the centring shift.
      if (offset_flag && loop % 2 == 0) {
        effective_num = (loop / 2) - m_GuideItem_CenteringAdd;
        if (0 <= effective_num && effective_num < a_count) {
          // An a_value outside 0..a_count-1 highlights no dot, and every visible dot then gets
          // frame 0.
          if (effective_num == a_value) {
            uvset_flag = true;
          }
          else {
            uvset_flag = false;
          }
        }
        else {
          effective_num = -1;
        }
      }
      else if (!offset_flag && loop % 2 == 1) {
        // Odd image index loop lies in slot (loop - 1) / 2 of the nine-slot row, so index 1 is
        // slot 0 and index 17 is slot 8.
        effective_num = ((loop - 1) / 2) - m_GuideItem_CenteringAdd;
        // Example: a_max 5 and a_value 2 give shift 2; images 5, 7, 9, 11 and 13 show entries
        // 0..4, and image 9, entry 2, is highlighted.
        if (0 <= effective_num && effective_num < a_count) {
          if (effective_num == a_value) {
            uvset_flag = true;
          }
          else {
            uvset_flag = false;
          }
        }
        else {
          effective_num = -1;
        }
      }
      else {
        // Images of the row not in use are hidden on every call.
        effective_num = -1;
      }
      // A visible dot uses frame 1 of the dot texture when it is the selected entry and frame 0
      // otherwise. Every image outside the active row, or outside the centred range, is hidden.
      if (effective_num >= 0) {
        m_GuideItem_LayoutImageView[loop].SetEnable(true);
        if (uvset_flag) {
          m_GuideItem_LayoutImageView[loop].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("gc_page_ic_xx"), 1, true);
        }
        else {
          m_GuideItem_LayoutImageView[loop].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("gc_page_ic_xx"), 0, true);
        }
      }
      else {
        m_GuideItem_LayoutImageView[loop].SetEnable(false);
      }
    }
  }

  // ガチャ時のキャラの表示を切り替える。
  public void SetDisp_Chara() {
    m_Chara_LayoutSwfView.SetEnable(true);
    // The animation plays once; the countdown set below lets ContMain request the voice and stop
    // the animation.
    m_Chara_LayoutSwfView.Play_Once();
    // Starts the 90-frame countdown that ContMain uses for the voice cue and the stop.
    m_Chara_Flag = 90;
  }

  // ガチャアイテム演出フラグを設定する。
  public void SetDisp_AttentionAnimeFlag(bool a_flag) {
    // False makes the showcase wait in its idle branch before the next entry; a running entry is
    // not affected.
    m_Attention_AnimeFlag = a_flag;
  }

  // 表示セット。ページ番号にそってボタンを並び替える。
  public void SetDisp(bool a_disp, int a_data_listindex) {
    // ページデータをセット、表示、またはページデータをクリア、非表示。
    if (!a_disp) {
      // Hiding turns the screen off first; the else branch at the end of this method hides the
      // header parts.
      m_LayoutScreen.SetDispOff();
    }
    else {
      if (m_LayoutScreen.SetDisp()) {
      }
    }

    // Updating m_Data_ListIndex also queues the banner for this tab. ContMain swaps the banner in
    // once its texture has loaded.
    if (a_disp) {
      if (m_Data_ListIndex != a_data_listindex) {
        // Selecting a different tab puts the showcase countdown at -1. The next idle frame brings
        // it to 0 and the new tab's entries can start without the 30-frame wait.
        m_Attention_Request = -1;
      }
      // This tab index is what ContMain uses for the button notes at step 20 and for the showcase
      // list.
      m_Data_ListIndex = a_data_listindex;
      // The banner request follows the tab, so a tab whose banner is loaded is swapped in on the
      // next frame the banner is at step 0.
      m_Banner_ViewIndexReq = a_data_listindex;

      // 背景を表示。
      m_Bg_LayoutImageView.SetEnable(true);
      // The stone counter is drawn with direct mode off here; SetDisp_DirectMode redraws it with a
      // chosen flag.
      m_LayoutData_MagicStoneCount.SetDisp(true, LayoutDataResourceCount.IconType.Ryu, false);
      m_LayoutData_WeaponCount.SetDisp(true);

      // ボタン。
      m_ConnectPoint_ReturnButton_LayoutAbsolute.SetEnable(true);
      m_ConnectPoint_MagicStoneCount_LayoutAbsolute.SetEnable(true);
      m_ConnectPoint_WeaponCount_LayoutAbsolute.SetEnable(true);
      if (m_LayoutData_ReturnButton != null) {
        m_LayoutData_ReturnButton.SetDisp(true);
      }

      // リストの内容物表示。
      if (m_WorkData.m_GachaList.Count > 1) {
        // Tabs are shown only when there are at least two draws, and at most m_Tab_Root.Length of
        // them. Only the selected tab runs its looping highlight.
        for (int loop = 0; loop < m_Tab_Root.Length; loop++) {
          // A slot past the end of the list is hidden, so with three draws slots 3 and 4 are off.
          if (m_WorkData.m_GachaList.Count > loop) {
            m_Tab_Root[loop].SetEnable(true);
            m_Tab_LayoutImageButton[loop].Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            // The tab picture uses frame kind % 20, the same mapping as the button backgrounds.
            m_Tab_LayoutImageView[loop].SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gacha_kind_xx"), m_WorkData.m_GachaList[loop].m_Kind % 20, true);
          }
          else {
            m_Tab_Root[loop].SetEnable(false);
          }
          if (a_data_listindex == loop) {
            m_Tab_LayoutSwfView[loop].SetEnable(true);
            m_Tab_LayoutSwfView[loop].Play_Loop();
          }
          else {
            m_Tab_LayoutSwfView[loop].SetEnable(false);
          }
        }
      }
      else {
        // With one draw or none, every tab and highlight is hidden.
        for (int loop = 0; loop < m_Tab_Root.Length; loop++) {
          m_Tab_Root[loop].SetEnable(false);
          m_Tab_LayoutSwfView[loop].SetEnable(false);
        }
      }

      // The skip button is shown on every call; the check image shows its state.
      m_Skip_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
      if (m_WorkData.m_AnimeSkip) {
        m_Skip_LayoutImageView.SetEnable(true);
      }
      else {
        m_Skip_LayoutImageView.SetEnable(false);
      }

      LayoutAbsolute once_btn_root = null;
      LayoutAbsolute multi_btn_root = null;
      LayoutImageButton once_btn_button = null;
      LayoutImageButton multi_btn_button = null;
      LayoutImageView once_btn_kind_icon = null;
      LayoutImageView multi_btn_kind_icon = null;

      GachaTool.GachaListItem gacha_list_item = null;
      // An index outside the list leaves gacha_list_item null, and the page is drawn in its
      // waiting state with gray buttons and "---" labels.
      if (0 <= a_data_listindex && a_data_listindex < m_WorkData.m_GachaList.Count) {
        gacha_list_item = m_WorkData.m_GachaList[a_data_listindex];
      }
      if (gacha_list_item != null) {
        // ボタンオブジェクトを振り分けておく。
        once_btn_root = m_GachaButton_Once_Root;
        multi_btn_root = m_GachaButton_Multi_Root;
        once_btn_button = m_GachaButton_Once_LayoutImageButton;
        multi_btn_button = m_GachaButton_Multi_LayoutImageButton;
        once_btn_kind_icon = m_GachaButton_Once_LayoutImageView;
        multi_btn_kind_icon = m_GachaButton_Multi_LayoutImageView;
      }

      // ガチャ回数を取得しておく。
      long once_gacha_count = -1;
      long multi_gacha_count = -1;
      long once_gacha_count_pay = -1;
      long multi_gacha_count_pay = -1;
      if (gacha_list_item != null) {
        // Type 1 counts decide the draw-item label; the stone counts use type 2 when m_PayFlag is
        // set and type 0 otherwise, the same types the tap handlers pass to Req_Gacha, so what the
        // buttons show matches what a tap requests.
        once_gacha_count = gacha_list_item.GetGachaCount(true, 1);
        multi_gacha_count = gacha_list_item.GetGachaCount(false, 1);
        if (gacha_list_item.m_PayFlag) {
          once_gacha_count_pay = gacha_list_item.GetGachaCount(true, 2);
          multi_gacha_count_pay = gacha_list_item.GetGachaCount(false, 2);
        }
        else {
          once_gacha_count_pay = gacha_list_item.GetGachaCount(true, 0);
          multi_gacha_count_pay = gacha_list_item.GetGachaCount(false, 0);
        }
      }

      // ボタン背景の色設定。
      if (gacha_list_item != null) {
        if (once_btn_kind_icon != null) {
          // The draw kind picks the button background. kind % 20 selects the single-draw frame,
          // and the ten-draw frame is 20 further on, so kind 23 uses frames 3 and 23.
          once_btn_kind_icon.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gacha_xx_xx"), (gacha_list_item.m_Kind % 20), false);
        }
        if (multi_btn_kind_icon != null) {
          multi_btn_kind_icon.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("parts_gacha_xx_xx"), (gacha_list_item.m_Kind % 20) + 20, false);
        }
      }

      if (gacha_list_item != null) {
        bool is_dispdeal = false;
        if (gacha_list_item.m_FirstSale_Once_Flag_Item || gacha_list_item.m_FirstSale_Once_Flag_MagicStone) {
          is_dispdeal = true;
        }
        if (gacha_list_item.m_FirstSale_Multi_Flag_Item || gacha_list_item.m_FirstSale_Multi_Flag_MagicStone) {
          is_dispdeal = true;
        }
        // With a first sale active, an item-priced single draw is enabled only when the ten-draw
        // can also be paid with items. A stone-priced button needs a non-negative stone count.
        // Every other case is grayed out and set inactive but stays visible.
        if (is_dispdeal) {
          // The item branch needs counts above zero, which is stricter than the zero-or-more test
          // used for stones.
          if (gacha_list_item.m_FirstSale_Once_Flag_Item && once_gacha_count > 0) {
            if (multi_gacha_count > 0) {
              if (once_btn_root != null) {
                once_btn_root.SetColor();
              }
              if (once_btn_button != null) {
                once_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
              }
            }
            else {
              // 無効表示。
              if (once_btn_root != null) {
                once_btn_root.SetColor("GRAY");
              }
              if (once_btn_button != null) {
                once_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
              }
            }
          }
          else if (gacha_list_item.m_FirstSale_Once_Flag_MagicStone && once_gacha_count_pay >= 0) {
            if (once_btn_root != null) {
              once_btn_root.SetColor();
            }
            if (once_btn_button != null) {
              once_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            }
          }
          else {
            // 無効表示。
            if (once_btn_root != null) {
              once_btn_root.SetColor("GRAY");
            }
            if (once_btn_button != null) {
              once_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
            }
          }
          if (gacha_list_item.m_FirstSale_Multi_Flag_Item) {
            if (multi_gacha_count > 0) {
              if (multi_btn_root != null) {
                multi_btn_root.SetColor();
              }
              if (multi_btn_button != null) {
                multi_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
              }
            }
            else {
              // 無効表示。
              if (multi_btn_root != null) {
                multi_btn_root.SetColor("GRAY");
              }
              if (multi_btn_button != null) {
                multi_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
              }
            }
          }
          else if (gacha_list_item.m_FirstSale_Multi_Flag_MagicStone && multi_gacha_count_pay >= 0) {
            if (multi_btn_root != null) {
              multi_btn_root.SetColor();
            }
            if (multi_btn_button != null) {
              multi_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            }
          }
          else {
            // 無効表示。
            if (multi_btn_root != null) {
              multi_btn_root.SetColor("GRAY");
            }
            if (multi_btn_button != null) {
              multi_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
            }
          }
        }
        else {
          // Without a first sale, a button is enabled when either its stone price or its item
          // count allows it, and otherwise grayed out.
          if (once_gacha_count_pay >= 0 || once_gacha_count > 0) {
            // Example: an item count of 0 and a negative stone count gray the button out, while a
            // stone count of 0 or more would enable it.
            if (once_btn_root != null) {
              once_btn_root.SetColor();
            }
            if (once_btn_button != null) {
              once_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            }
          }
          else {
            // 無効表示。
            if (once_btn_root != null) {
              once_btn_root.SetColor("GRAY");
            }
            if (once_btn_button != null) {
              once_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
            }
          }
          if (multi_gacha_count_pay >= 0 || multi_gacha_count > 0) {
            if (multi_btn_root != null) {
              multi_btn_root.SetColor();
            }
            if (multi_btn_button != null) {
              multi_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
            }
          }
          else {
            // 無効表示。
            if (multi_btn_root != null) {
              multi_btn_root.SetColor("GRAY");
            }
            if (multi_btn_button != null) {
              multi_btn_button.Set_Enable_ParentAbsoluteEnable_Active(true, true, false);
            }
          }
        }
      }
      else {
        // 開始待ち。
        m_GachaButton_Once_Root.SetColor("GRAY");
        // Without draw data both buttons are gray and their icons hidden, but their active state
        // is left as it was.
        m_GachaButton_Multi_Root.SetColor("GRAY");
        m_GachaButton_Once_Icon_LayoutImageView.SetEnable(false);
        m_GachaButton_Multi_Icon_LayoutImageView.SetEnable(false);
      }

      // ボタンの表示。
      if (gacha_list_item != null) {
        LayoutTextView once_btn_textview = null;
        LayoutTextView multi_btn_textview = null;
        LayoutImageView once_btn_icon = null;
        LayoutImageView multi_btn_icon = null;

        once_btn_textview = m_GachaButton_Once_LayoutTextView;
        multi_btn_textview = m_GachaButton_Multi_LayoutTextView;
        once_btn_icon = m_GachaButton_Once_Icon_LayoutImageView;
        multi_btn_icon = m_GachaButton_Multi_Icon_LayoutImageView;

        // 単発
        if (once_gacha_count >= 0) {
          // A count of zero or more picks the draw-item label and icon over the stone ones.
          if (once_btn_textview != null) {
            string item_name = ParamCommon.GetItemFromItemId((int)gacha_list_item.m_ItemID).GetName();
            once_btn_textview.SetTextFormat(true, "TextFormat_Gacha_UseItemCount", item_name, gacha_list_item.m_Once_UseCount_Item);
          }
          if (once_btn_icon != null) {
            ParamItem param_item = ParamCommon.GetItemFromItemId((int)gacha_list_item.m_ItemID);
            int icon_num = param_item.GetParam(2); // icon image value
            once_btn_icon.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), icon_num, true);
          }
        }
        else if (once_gacha_count_pay >= 0) {
          if (once_btn_textview != null) {
            // The stone cost label names the item found by item number 10001, and the stone icon
            // uses frame 2 of the item icon texture.
            string item_name = ParamCommon.GetItemFromItemId(ParamCommon.GetItemIdFromItemNo(10001)).GetName();
            // m_PayFlag only picks the paid-stone wording; the price shown is the stone price
            // either way.
            if (gacha_list_item.m_PayFlag) {
              once_btn_textview.SetTextFormat(true, "TextFormat_Gacha_UsePayItemCount", item_name, gacha_list_item.m_Once_UseCount_MagicStone);
            }
            else {
              once_btn_textview.SetTextFormat(true, "TextFormat_Gacha_UseItemCount", item_name, gacha_list_item.m_Once_UseCount_MagicStone);
            }
          }
          if (once_btn_icon != null) {
            once_btn_icon.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), 2, true);
          }
        }
        else {
          // With neither count usable, the label shows "---" and the icon is hidden.
          if (once_btn_textview != null) {
            once_btn_textview.SetTextFormat(true, "---");
          }
          if (once_btn_icon != null) {
            once_btn_icon.SetEnable(false);
          }
        }

        // 10連。
        if (multi_gacha_count >= 0) {
          // The ten-draw label follows the same order with the ten-draw counts and prices.
          if (multi_btn_textview != null) {
            string item_name = ParamCommon.GetItemFromItemId((int)gacha_list_item.m_ItemID).GetName();
            multi_btn_textview.SetTextFormat(true, "TextFormat_Gacha_UseItemCount", item_name, gacha_list_item.m_Multi_UseCount_Item);
          }
          if (multi_btn_icon != null) {
            ParamItem param_item = ParamCommon.GetItemFromItemId((int)gacha_list_item.m_ItemID);
            int icon_num = param_item.GetParam(2); // icon image value
            multi_btn_icon.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), icon_num, true);
          }
        }
        else if (multi_gacha_count_pay >= 0) {
          if (multi_btn_textview != null) {
            string item_name = ParamCommon.GetItemFromItemId(ParamCommon.GetItemIdFromItemNo(10001)).GetName();
            if (gacha_list_item.m_PayFlag) {
              multi_btn_textview.SetTextFormat(true, "TextFormat_Gacha_UsePayItemCount", item_name, gacha_list_item.m_Multi_UseCount_MagicStone);
            }
            else {
              multi_btn_textview.SetTextFormat(true, "TextFormat_Gacha_UseItemCount", item_name, gacha_list_item.m_Multi_UseCount_MagicStone);
            }
          }
          if (multi_btn_icon != null) {
            multi_btn_icon.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), 2, true);
          }
        }
        else {
          if (multi_btn_textview != null) {
            multi_btn_textview.SetTextFormat(true, "---");
          }
          if (multi_btn_icon != null) {
            multi_btn_icon.SetEnable(false);
          }
        }
      }
      else {
        // Without draw data both labels show "---"; the icons were hidden above.
        m_GachaButton_Once_LayoutTextView.SetTextFormat(true, "---");
        m_GachaButton_Multi_LayoutTextView.SetTextFormat(true, "---");
      }

      if (gacha_list_item != null) {
        // A draw with an item ID shows the item's icon, name and owned count and hides the stone
        // panel. A paid draw without one shows free and paid stone balances instead.
        if (gacha_list_item.m_ItemID >= 0) {
          ParamItem param_item = ParamCommon.GetItemFromItemId((int)gacha_list_item.m_ItemID);
          int icon_num = param_item.GetParam(2); // icon image value
          m_GachaItem_Icon.SetUvTexture(StaticTexturePackage.GetLayoutUvTextureData("com_item_ico_xxx"), icon_num, true);
          string item_name = ParamCommon.GetItemFromItemId((int)gacha_list_item.m_ItemID).GetName();
          m_GachaItem_Name.SetTextFormat(true, "TextFormat_Common_Simple_ItemName", item_name);
          // The count shown is the player's stock from ComUser for that item ID.
          m_GachaItem_Count.SetTextFormat(true, "TextFormat_Gacha_ItemCount", ComUser.GetItemNum((int)gacha_list_item.m_ItemID));
          m_PayMagicStone_Root.SetEnable(false);
        }
        else {
          // ガチャ券がないなら魔法石枠を表示する。
          if (gacha_list_item.m_PayFlag) {
            // The item panel's texts show "---" and the stone panel takes over.
            m_GachaItem_Name.SetTextFormat(true, "---");
            m_GachaItem_Count.SetTextFormat(true, "---");
            m_PayMagicStone_Root.SetEnable(true);
            m_PayMagicStone_FreeName_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_FreeMagicStone_Name");
            m_PayMagicStone_PayName_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_PayMagicStone_Name");
            // Free and paid stone balances are read straight from ComUser.
            m_PayMagicStone_FreeCount_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_FreeMagicStone_Count", ComUser.MagStoneRest_Free);
            m_PayMagicStone_PayCount_LayoutTextView.SetTextFormat(true, "TextFormat_Gacha_PayMagicStone_Count", ComUser.MagStoneRest_Pay);
          }
          else {
            // A draw with neither a draw item nor m_PayFlag shows "---" and no stone panel.
            m_GachaItem_Name.SetTextFormat(true, "---");
            m_GachaItem_Count.SetTextFormat(true, "---");
            m_PayMagicStone_Root.SetEnable(false);
          }
        }
      }
      else {
        m_GachaItem_Name.SetTextFormat(true, "---");
        m_GachaItem_Count.SetTextFormat(true, "---");
        m_PayMagicStone_Root.SetEnable(false);
      }



      // スタンプ
      if (m_WorkData.m_GachaStampData_Nomal != null) {
        // The card button shows whenever its stamp data exists, whether or not a notice is
        // pending.
        m_Stamp_Nomal_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
        // Every notice slot is cleared first so that no image from an earlier reward value
        // remains. Rewards 1..9 put images 209..217 into slot 218, so reward 4 uses 212. Reward 10
        // fills slots 220 and 219 instead.
        if (GachaTool.s_LastView_Nomal.m_Notice_Reward > 0) {
          // リプレイスをクリア。
          m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(221, -1);
          m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(222, -1);
          m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(223, -1);
          m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(219, -1);
          m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(220, -1);
          m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, -1);
          // リプレイスを戻す。
          if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 1) {
            // Only reward 10 sets two slots; a value above 10 leaves every slot cleared, but the
            // notice still plays.
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 209);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 2) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 210);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 3) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 211);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 4) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 212);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 5) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 213);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 6) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 214);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 7) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 215);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 8) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 216);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 9) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(218, 217);
          }
          else if (GachaTool.s_LastView_Nomal.m_Notice_Reward == 10) {
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(220, 209);
            m_Stamp_Nomal_Notice_LayoutSwfView.ReplaceImage(219, 208);
          }
          // 再生モード。
          m_Stamp_Nomal_Notice_LayoutSwfView.SetLabel_Once(1, 1);
          // The notice plays labels 1..1 once each time SetDisp runs with a pending notice.
          m_Stamp_Nomal_Notice_LayoutSwfView.SetEnable(true);
          m_Stamp_Nomal_Notice_LayoutSwfView.Play_Once();
        }
        else {
          // Without a pending notice the mark is hidden.
          m_Stamp_Nomal_Notice_LayoutSwfView.SetEnable(false);
        }
      }
      else {
        // Without stamp data the card button is disabled; its notice mark is not touched here.
        m_Stamp_Nomal_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
      }

      // スタンプ
      if (m_WorkData.m_GachaStampData_Event != null) {
        m_Stamp_Event_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
        // Same slot mapping as the normal stamp card, applied to the event card.
        if (GachaTool.s_LastView_Event.m_Notice_Reward > 0) {
          // リプレイスをクリア。
          m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(221, -1);
          m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(222, -1);
          m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(223, -1);
          m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(219, -1);
          m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(220, -1);
          m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, -1);
          // リプレイスを戻す。
          if (GachaTool.s_LastView_Event.m_Notice_Reward == 1) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 209);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 2) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 210);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 3) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 211);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 4) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 212);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 5) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 213);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 6) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 214);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 7) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 215);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 8) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 216);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 9) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(218, 217);
          }
          else if (GachaTool.s_LastView_Event.m_Notice_Reward == 10) {
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(220, 209);
            m_Stamp_Event_Notice_LayoutSwfView.ReplaceImage(219, 208);
          }
          // 再生モード。
          m_Stamp_Event_Notice_LayoutSwfView.SetLabel_Once(1, 1);
          m_Stamp_Event_Notice_LayoutSwfView.SetEnable(true);
          m_Stamp_Event_Notice_LayoutSwfView.Play_Once();
        }
        else {
          m_Stamp_Event_Notice_LayoutSwfView.SetEnable(false);
        }
      }
      else {
        m_Stamp_Event_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
      }

      // The enhance button is enabled on every call that shows the page.
      m_Enhance_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(true, true, true);
    }
    else {
      // Hiding the page hides only the header parts here; the screen itself was turned off above.
      m_LayoutData_ReturnButton.SetDisp(false);
      // The stone counter is hidden with icon type None; the weapon counter is left as it is.
      m_LayoutData_MagicStoneCount.SetDisp(false, LayoutDataResourceCount.IconType.None, false);
    }
  }

  // 一回ガチャ。
  private void cbButtonGachaOnce() {
    // Draw requests are accepted only while panel B is open, which keeps them out of the
    // hide/reopen sequence after a tab change. The draw item is preferred; otherwise the stone
    // price type follows m_PayFlag.
    if (m_LayoutScreen.OpenCloseAnime_GetFlag_Additional_B()) {
      // The list is read with m_Data_ListIndex, the tab SetDisp last set.
      GachaTool.GachaListItem gacha_list_item = m_WorkData.m_GachaList[m_Data_ListIndex];
      long once_gacha_count = -1;
      if (gacha_list_item != null) {
        once_gacha_count = gacha_list_item.GetGachaCount(true, 1);
      }
      if (once_gacha_count >= 0) {
        // A count of zero or more requests type 1 before any stone type is considered.
        m_CallBack.Req_Gacha(true, 1);
      }
      else if (gacha_list_item.m_PayFlag) {
        // Otherwise m_PayFlag picks type 2 and type 0 covers the rest, the same types SetDisp used
        // to decide the button's state.
        m_CallBack.Req_Gacha(true, 2);
      }
      else {
        m_CallBack.Req_Gacha(true, 0);
      }
    }
  }
  // 十回ガチャ。
  private void cbButtonGachaMulti() {
    // The same currency choice as the single draw, for the ten-draw button.
    if (m_LayoutScreen.OpenCloseAnime_GetFlag_Additional_B()) {
      GachaTool.GachaListItem gacha_list_item = m_WorkData.m_GachaList[m_Data_ListIndex];
      long multi_gacha_count = -1;
      if (gacha_list_item != null) {
        multi_gacha_count = gacha_list_item.GetGachaCount(false, 1);
      }
      if (multi_gacha_count >= 0) {
        m_CallBack.Req_Gacha(false, 1);
      }
      else if (gacha_list_item.m_PayFlag) {
        m_CallBack.Req_Gacha(false, 2);
      }
      else {
        m_CallBack.Req_Gacha(false, 0);
      }
    }
  }
  // バナー。
  private void cbButtonBanner() {
    // A tap only counts when the shown banner belongs to the current tab and that draw has a
    // non-empty link.
    if (m_Banner_ViewIndex == m_Data_ListIndex && m_Data_ListIndex >= 0 && m_WorkData.m_GachaList[m_Data_ListIndex].m_BannerUrl != null && m_WorkData.m_GachaList[m_Data_ListIndex].m_BannerUrl.Length > 0) {
      // Only the tab index goes to Req_Banner; the link stays in the work data.
      m_CallBack.Req_Banner(m_Data_ListIndex);
    }
  }
  // スキップ。
  private void cbButtonSkip() {
    // The tap asks for the opposite of the current skip setting.
    if (m_WorkData.m_AnimeSkip) {
      m_CallBack.Req_Skip(false);
    }
    else {
      m_CallBack.Req_Skip(true);
    }
  }
  // TAB選択。
  private void cbButtonSelectTab00() {
    // Each slot callback only forwards its fixed slot number.
    cbButtonSelectTab(0);
  }
  private void cbButtonSelectTab01() {
    cbButtonSelectTab(1);
  }
  private void cbButtonSelectTab02() {
    cbButtonSelectTab(2);
  }
  private void cbButtonSelectTab03() {
    cbButtonSelectTab(3);
  }
  private void cbButtonSelectTab04() {
    cbButtonSelectTab(4);
  }
  private void cbButtonSelectTab05() {
    cbButtonSelectTab(5);
  }
  /// <summary>
  /// Compares with m_WorkData.m_CurrentGachaIndex, not m_Data_ListIndex, so a tap on the tab the
  /// owner already treats as current does nothing.
  /// </summary>
  private void cbButtonSelectTab(int a_data_listindex) {
    // Reselecting the current tab does nothing. A new tab hides the buttons, notes, banner and
    // dots at once and restarts the button sequence at step 0, before the owner is asked to
    // switch.
    if (m_WorkData.m_CurrentGachaIndex != a_data_listindex) {
      this.SetDisp_GuideItem(0, 0);
      m_GachaButton_Once_Root.SetEnable(false);
      m_GachaButton_Multi_Root.SetEnable(false);
      m_GachaInfoWindow_Once_Root.SetEnable(false);
      m_GachaInfoWindow_Multi_Root.SetEnable(false);
      m_GachaItem_Root.SetEnable(false);
      m_Banner_LayoutImageButton.Set_Enable_ParentAbsoluteEnable_Active(false, false, false);
      // The banner animation is stopped and reset to step 0, so the new banner's intro can be
      // started by ContMain.
      m_Banner_LayoutSwfView.SetCustomPlayStep(0);
      m_Banner_LayoutSwfView.Play_Stop();
      m_Banner_LayoutSwfView.SetEnable(false);
      // Both banner indices are cleared, so ContMain will load and play the new tab's banner from
      // its intro.
      m_Banner_ViewIndexReq = -1;
      m_Banner_ViewIndex = -1;
      // Step 0 starts the hide, pause and refill sequence; step 20 fills the buttons from whatever
      // m_Data_ListIndex holds by then.
      m_GachaButton_Step = 0;
      // The owner is told last, after this page has hidden the old tab's parts.
      m_CallBack.Req_SelectTab(a_data_listindex);
    }
  }

  // ガイド項目。
  private void cbButtonGuideItem(int a_value) {
    // Turns a pressed dot position into an entry index by undoing the centring shift set by the
    // last SetDisp_GuideItem call. The request is picked up by the showcase state machine in
    // ContMain.
    int pos = a_value - m_GuideItem_CenteringAdd;
    // Example: with shift 3, a press on position 5 requests entry 2. A position left of the
    // centred range gives a negative pos, which the showcase treats the same as no request.
    if (a_value >= 0) {
      m_Attention_Index_Req = pos;
      // The dots are redrawn at once with the requested entry highlighted, before ContMain's step
      // 2 cuts the running entry short.
      SetDisp_GuideItem(m_Attention_Index_Req, m_Attention_IndexMax);
    }
  }

  // スタンプ。
  private void cbButtonStampNomal() {
    // The normal card passes true and the event card false, each with -1.0f.
    m_CallBack.Req_Stamp(true, -1.0f);
  }
  private void cbButtonStampEvent() {
    m_CallBack.Req_Stamp(false, -1.0f);
  }

  // 強化・売却画面を開く。
  private void cbButtonWeapon() {
    // Only forwards the request; this page's state does not change.
    m_CallBack.Req_Enhance();
  }

  // ガチャ情報の表示を先へ進める。
  private void cbButtonAttentionSkip() {
    // Only sets the flag; ContMain's step 2 reads it and acts only once the entry is past frame
    // 60.
    m_Attention_Skip_Req = true;
  }
}
