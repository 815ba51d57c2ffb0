/*
 * Runs the gacha screen as a step machine that advances once per frame. The caller starts it with
 * DispStart, then calls ContMain and ContGuiMain every frame until IsBusy reports false. Each
 * ContMain first applies the step and sub-step requested on the previous frame, then runs the
 * current step, then updates the GachaLayoutDataViewRoot and the network callback. UI code raises
 * intents through the public Req_* methods, and each of these only stores a parameter object.
 * VIEW_ACTION checks them in a fixed priority order and passes the chosen one to StartRequest, and
 * the handling steps end in RequestFix, which clears that request and names the next step. Results
 * for the caller are written into the CallBackResultData given to DispStart.
 */
using System.Collections.Generic;

//====================================================================================================
//====================================================================================================
//====================================================================================================
// GachaDisp_View
//====================================================================================================
//====================================================================================================
//====================================================================================================
/// <summary>
/// ガチャ画⾯画⾯表⽰クラス
/// </summary>
public class GachaDispView : IGachaLayoutDataViewRoot
						                 , ILayoutDataResourceCount
                 , ILayoutDataReturnButton
                 , ILayoutDataWeaponCount
{
  /// <summary>
  /// Key passed to GetTouchManager when STEP_LOAD builds the layout.
  /// </summary>
  public const string s_MyClassName = "GachaDispView";

  /// <summary>
  /// Stores the shared work data, the callback and the layer. It builds the dialog manager with
  /// eStep.NUM and STEP_DIALOGWAIT so dialogs can hand a step back to this machine. Everything else
  /// starts idle at NONE, and EndStartClear drops any pending request, so the first DispStart is
  /// accepted.
  /// </summary>
  public GachaDispView(GachaTool.GachaWorkData a_workdata, ComDisp2DDefaultCallBack a_callback, Render2DManager.eLayer a_layer)
  {
    this.m_WorkData = a_workdata;
    this.m_CallBack = a_callback;
    this.m_DialogWindow = new LayoutData_DialogStepManager<eStep>(this.m_CallBack, eStep.NUM, eStep.STEP_DIALOGWAIT);
    this.m_Layer = a_layer;

    this.m_LayoutData = null;
    this.m_LayoutDataStepManager = null;
    this.m_Step = eStep.NONE;
    this.m_StepReq = eStep.NONE;
    this.m_SubStep = 0;
    this.m_SubStepReq = false;

    this.m_Exit_FadeKey = null;
    this.m_Exit_DelayCount = 0;

    this.EndStartClear();
  }

  /// <summary>
  /// レスポンスを得るタイプ
  /// </summary>
  private delegate void Call_RequestFix();

  /// <summary>
  /// リクエスト開始
  /// </summary>
  /// <param name="a_step_to"></param>
  /// <param name="a_callback"></param>
  /// <returns></returns>
  private eStep StartRequest(eStep a_step_to, Call_RequestFix a_callback)
  {
    // Input stays off while a request is handled; VIEW_ACTION turns it back on in its sub-step 0.
    if (this.m_LayoutData != null)
    {
      this.m_LayoutData.SetInput(false);
    }
    // Clearing first leaves the += holding only this one reset method, so RequestFix never runs a
    // reset left over from an earlier request.
    this.m_Call_RequestFix = null;
    this.m_Call_RequestFix += a_callback;

    return a_step_to;
  }

  /// <summary>
  /// レスポンスの取得
  /// </summary>
  /// <param name="a_step_to"></param>
  /// <returns></returns>
  private eStep RequestFix(eStep a_step_to)
  {
    // Input stays off across the change. VIEW_ACTION enables it again in sub-step 0, and the exit
    // steps leave it off.
    if (this.m_LayoutData != null)
    {
      this.m_LayoutData.SetInput(false);
    }
    // Runs the reset method stored by StartRequest, which nulls that request's parameter so
    // VIEW_ACTION will not pick it again. StartRequest must have run first, because Invoke on a
    // null delegate throws NullReferenceException.
    this.m_Call_RequestFix.Invoke();
    this.m_Call_RequestFix = null;

    return a_step_to;
  }

  /// <summary>
  /// サウンド再⽣のリクエスト
  /// </summary>
  /// <param name="a_sounddata"></param>
  public void Req_PlaySound(CallBackSoundData a_sounddata)
  {
    this.m_CallBack.PlaySound(a_sounddata);
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_ReturnButton_Param
  {
  }

  /// <summary>
  /// Non-null means a return request is pending; only its presence matters, since the class carries
  /// no data.
  /// </summary>
  private Req_ReturnButton_Param m_Req_ReturnButton_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_ReturnButton_Reset()
  {
    this.m_Req_ReturnButton_Param = null;
  }

  /// <summary>
  /// 戻るボタンのリクエスト
  /// </summary>
  public void Req_ReturnButton()
  {
    // Only the first request is kept. Later calls made while one is pending are ignored until the
    // matching _Reset runs; the other Req_* methods work the same way.
    if (this.m_Req_ReturnButton_Param == null)
    {
      this.m_Req_ReturnButton_Param = new Req_ReturnButton_Param();
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_ErrorMessage_Param
  {
  }

  private Req_ErrorMessage_Param m_Req_ErrorMessage_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_ErrorMessage_Reset()
  {
    this.m_Req_ErrorMessage_Param = null;
  }

  /// <summary>
  /// エラー表⽰のリクエスト
  /// </summary>
  public void Req_ErrorMessage()
  {
    // VIEW_ACTION also raises this itself on every frame in which m_WorkData.m_GachaToTopMessage
    // is non-null.
    if (this.m_Req_ErrorMessage_Param == null)
    {
      this.m_Req_ErrorMessage_Param = new Req_ErrorMessage_Param();
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_LoadList_Param
  {
  }

  private Req_LoadList_Param m_Req_LoadList_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_LoadList_Reset()
  {
    this.m_Req_LoadList_Param = null;
  }

  /// <summary>
  /// キャッシュ破棄画⾯へ遷移するリクエスト
  /// </summary>
  public void Req_LoadList()
  {
    // VIEW_ACTION also raises this itself while m_WorkData.m_Need_LoadList is set.
    if (this.m_Req_LoadList_Param == null)
    {
      this.m_Req_LoadList_Param = new Req_LoadList_Param();
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_SelectTab_Param
  {
    /// <summary>
    /// Index into m_WorkData.m_GachaList. REQ_SELECTTAB copies it to m_CurrentGachaIndex without
    /// checking it, and VIEW_START then resets an out-of-range value to 0.
    /// </summary>
    public int m_Data_ListIndex = -1;
    public Req_SelectTab_Param(int a_data_listindex)
    {
      this.m_Data_ListIndex = a_data_listindex;
    }
  }

  private Req_SelectTab_Param m_Req_SelectTab_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_SelectTab_Reset()
  {
    this.m_Req_SelectTab_Param = null;
  }

  /// <summary>
  /// タブ切り替えのリクエスト
  /// </summary>
  public void Req_SelectTab(int a_data_listindex)
  {
    // If a tab request is already pending, a second tab choice is dropped, so the first index
    // tapped wins.
    if (this.m_Req_SelectTab_Param == null)
    {
      this.m_Req_SelectTab_Param = new Req_SelectTab_Param(a_data_listindex);
    }
  }

  private class Req_Skip_Param
  {
    /// <summary>
    /// Copied to m_WorkData.m_AnimeSkip by REQ_SKIP, which then redraws through VIEW_START.
    /// </summary>
    public bool m_Flag = false;
    public Req_Skip_Param(bool a_flag)
    {
      this.m_Flag = a_flag;
    }
  }

  private Req_Skip_Param m_Req_Skip_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_Skip_Reset()
  {
    this.m_Req_Skip_Param = null;
  }

  /// <summary>
  /// スキップリクエスト
  /// </summary>
  public void Req_Skip(bool a_flag)
  {
    if (this.m_Req_Skip_Param == null)
    {
      this.m_Req_Skip_Param = new Req_Skip_Param(a_flag);
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_Info_Param
  {
  }

  private Req_Info_Param m_Req_Info_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_Info_Reset()
  {
    this.m_Req_Info_Param = null;
  }

  /// <summary>
  /// ガチャ詳細画⾯へ遷移するリクエスト
  /// </summary>
  public void Req_Info()
  {
    if (this.m_Req_Info_Param == null)
    {
      this.m_Req_Info_Param = new Req_Info_Param();
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_Shop_Param
  {
    /// <summary>
    /// Fresh result object made by Req_Shop; the shop steps here read only m_ShopTabType.
    /// </summary>
    public CallBackResultData m_ResultData = null;               //受け渡し⽤データ
    public ComShop.eTabType m_ShopTabType = ComShop.eTabType.EQUIP;
    public Req_Shop_Param(CallBackResultData a_resultdata, ComShop.eTabType a_shoptabtype)
    {
      this.m_ResultData = a_resultdata;
      this.m_ShopTabType = a_shoptabtype;
    }
  }

  private Req_Shop_Param m_Req_Shop_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_Shop_Reset()
  {
    this.m_Req_Shop_Param = null;
  }

  /// <summary>
  /// ショップ画⾯へ遷移するリクエスト
  /// </summary>
  public void Req_Shop(ComShop.eTabType a_shoptabtype)
  {
    if (this.m_Req_Shop_Param == null)
    {
      this.m_Req_Shop_Param = new Req_Shop_Param(new CallBackResultData(), a_shoptabtype);
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_Gacha_Param
  {
    /// <summary>
    /// True for a single pull. False makes REQ_GACHA use m_Multi_CreateCount and the Multi cost
    /// fields.
    /// </summary>
    public bool m_IsOnce = true;             //単発・複合ｵﾌﾟｼｮﾝ
    /// <summary>
    /// Chooses the cost source. Kind 1 uses the row's own item and its item costs, while kind 2 and
    /// any other value use the magic stone costs. Kind 2 and the rest differ only in their dialog
    /// labels.
    /// </summary>
    public int m_UseKind = 0;               //使用種別
    /// <summary>
    /// Set in REQ_GACHA only for use kind 1, and reported as itemid by REQ_GACHA_OK_WAIT; it stays
    /// -1 for the other kinds.
    /// </summary>
    public long m_ItemID = -1;              //アイテムＩＤ
    public Req_Gacha_Param(bool a_isonce, int a_usekind)
    {
      this.m_IsOnce = a_isonce;
      this.m_UseKind = a_usekind;
      this.m_ItemID = -1;
    }
  }

  private Req_Gacha_Param m_Req_Gacha_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_Gacha_Reset()
  {
    this.m_Req_Gacha_Param = null;
  }

  /// <summary>
  /// ガチャ実⾏画⾯へ遷移するリクエスト
  /// </summary>
  public void Req_Gacha(bool a_isonce, int a_usekind)
  {
    if (this.m_Req_Gacha_Param == null)
    {
      this.m_Req_Gacha_Param = new Req_Gacha_Param(a_isonce, a_usekind);
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_Banner_Param
  {
    /// <summary>
    /// Row in m_GachaList whose m_BannerUrl REQ_BANNER_YES opens; the row is fixed when the request
    /// is made, not when the dialog closes.
    /// </summary>
    public int m_Data_ListIndex = -1;
    public Req_Banner_Param(int a_data_listindex)
    {
      this.m_Data_ListIndex = a_data_listindex;
    }
  }

  private Req_Banner_Param m_Req_Banner_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_Banner_Reset()
  {
    this.m_Req_Banner_Param = null;
  }

  /// <summary>
  /// バナーボタンのリクエスト 
  /// </summary>
  public void Req_Banner(int a_data_listindex)
  {
    if (this.m_Req_Banner_Param == null)
    {
      this.m_Req_Banner_Param = new Req_Banner_Param(a_data_listindex);
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_WeaponMax_Param
  {
  }

  private Req_WeaponMax_Param m_Req_WeaponMax_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_WeaponMax_Reset()
  {
    this.m_Req_WeaponMax_Param = null;
  }

  /// <summary>
  /// 武器MAX確認画⾯へ遷移するリクエスト
  /// </summary>
  public void Req_WeaponMax()
  {
    if (this.m_Req_WeaponMax_Param == null)
    {
      this.m_Req_WeaponMax_Param = new Req_WeaponMax_Param();
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_Stamp_Param
  {
    /// <summary>
    /// Result slot handed to Req_GachaDisp_Stamp. REQ_STAMP_VIEW_END reads its scenechange and
    /// result_indexlist afterwards.
    /// </summary>
    public CallBackResultData m_ResultData = null;               //受け渡し⽤データ
    /// <summary>
    /// True picks the normal stamp card and false the event card; the value is reported back as
    /// nomalmode 1 or 0.
    /// </summary>
    public bool m_NomalMode = false;
    /// <summary>
    /// Scroll position for the stamp screen. REQ_GACHA_CANCEL_TOSTAMP passes -1, and VIEW_ACTION
    /// passes the value stored in the work data.
    /// </summary>
    public float m_ScrollBarValue = -1f;
    public Req_Stamp_Param(CallBackResultData a_resultdata, bool a_nomalmode, float a_scrollbarvalue)
    {
      this.m_ResultData = a_resultdata;
      this.m_NomalMode = a_nomalmode;
      this.m_ScrollBarValue = a_scrollbarvalue;
    }
  }

  private Req_Stamp_Param m_Req_Stamp_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_Stamp_Reset()
  {
    this.m_Req_Stamp_Param = null;
  }

  /// <summary>
  /// スタンプ表⽰画⾯へ遷移するリクエスト
  /// </summary>
  public void Req_Stamp(bool a_nomalmode, float a_scrollbarvalue)
  {
    if (this.m_Req_Stamp_Param == null)
    {
      // The stamp screen gets its own result object, separate from m_ResultData, so its outcome
      // can be checked before anything is copied to the caller.
      this.m_Req_Stamp_Param = new Req_Stamp_Param(new CallBackResultData(), a_nomalmode, a_scrollbarvalue);
    }
  }

  /// <summary>
  /// リクエスト制御⽤のクラス。ボタンやリスト操作により、次の画⾯が
  /// 要求された時に、ここにデータがセットされる。
  /// </summary>
  private class Req_Enhance_Param
  {
  }

  private Req_Enhance_Param m_Req_Enhance_Param = null;

  /// <summary>
  /// リクエスト制御⽤変数をクリアする
  /// </summary>
  private void Req_Enhance_Reset()
  {
    this.m_Req_Enhance_Param = null;
  }

  /// <summary>
  /// 強化画⾯へ遷移するリクエスト
  /// </summary>
  public void Req_Enhance()
  {
    if (this.m_Req_Enhance_Param == null)
    {
      this.m_Req_Enhance_Param = new Req_Enhance_Param();
    }
  }

  /// <summary>
  /// 開始処理。
  /// </summary>
  public void InitStart()
  {
  }

  /// <summary>
  /// 終了処理。
  /// </summary>
  public void SetFinish()
  {
    // Releases only the layout and leaves the step fields untouched. The layout calls in ContMain
    // are null-guarded, so stepping continues without a layout.
    if(this.m_LayoutData!=null){
      this.m_LayoutData.SetFinish();
      this.m_LayoutData=null;
    }
    this.m_LayoutDataStepManager=null;
  }

  /// <summary>
  /// 開始，終了時のクリア処理。
  /// </summary>
  private void EndStartClear()
  {
    // Shared by the constructor, DispStart and STEP_EXITWAIT. It resets the open-animation flag
    // and the result slot, finishes and drops the layout, and clears every pending request, so a
    // new display starts with nothing left over.
    this.m_DispLayout = false;
    this.m_ResultData = null;
    this.m_Call_RequestFix = null;

    if (this.m_LayoutData != null)
    {
      this.m_LayoutData.SetFinish();
      this.m_LayoutData = null;
    }
    this.m_LayoutDataStepManager = null;
    this.m_ComDisp2DLoadList = null;

    this.Req_ReturnButton_Reset();
    this.Req_ErrorMessage_Reset();
    this.Req_LoadList_Reset();
    this.Req_SelectTab_Reset();
    this.Req_Skip_Reset();
    this.Req_Info_Reset();
    this.Req_Shop_Reset();
    this.Req_Gacha_Reset();
    this.Req_Banner_Reset();
    this.Req_WeaponMax_Reset();
    this.Req_Stamp_Reset();
    this.Req_Enhance_Reset();
  }

  /// <summary>
  /// 全てのUI⼊⼒を不許可にする。
  /// </summary>
  /// <param name="a_flag"></param>
  public void SetMustDisableEvent(bool a_flag)
  {
    // Does nothing until STEP_LOAD has built the layout.
    if (this.m_LayoutData != null)
    {
      this.m_LayoutData.SetMustDisableEvent(a_flag);
    }
  }

  private Render2DManager.eLayer m_Layer = Render2DManager.eLayer.NUM;

  public void SetLayer(Render2DManager.eLayer a_layer, Render2DManager.eLayer a_layer_mask, Render2DManager.eLayer a_layer_additional)
  {
    // Stored so that a layout built later in STEP_LOAD uses this layer; the weapon-max dialogs
    // also open one layer above it.
    this.m_Layer = a_layer;
    if (this.m_LayoutData != null)
    {
      this.m_LayoutData.SetLayer(a_layer, a_layer_mask, a_layer_additional);
    }
  }

  //依頼に対して返答をするためのもの
  private GachaTool.GachaWorkData m_WorkData = null;           //受け渡し⽤データ
  /// <summary>
  /// Caller's result slot from DispStart. The exit steps write issuccess, scenechange, message and
  /// result_indexlist into it, and each write is skipped when it is null.
  /// </summary>
  private CallBackResultData m_ResultData = null;               //受け渡し⽤データ

  private ComDisp2DDefaultCallBack m_CallBack = null;

  /// <summary>
  /// Shows modal dialogs. Each StartDialog_* returns the step to switch to, and STEP_DIALOGWAIT
  /// drives the dialog through Action_Main, which receives m_StepReq by reference.
  /// </summary>
  private LayoutData_DialogStepManager<eStep> m_DialogWindow = null;
  /// <summary>
  /// Built in STEP_LOAD around the layout and used only by STEP_LAYOUTACTION.
  /// </summary>
  private LayoutDataStepManager<eStep> m_LayoutDataStepManager = null;

  /// <summary>
  /// 表⽰依頼
  /// </summary>
  /// <param name="a_resultdata"></param>
  /// <returns>依頼受付成功時 true / 依頼受付失敗時 false</returns>
  public bool DispStart(CallBackResultData a_resultdata)
  {
    // Accepted only when idle, meaning both the current and the requested step are NONE. A busy
    // screen returns false and keeps its state; for example, a second call during VIEW_ACTION
    // leaves the old result slot in place.
    if ((this.m_StepReq == eStep.NONE) && (this.m_Step == eStep.NONE))
    {
      // Takes effect on the next ContMain, which moves to STEP_LOAD at sub-step 0.
      this.m_StepReq = eStep.STEP_LOAD;

      this.EndStartClear();

      this.m_ResultData = a_resultdata;
      this.m_ComDisp2DLoadList = null;

      return true;
    }
    return false;
  }

  /// <summary>
  /// 処理中かどうか
  /// </summary>
  /// <returns></returns>
  public bool IsBusy(bool a_complete_stop)
  {
    // Idle only when no step is running and none is requested.
    if ((this.m_StepReq == eStep.NONE) && (this.m_Step == eStep.NONE))
    {
      return false;
    }
    // In STEP_EXITWAIT the screen is already leaving. With a false argument it counts as done
    // while the layout finishes its disable, and with true it stays busy until EndStartClear
    // returns it to NONE.
    if (this.m_Step == eStep.STEP_EXITWAIT)
    {
      if (!a_complete_stop)
      {
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// 描画制御のGUIﾒｲﾝ処理。
  /// 呼び出し元は、このメソッドをコールしなければならない。
  /// </summary>
  public void ContGuiMain()
  {
    // The dialog GUI runs before the layout GUI on each call.
    this.m_DialogWindow.Action_GuiMain();
    if (this.m_LayoutData != null)
    {
      this.m_LayoutData.ContGuiMain();
    }
  }



  /// <summary>
  /// True from the open animation until a close animation. It keeps SetDisp_SetOpenAnime to once
  /// per display and lets the close animation start only when the screen was opened.
  /// </summary>
  private bool m_DispLayout = false;
  /// <summary>
  /// Set only in STEP_INIT, so SetDisp_Chara runs on the first VIEW_START pass but not on later
  /// returns to VIEW_START, such as tab changes.
  /// </summary>
  private bool m_Chara_Request = false;

  /// <summary>
  /// Non-null only from REQ_LOADLIST until the EXIT input seen in REQ_LOADLIST_WAIT.
  /// </summary>
  private ComDisp2DLoadList m_ComDisp2DLoadList = null;

  /// <summary>
  /// 描画制御コンテンツメイン処理。
  /// 呼び出し元は、このメソッドをコールしなければならない。
  /// </summary>
  public bool ContMain(bool a_uic_flag)
  {
    // The UI flag is passed unchanged to the layout's ContMain at the end.
    bool l_ret_b = a_uic_flag;

    // Requests made on the previous frame are applied here, so a step sees its own changes one
    // call later. The sub-step is raised first and a step change then resets it to 0, so when both
    // were requested the new step starts at sub-step 0.
    if (this.m_SubStepReq)
    {
      this.m_SubStepReq = false;
      this.m_SubStep++;
    }
    if (this.m_Step != this.m_StepReq)
    {
      this.m_Step = this.m_StepReq;
      this.m_SubStep = 0;
    }
    // While idle, ContMain returns false at once and skips the layout and network updates below.
    if (this.m_Step == eStep.NONE)
    {
      return false;
    }

    // Called on every active frame before the current step runs.
    ComDisp2DJumpSceneRequest.ErrorPage_JumpWaitRequest();

    switch (this.m_Step)
    {
      case eStep.STEP_EXITSTART:
        {
          // Waits for any running fade, and for the layout to accept its asset-bundle end request,
          // before starting the exit.
          if (this.m_SubStep == 0)
          {
						if(Fader.ChkFadeNow())//フェードに伴う、裏黒期間中
							break;

            if ((this.m_LayoutData != null) && (!this.m_LayoutData.SetDisp_AssetBundleEndRequest()))
            {
              break;
            }

            // With a fade key set, FadeCheck reports whether a fade is involved, and the layout
            // starts disabling with m_Exit_DelayCount. Without a key the flag stays false and
            // DisableStart is not called, so the exit goes straight to STEP_EXITWAIT.
            bool l_fadeflag = false;
            if (this.m_Exit_FadeKey != null)
            {
              this.m_CallBack.FadeCheck(false, this.m_Exit_FadeKey, ref l_fadeflag);
             
              if (this.m_LayoutData != null) 
              {
                this.m_LayoutData.DisableStart (l_fadeflag, this.m_Exit_DelayCount);
              } 
            }
            if (l_fadeflag)
            {
              this.m_SubStepReq = true;
            }
            else
            {
              this.m_StepReq = eStep.STEP_EXITWAIT;
            }
            break;
          }
          // Reached only when a fade was involved; it waits for the fade to end before moving on
          // to wait for the layout.
          if (this.m_SubStep == 1)
          {
						if(Fader.ChkFadeNow())//フェードに伴う、裏黒期間中
							break;
						
            this.m_StepReq = eStep.STEP_EXITWAIT;
            break;
          }
          break;
        }
      case eStep.STEP_EXITWAIT:
        {
          // Waits until the layout has finished disabling. EndStartClear then finishes the layout,
          // the screen goes idle, and DispStart is accepted again.
          if ((this.m_LayoutData != null) && (this.m_LayoutData.IsDisableNow()))
          {
            break;
          }
          this.EndStartClear();
          this.m_StepReq = eStep.NONE;
          break;
        }

      case eStep.STEP_DIALOGWAIT:
        {
          this.m_DialogWindow.Action_Main(ref this.m_StepReq);
          break;
        }

      case eStep.STEP_LAYOUTACTION:
        {
          if (this.m_LayoutDataStepManager != null)
          {
            this.m_LayoutDataStepManager.Action(ref this.m_StepReq);
          }
          break;
        }

			// データ初期化処理
			case eStep.STEP_LOAD:
			{
				// Creates and starts the layout if none exists, using the touch manager fetched
				// under s_MyClassName, then wraps it in a new step manager.
				if(this.m_SubStep == 0)
				{
					if(this.m_LayoutData == null)
					{
						Layout2TouchManager l_layout2touchmanager = null;
						this.m_CallBack.GetTouchManager(GachaDispView.s_MyClassName,ref l_layout2touchmanager);
						
						this.m_LayoutData = new GachaLayoutDataViewRoot(this.m_WorkData,this,this.m_Layer,this.m_CallBack.GetLayoutItemCollector(), l_layout2touchmanager);
						this.m_LayoutData.InitStart();
					}
					this.m_LayoutDataStepManager = new LayoutDataStepManager<eStep>(this.m_LayoutData, eStep.STEP_LAYOUTACTION);
          this.m_SubStepReq = true;
					break;
				}
				// 初期化待ち
				if(this.m_SubStep == 1)
				{
					// Moves on only when no fade is running, no network call is busy and the
					// layout has finished initializing; all three are checked again each frame.
					if(Fader.ChkFadeNow())//フェードに伴う、裏黒期間中
						break;
					if(this.m_CallBack.IsBusy_Net())
						break;
					
					if((this.m_LayoutData != null)&&(this.m_LayoutData.IsInitNow()))
						break;
					
					this.m_StepReq = eStep.STEP_INIT;
					break;
				}
        break;
			}
      case eStep.STEP_INIT:
        {
          if (this.m_SubStep == 0)
          {
            // Marks the character display for the next VIEW_START pass.
            this.m_Chara_Request = true;
            this.m_StepReq = eStep.VIEW_START;
            break;
          }
          break;
        }
      case eStep.VIEW_START:
        {
          if (this.m_SubStep == 0)
          {
            // The network fetches are only issued here, and sub-step 1 waits for IsBusy_Net to
            // clear before reading m_GachaList. The stamp list is not fetched while
            // m_Need_GachaStampList_Wait is set.
            if (this.m_WorkData.m_Need_GachaList)
            {
              this.m_CallBack.Req_GachaNet_GetGachaList(new CallBackResultData(), this.m_WorkData);
            }
            if ((!this.m_WorkData.m_Need_GachaStampList_Wait) && (this.m_WorkData.m_Need_GachaStampList))
            {
              this.m_CallBack.Req_GachaNet_GetGachaStampList(new CallBackResultData(), this.m_WorkData);
            }
            this.m_SubStepReq = true;
            break;
          }
          if (this.m_SubStep == 1)
          {
						if(Fader.ChkFadeNow())//フェードに伴う、裏黒期間中
							break;
						
            if (this.m_CallBack.IsBusy_Net())
            {
              break;
            }

            // A requested kind selects the row with that m_Kind. The loop does not stop at a
            // match, so with duplicate kinds the last one wins, and with no match the index stays
            // as it was. Setting the request to -1 consumes it.
            if (this.m_WorkData.m_KindReq > 0)
            {
              for (int ii = 0; ii < this.m_WorkData.m_GachaList.Count; ii++)
              {
                if (this.m_WorkData.m_GachaList[ii].m_Kind == this.m_WorkData.m_KindReq)
                {
                  this.m_WorkData.m_CurrentGachaIndex = ii;
                }
              }
              this.m_WorkData.m_KindReq = -1;
            }
            // Any index outside 0..Count-1 falls back to 0. For example, with Count 3 an index of
            // 5 or -1 becomes 0, and an index of 2 stays 2.
            if ((0 <= this.m_WorkData.m_CurrentGachaIndex) && (this.m_WorkData.m_CurrentGachaIndex < this.m_WorkData.m_GachaList.Count))
            {
            }
            else
            {
              this.m_WorkData.m_CurrentGachaIndex = 0;
            }

            if (this.m_LayoutData != null)
            {
              this.m_LayoutData.SetDisp(true, this.m_WorkData.m_CurrentGachaIndex);
            }
            if (this.m_LayoutData != null)
            {
              this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.AlwaysOn);
            }
            if (this.m_Chara_Request)
            {
              this.m_Chara_Request = false;
              if (this.m_LayoutData != null)
              {
                this.m_LayoutData.SetDisp_Chara();
              }
            }
            // The open animation plays only on the first pass after loading, or after a close
            // animation has cleared m_DispLayout.
            if (!this.m_DispLayout)
            {
              this.m_DispLayout = true;
              if (this.m_LayoutData != null)
              {
                this.m_LayoutData.SetDisp_SetOpenAnime();
              }
          }
            this.m_StepReq = eStep.VIEW_ACTION;
            break;
          }
          break;
        }
      case eStep.VIEW_ACTION:
        {
          if (this.m_SubStep == 0)
          {
            // Runs once each time VIEW_ACTION is entered. It fades in when FadeCheck asks for a
            // fade and the screen is faded out, then turns input back on after StartRequest
            // disabled it.
            bool l_fadeflag = false;
            this.m_CallBack.FadeCheck(true, "FADEKEY_VIEW", ref l_fadeflag);
            if (l_fadeflag)
            {
							
              if(Fader.ChkFadeOut())
              {
								Fader.StartFadeIn();
              }
            }

            // Turns a stamp notice into a queued stamp-open request unless one is already queued.
            // The normal card is checked before the event card, so when both have notices the
            // normal one opens.
            if (!this.m_WorkData.m_Need_OpenStampRequest)
            {
              if (GachaTool.s_LastView_Nomal.m_Notice_Stamp)
              {
                this.m_WorkData.m_Need_OpenStampRequest = true;
                this.m_WorkData.m_Need_OpenStampRequest_NomalMode = true;
                this.m_WorkData.m_Need_OpenStampRequest_ScrollBarValue = -1;
              }
              else if (GachaTool.s_LastView_Event.m_Notice_Stamp)
              {
                this.m_WorkData.m_Need_OpenStampRequest = true;
                this.m_WorkData.m_Need_OpenStampRequest_NomalMode = false;
                this.m_WorkData.m_Need_OpenStampRequest_ScrollBarValue = -1;
              }
            }

            if (this.m_LayoutData != null)
            {
              this.m_LayoutData.SetInput(true);
            }
            this.m_SubStepReq = true;
          }

          //リクエストはないか調べる。
          if ((ComDisp2DJumpSceneRequest.IsRequest()) || (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest()))
          {
            // These checks run on every frame, including the first. A scene-jump or error-page
            // request from outside becomes a return request.
            this.Req_ReturnButton();
          }

          if (this.m_WorkData.m_GachaToTopMessage != null)
          {
            this.Req_ErrorMessage();
          }
          if (this.m_WorkData.m_Need_LoadList)
          {
            this.Req_LoadList();
          }

          //トップ へ戻る
          if (this.m_Req_ReturnButton_Param != null)
          {
            // Requests are taken in this fixed order, one per frame. A lower request stays pending
            // until the screen comes back to VIEW_ACTION, and return and error come first so they
            // take precedence over the rest.
            this.m_StepReq = this.StartRequest(eStep.REQ_RETURNBUTTON, new Call_RequestFix(this.Req_ReturnButton_Reset));
            break;
          }

          if (this.m_Req_ErrorMessage_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_ERRORMESSAGE, new Call_RequestFix(this.Req_ErrorMessage_Reset));
            break;
          }

          //スタンプ表示要求
          {
            // Queued stamp-open work becomes a Req_Stamp, and its work-data fields are cleared so
            // it is posted only once. It is handled in its place in the order below, after any
            // higher request.
            if (this.m_WorkData.m_Need_OpenStampRequest)
            {
              this.Req_Stamp(this.m_WorkData.m_Need_OpenStampRequest_NomalMode, this.m_WorkData.m_Need_OpenStampRequest_ScrollBarValue);
              this.m_WorkData.m_Need_OpenStampRequest = false;
              this.m_WorkData.m_Need_OpenStampRequest_NomalMode = false;
              this.m_WorkData.m_Need_OpenStampRequest_ScrollBarValue = -1;
            }
          }



          if (this.m_Req_LoadList_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_LOADLIST, new Call_RequestFix(this.Req_LoadList_Reset));
            break;
          }
          if (this.m_Req_SelectTab_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_SELECTTAB, new Call_RequestFix(this.Req_SelectTab_Reset));
            break;
          }
          if (this.m_Req_Skip_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_SKIP, new Call_RequestFix(this.Req_Skip_Reset));
            break;
          }
          if (this.m_Req_Info_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_INFO, new Call_RequestFix(this.Req_Info_Reset));
            break;
          }
          if (this.m_Req_Shop_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_SHOP, new Call_RequestFix(this.Req_Shop_Reset));
            break;
          }
          if (this.m_Req_Gacha_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_GACHA, new Call_RequestFix(this.Req_Gacha_Reset));
            break;
          }
          if (this.m_Req_Banner_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_BANNER, new Call_RequestFix(this.Req_Banner_Reset));
            break;
          }
          if (this.m_Req_WeaponMax_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_WEAPONMAX, new Call_RequestFix(this.Req_WeaponMax_Reset));
            break;
          }
          if (this.m_Req_Stamp_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_STAMP, new Call_RequestFix(this.Req_Stamp_Reset));
            break;
          }
          if (this.m_Req_Enhance_Param != null)
          {
            this.m_StepReq = this.StartRequest(eStep.REQ_ENHANCE, new Call_RequestFix(this.Req_Enhance_Reset));
            break;
          }

          break;
        }

      /// <summary>
      /// 戻るボタンリクエスト
      /// </summary>
      case eStep.REQ_RETURNBUTTON:
        {
          // The close animation starts only if the open one was shown, as m_DispLayout records.
          if (this.m_DispLayout)
          {
            this.m_DispLayout = false;
            if (this.m_LayoutData != null)
            {
              this.m_LayoutData.SetDisp_SetCloseAnime();
            }
          }
          this.m_StepReq = eStep.REQ_RETURNBUTTON_WAIT;
          break;
        }

      /// <summary>
      ///戻るボタン待ち
      /// </summary>
      case eStep.REQ_RETURNBUTTON_WAIT:
        {
          // Waits for the close animation, then exits with a fade-out and a successful result;
          // scenechange is left as it was.
          if ((this.m_LayoutData != null) && (this.m_LayoutData.SetDisp_IsAnime()))
          {
            break;
          }

          this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
          this.m_Exit_DelayCount = -1;
          if (this.m_ResultData != null)
          {
            this.m_ResultData.issuccess = true;
            this.m_ResultData.message = CallBackResultData.eMessage.None;
          }
          this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
          break;
        }

      /// <summary>
      ///エラーページ表示
      /// </summary>
      case eStep.REQ_ERRORMESSAGE:
        {
          // Switches the additional GUI type from the AlwaysOn set in VIEW_START to On while the
          // dialog is open.
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }
          // The message goes to the OK dialog and is then cleared, so VIEW_ACTION does not raise
          // the error request again on return.
          this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_ERRORMESSAGE_END, null, new Label_Id_And_Args(0, this.m_WorkData.m_GachaToTopMessage), Render2DManager.eLayer.TOP, null);
          this.m_WorkData.m_GachaToTopMessage = null;
          break;
        }
      /// <summary>
      ///エラーページ 
      /// </summary>
      case eStep.REQ_ERRORMESSAGE_END:
        {
          // RequestFix clears the error request, which stayed set while the dialog was open.
          this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
          break;

        }

      /// <summary>
      /// タブ切り替え
      /// </summary>
      case eStep.REQ_SELECTTAB:
        {
          // The index is not checked here; VIEW_START resets an out-of-range value to 0 and
          // redraws with SetDisp.
          this.m_WorkData.m_CurrentGachaIndex = this.m_Req_SelectTab_Param.m_Data_ListIndex;
          this.m_StepReq = this.RequestFix(eStep.VIEW_START);
          break;
        }

      /// <summary>
      /// 演出スキップの完了 
      /// </summary>
      case eStep.REQ_SKIP:
        {
          // Returns through VIEW_START so the layout is shown again with the new skip setting.
          this.m_WorkData.m_AnimeSkip = this.m_Req_Skip_Param.m_Flag;
          this.m_StepReq = this.RequestFix(eStep.VIEW_START);
          break;
        }

      /// <summary>
      ///ガチャ詳細画⾯展開 
      /// </summary>
      case eStep.REQ_INFO:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }
          // Reads m_GachaInfo of the current row. VIEW_START has already bounded the index, which
          // here requires the list to hold at least one row.
          this.m_StepReq = this.m_DialogWindow.StartDialog_Ok_AutoSize(eStep.REQ_INFO_END, null, new Label_Id_And_Args(0, this.m_WorkData.m_GachaList[this.m_WorkData.m_CurrentGachaIndex].m_GachaInfo), Render2DManager.eLayer.TOP, null);
          break;
        }

      /// <summary>
      ///ガチャ詳細画⾯完了 
      /// </summary>
      case eStep.REQ_INFO_END:
        {
          this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
          break;
        }

      /// <summary>
      /// ショップリクエスト
      /// </summary>
      case eStep.REQ_SHOP:
        {
          // Moves on to REQ_SHOP_VIEW on the next frame.
          this.m_StepReq = eStep.REQ_SHOP_VIEW;
          break;
        }
      /// <summary>
      /// ショップ表⽰画⾯展開
      /// </summary>
      case eStep.REQ_SHOP_VIEW:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }

          //Btn_Shopのアニメを止める
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetDisp_AttentionAnimeFlag(false);
          }

          // Opens the shop dialog on the requested tab. REQ_SHOP_VIEW_END then compares the dialog
          // manager's pre-shop magic stone count with ComUser.MagStoneRest.
          this.m_StepReq = this.m_DialogWindow.StartDialog_Shop(eStep.REQ_SHOP_VIEW_END, ComShop.eShopType.ALL, this.m_Req_Shop_Param.m_ShopTabType, null);
          break;
        }
      /// <summary>
      /// ショップから完了
      /// </summary>
      case eStep.REQ_SHOP_VIEW_END:
        {
          //Btn_Shopのアニメを戻す
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetDisp_AttentionAnimeFlag(true);
          }

          // Any change in magic stones, up or down, marks the gacha list for reload and goes back
          // through VIEW_START. With no change the screen returns straight to VIEW_ACTION.
          if (this.m_DialogWindow.GetBeforeShopState().magicstone != ComUser.MagStoneRest)
          {//消費あれば再読みしてから始める
            this.m_WorkData.m_Need_GachaList = true;
            this.m_StepReq = this.RequestFix(eStep.VIEW_START);
          }
          else
          {
            this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
          }
          break;
        }

      /// <summary>
      ///ガチャ遷移準備 
      /// </summary>
      case eStep.REQ_GACHA:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }

          {
            // The request stays pending through every dialog below, so later steps can still read
            // m_Req_Gacha_Param; only RequestFix in a later step clears it.
            GachaTool.GachaListItem l_gachalistitem = this.m_WorkData.m_GachaList[this.m_WorkData.m_CurrentGachaIndex];
            //消費アイテム確認
            long l_itemcount = l_gachalistitem.GetGachaCount(this.m_Req_Gacha_Param.m_IsOnce, this.m_Req_Gacha_Param.m_UseKind);
            // Pull count shown in the confirmation: 1 for a single pull, m_Multi_CreateCount
            // otherwise.
            long l_usecount = 1;
            if(!this.m_Req_Gacha_Param.m_IsOnce){
              l_usecount=l_gachalistitem.m_Multi_CreateCount;
            }
            // A negative count cancels without any dialog.
            if (l_itemcount < 0)
            {
              this.m_StepReq = eStep.REQ_GACHA_CANCEL;
              break;
            }
            // Set when the gacha uses stamps and the normal or event card is incomplete
            // (CompleteType 0) but its points have reached m_NeedPoint_Max; the player is then
            // asked whether to go to the stamp screen. For example, Point 10 with NeedPoint_Max 10
            // sets it, and Point 9 does not.
            bool l_stamp_lack = false;
            if (l_gachalistitem.m_StampEnable)
            {
              if (GachaTool.s_LastView_Nomal.m_CompleteType == 0)
              {
                if (this.m_WorkData.m_GachaStampData_Nomal != null)
                {
                  if (this.m_WorkData.m_GachaStampData_Nomal.m_Point >= this.m_WorkData.m_GachaStampData_Nomal.m_NeedPoint_Max)
                  {
                    l_stamp_lack = true;
                  }
                }
              }
              if (GachaTool.s_LastView_Event.m_CompleteType == 0)
              {
                if (this.m_WorkData.m_GachaStampData_Event != null)
                {
                  if (this.m_WorkData.m_GachaStampData_Event.m_Point >= this.m_WorkData.m_GachaStampData_Event.m_NeedPoint_Max)
                  {
                    l_stamp_lack = true;
                  }
                }
              }
            }
            if (l_stamp_lack)
            {
              this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_GACHA_CANCEL_TOSTAMP, eStep.REQ_GACHA_CANCEL, new Label_Id_And_Args(421, null), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), ComSound.eSeList.NONE, ComSound.eSeList.NONE);
              break;
            }
            // Cost checks by use kind. Kind 2 and other kinds offer the magic stone shop when the
            // count is 0, each with its own label. Kind 1 skips the zero check and records the
            // row's item id.
            if (this.m_Req_Gacha_Param.m_UseKind == 2)
            {
              if (l_itemcount == 0)
              {
                this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_GACHA_SHOP_VIEW, eStep.REQ_GACHA_CANCEL, new Label_Id_And_Args(449), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), ComSound.eSeList.NONE, ComSound.eSeList.NONE);
                break;
              }
            }
            else if (this.m_Req_Gacha_Param.m_UseKind == 1)
            {
              this.m_Req_Gacha_Param.m_ItemID = l_gachalistitem.m_ItemID;
            }
            else if (l_itemcount == 0)
            {//ショップに買いに行く
              this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_GACHA_SHOP_VIEW, eStep.REQ_GACHA_CANCEL, new Label_Id_And_Args(405, ""), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_LACK), ComSound.eSeList.NONE, ComSound.eSeList.NONE);
              break;
            }
            // When weapon checking is on and owned weapons are at or above the maximum, the
            // weapon-max dialog opens one layer above this view. Its first outcome leads back to
            // REQ_GACHA so every check runs again, and the list is marked for reload.
            if (l_gachalistitem.m_WeaponCheckMode && ComUser.OwnerWeaponNum >= ComUser.OwnerWeaponMax)
            {
								this.m_WorkData.m_Need_GachaList = true;
              this.m_StepReq = this.m_DialogWindow.StartDialog_WeaponMax(eStep.REQ_GACHA, eStep.REQ_GACHA_CANCEL, WeaponMaxTool.DialogType.MoveSceneOrMaxup, (this.m_Layer + 1), null);
              break;
            }
            {
              // Kind 1 shows the row's own item; the other kinds look up the item for item number
              // 10001.
              int l_item_id = -1;
              if (this.m_Req_Gacha_Param.m_UseKind == 2)
              {
                l_item_id = ParamCommon.GetItemIdFromItemNo(10001);
              }
              else if (this.m_Req_Gacha_Param.m_UseKind == 1)
              {
                l_item_id = (int)l_gachalistitem.m_ItemID;
              }
              else
              {
                l_item_id = ParamCommon.GetItemIdFromItemNo(10001);
              }
              // The graphic id and the name stay -1 and an empty string when the item lookup
              // returns null.
              long l_item_graphicid = -1;
              if (ParamCommon.GetItemFromItemId(l_item_id) != null)
              {
                l_item_graphicid = ParamCommon.GetItemFromItemId(l_item_id).GetParam(0);
              }
              string l_item_name = "";
              if (ParamCommon.GetItemFromItemId(l_item_id) != null)
              {
                l_item_name = ParamCommon.GetItemFromItemId(l_item_id).GetName();
              }

              // Cost shown for the chosen kind and pull type. For example, kind 1 multi uses
              // m_Multi_UseCount_Item, and kind 2 single uses m_Once_UseCount_MagicStone.
              long l_usestonecount = 0;
              if (this.m_Req_Gacha_Param.m_UseKind == 2)
              {
                if (this.m_Req_Gacha_Param.m_IsOnce)
                {
                  l_usestonecount = l_gachalistitem.m_Once_UseCount_MagicStone;
                }
                else
                {
                  l_usestonecount = l_gachalistitem.m_Multi_UseCount_MagicStone;
                }
              }
              else if (this.m_Req_Gacha_Param.m_UseKind == 1)
              {
                if (this.m_Req_Gacha_Param.m_IsOnce)
                {
                  l_usestonecount = l_gachalistitem.m_Once_UseCount_Item;
                }
                else
                {
                  l_usestonecount = l_gachalistitem.m_Multi_UseCount_Item;
                }
              }
              else
              {
                if (this.m_Req_Gacha_Param.m_IsOnce)
                {
                  l_usestonecount = l_gachalistitem.m_Once_UseCount_MagicStone;
                }
                else
                {
                  l_usestonecount = l_gachalistitem.m_Multi_UseCount_MagicStone;
                }
              }

              //表⽰する⽂字列を求める。
              if (this.m_Req_Gacha_Param.m_UseKind == 2)
              {
                // Only kind 2 uses a different main label. Yes leads to REQ_GACHA_OK and no to
                // REQ_GACHA_CANCEL.
                this.m_StepReq = this.m_DialogWindow.StartDialog_ComAlart_WithItemYesNo(
                eStep.REQ_GACHA_OK, eStep.REQ_GACHA_CANCEL, l_item_graphicid, -1, new Label_Id_And_Args(288, l_item_name, l_usestonecount.ToString(), l_usecount.ToString()), new Label_Id_And_Args(287, ""), new Label_Id_And_Args(16, l_item_name, l_usestonecount.ToString()), new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM));
              }
              else
              {
                this.m_StepReq = this.m_DialogWindow.StartDialog_ComAlart_WithItemYesNo(
                eStep.REQ_GACHA_OK, eStep.REQ_GACHA_CANCEL, l_item_graphicid, -1, new Label_Id_And_Args(282, l_item_name, l_usestonecount.ToString(), l_usecount.ToString()), new Label_Id_And_Args(287, ""), new Label_Id_And_Args(16, l_item_name, l_usestonecount.ToString()), new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM));
              }
              
            }

            break;
          }
        }

      /// <summary>
      /// ショップへ飛ぶ確認と⾏く
      /// </summary>
      case eStep.REQ_GACHA_SHOP_VIEW:
        {
          if (this.m_LayoutData != null)
          {
            // Direct mode stays on while the magic stone shop opened from the gacha check is
            // showing; REQ_GACHA_SHOP_VIEW_END turns it off.
            this.m_LayoutData.SetDisp_DirectMode(true);
          }
          this.m_StepReq = this.m_DialogWindow.StartDialog_Shop(eStep.REQ_GACHA_SHOP_VIEW_END, ComShop.eShopType.MAG_STONE, ComShop.eTabType.MAG_STONE, null);
          break;
        }
      /// <summary>
      /// ショップから戻る
      /// </summary>
      case eStep.REQ_GACHA_SHOP_VIEW_END:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetDisp_DirectMode(false);
          }
          // After a stone change the gacha request is posted again. The parameters are copied
          // first because RequestFix runs Req_Gacha_Reset, and calling Req_Gacha afterwards lets
          // VIEW_ACTION show the confirmation again once VIEW_START has reloaded the list. With no
          // change the request is cancelled.
          if (this.m_DialogWindow.GetBeforeShopState().magicstone != ComUser.MagStoneRest)
          {//やりなおし購入したのでガチャからやりなおす
            this.m_WorkData.m_Need_GachaList = true;
            bool l_once=this.m_Req_Gacha_Param.m_IsOnce;
            int l_usekind=this.m_Req_Gacha_Param.m_UseKind;
            this.m_StepReq = this.RequestFix(eStep.VIEW_START);
            this.Req_Gacha(l_once, l_usekind);
          }
          else
          {//買い物せずにもどってきた
            this.m_StepReq = eStep.REQ_GACHA_CANCEL;
          }
          break;
        }

      /// <summary>
      ///ガチャキャンセル 
      /// </summary>
      case eStep.REQ_GACHA_CANCEL:
        {
          // Clears the gacha request and returns to the main view.
          this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
          break;
        }
      /// <summary>
      ///スタンプを貯めに⾏くかどうかの設問に対する結果 
      /// </summary>
      case eStep.REQ_GACHA_CANCEL_TOSTAMP:
        {
          // The stamp request is posted before RequestFix, which clears only the gacha request, so
          // VIEW_ACTION opens the stamp screen next. Normal mode is chosen when the normal card
          // has a reward notice, event mode otherwise.
          if (GachaTool.s_LastView_Nomal.m_Notice_Reward > 0)
          {
            this.Req_Stamp(true, -1);
          }
          else
          {
            this.Req_Stamp(false, -1);
          }
          this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
          break;
        }
      /// <summary>
      /// ガチャ実⾏へ
      /// </summary>
      case eStep.REQ_GACHA_OK:
        {
          // Same close-then-wait pattern as the return button, so the close animation finishes
          // before the exit starts.
          if (this.m_DispLayout)
          {
            this.m_DispLayout = false;
            if (this.m_LayoutData != null)
            {
              this.m_LayoutData.SetDisp_SetCloseAnime();
            }
          }
          this.m_StepReq = eStep.REQ_GACHA_OK_WAIT;
          break;
        }

      /// <summary>
      ///ガチャ実⾏へ待ち
      /// </summary>
      case eStep.REQ_GACHA_OK_WAIT:
        {
          if ((this.m_LayoutData != null) && (this.m_LayoutData.SetDisp_IsAnime()))
          {
            break;
          }

          // Both lists are marked for reload, so the next display after the pull fetches fresh
          // data.
          this.m_WorkData.m_Need_GachaList = true;
          this.m_WorkData.m_Need_GachaStampList = true;

          this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
          this.m_Exit_DelayCount = -1;
          if (this.m_ResultData != null)
          {
            this.m_ResultData.issuccess = true;
            this.m_ResultData.scenechange = CallBackResultData.eSceneChange.Gacha_Anime;
            // Passes the pull to the caller through result_indexlist. For example, a multi pull of
            // row 2 with kind 1 and item id 42 gives listindex 2, isonce 0, usekind 1 and itemid
            // 42; the other kinds report itemid -1.
            this.m_ResultData.result_indexlist=new Dictionary<string, int>();

            //リストを作る参考情報
            this.m_ResultData.result_indexlist["listindex"] = this.m_WorkData.m_CurrentGachaIndex;

            //単体か複数かのフラグ
            if (this.m_Req_Gacha_Param.m_IsOnce)
            {
              this.m_ResultData.result_indexlist["isonce"] = 1;
            }
            else
            {
              this.m_ResultData.result_indexlist["isonce"] = 0;
            }

            //消費に使うもの
            if (this.m_Req_Gacha_Param.m_UseKind == 2)
            {
              this.m_ResultData.result_indexlist["usekind"] = this.m_Req_Gacha_Param.m_UseKind;
              this.m_ResultData.result_indexlist["itemid"] = -1;
            }
            else if (this.m_Req_Gacha_Param.m_UseKind == 1)
            {
              this.m_ResultData.result_indexlist["usekind"] = this.m_Req_Gacha_Param.m_UseKind;
              // The long item id is narrowed to int to fit the dictionary.
              this.m_ResultData.result_indexlist["itemid"] = (int)this.m_Req_Gacha_Param.m_ItemID;;
            }
            else
            {
              this.m_ResultData.result_indexlist["usekind"] = this.m_Req_Gacha_Param.m_UseKind;
              this.m_ResultData.result_indexlist["itemid"] = -1;
            }
            this.m_ResultData.message = CallBackResultData.eMessage.None;
          }
          this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
          break;
        }

      /// <summary>
      /// バナーボタン
      /// </summary>
      case eStep.REQ_BANNER:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }

          // Asks for confirmation first; yes and no both end in VIEW_ACTION through RequestFix.
          this.m_StepReq = this.m_DialogWindow.StartDialog_YesNo_AutoSize(eStep.REQ_BANNER_YES, eStep.REQ_BANNER_NO, new Label_Id_And_Args(76, null), Render2DManager.eLayer.TOP, new CallBackSoundData(ComSound.eSeList.WINDOW_CONFIRM), ComSound.eSeList.NONE, ComSound.eSeList.NONE);
          break;
        }
      /// <summary>
      /// バナーボタン ブラウザオープン
      /// </summary>
      case eStep.REQ_BANNER_YES:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.AlwaysOn);
          }
          // Uses the row chosen when the request was made, not the current tab. A null or empty
          // URL opens nothing; otherwise the common site URL is put in front of it.
          string l_url = this.m_WorkData.m_GachaList[this.m_Req_Banner_Param.m_Data_ListIndex].m_BannerUrl;
          if ((l_url != null) && (l_url.Length > 0))
          {
            ComUpdate.Instance.SetOpenBrowser(HttpAdrData.GetTeaserSiteCommonUrl() + l_url);
          }
          this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
          break;
        }
      /// <summary>
      /// バナーボタンキャンセル
      /// </summary>
      case eStep.REQ_BANNER_NO:
        {
          this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
          break;
        }

      /// <summary>
      /// 武器MAX⼿前
      /// </summary>
      case eStep.REQ_WEAPONMAX:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }

          this.m_StepReq = eStep.REQ_WEAPONMAX_VIEW;
          break;
        }
      /// <summary>
      /// 武器MAX確認展開
      /// </summary>
      case eStep.REQ_WEAPONMAX_VIEW:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }


					// The list is marked for reload, and both dialog outcomes lead to
					// REQ_WEAPONMAX_VIEW_END, which returns through VIEW_START so the reload
					// happens.
					this.m_WorkData.m_Need_GachaList = true;

          this.m_StepReq = this.m_DialogWindow.StartDialog_WeaponMax(
            eStep.REQ_WEAPONMAX_VIEW_END, eStep.REQ_WEAPONMAX_VIEW_END, WeaponMaxTool.DialogType.Maxup, (this.m_Layer + 1), null);
          break;
        }
      /// <summary>
      /// 武器MAX確認完了
      /// </summary>
      case eStep.REQ_WEAPONMAX_VIEW_END:
        {
          this.m_StepReq = this.RequestFix(eStep.VIEW_START);
          break;
        }

      /// <summary>
      /// スタンプ表⽰準備
      /// </summary>
      case eStep.REQ_STAMP:
        {
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
          }
          //Btn_Shopのアニメを止める
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetDisp_AttentionAnimeFlag(false);
          }
          // Shared work-data flag that is set while the stamp window is open; REQ_STAMP_VIEW_END
          // clears it.
          this.m_WorkData.m_IsDisp_GachaStampWindow = true;

          this.m_StepReq = eStep.REQ_STAMP_VIEW;
          break;
        }
      /// <summary>
      /// スタンプ表⽰
      /// </summary>
      case eStep.REQ_STAMP_VIEW:
        {
          if (this.m_SubStep == 0)
          {
            if (this.m_LayoutData != null)
            {
              this.m_LayoutData.SetGuiType_Additional_A(LayoutScreen.GuiType.On);
            }
            // The stamp screen runs through the callback. From sub-step 1 on,
            // IsBusy_GahcaDisp_Stamp(true) is polled each frame until it reports done.
            this.m_CallBack.Req_GachaDisp_Stamp(this.m_Req_Stamp_Param.m_ResultData, this.m_Req_Stamp_Param.m_NomalMode, this.m_Req_Stamp_Param.m_ScrollBarValue);

            this.m_SubStepReq = true;
            break;
          }

          if (!this.m_CallBack.IsBusy_GahcaDisp_Stamp(true))
          {//全スタンプ⾒終った
            this.m_StepReq = eStep.REQ_STAMP_VIEW_END;
            break;
          }
          break;
        }
      /// <summary>
      /// スタンプ表⽰の結果
      /// </summary>
      case eStep.REQ_STAMP_VIEW_END:
        {
          //Btn_Shopのアニメを戻す
          if (this.m_LayoutData != null)
          {
            this.m_LayoutData.SetDisp_AttentionAnimeFlag(true);
          }
          this.m_WorkData.m_IsDisp_GachaStampWindow = false;

          // A scene change chosen on the stamp screen ends this screen with that scene. In that
          // case the stamp result's result_indexlist must hold checkmode and scrollbarvalue,
          // because the Dictionary indexer throws KeyNotFoundException for a missing key.
          // Otherwise the view redraws through VIEW_START.
          if (this.m_Req_Stamp_Param.m_ResultData.scenechange != CallBackResultData.eSceneChange.None)
          {//アイテムなどで次に⾏きたいシーンあった
            this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
            this.m_Exit_DelayCount = -1;
            if (this.m_ResultData != null)
            {
              this.m_ResultData.issuccess = true;
              this.m_ResultData.scenechange = this.m_Req_Stamp_Param.m_ResultData.scenechange;
              this.m_ResultData.message = CallBackResultData.eMessage.None;
              
              this.m_ResultData.result_indexlist=new Dictionary<string, int>();
              if(this.m_Req_Stamp_Param.m_NomalMode){
                this.m_ResultData.result_indexlist["nomalmode"]=1;
              }else{
                this.m_ResultData.result_indexlist["nomalmode"]=0;
              }
              this.m_ResultData.result_indexlist["checkmode"] = this.m_Req_Stamp_Param.m_ResultData.result_indexlist["checkmode"];
              this.m_ResultData.result_indexlist["scrollbarvalue"] = this.m_Req_Stamp_Param.m_ResultData.result_indexlist["scrollbarvalue"];
            }
            this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);
          }
          else
          {//何もなかった
            this.m_StepReq = this.RequestFix(eStep.VIEW_START);
          }
          break;
        }

     
			/// <summary>
			/// 強化画⾯へ
			/// </summary>
			case eStep.REQ_ENHANCE:
			{
				// Exits at once, with no close animation, and sets the scene change to Enhance.
				this.m_Exit_FadeKey = "FADEKEY_FADEOUT";
				this.m_Exit_DelayCount = -1;
				if (this.m_ResultData != null)
				{
					this.m_ResultData.issuccess = true;
					this.m_ResultData.scenechange = CallBackResultData.eSceneChange.Enhance;
				}
				this.m_StepReq = this.RequestFix(eStep.STEP_EXITSTART);

				break;
			}
      /// <summary>
      /// キャッシュ Lｏａｄｉｎｇ準備
      /// </summary>
      case eStep.REQ_LOADLIST:
        {
          //リストの表⽰要求をかける。
          this.m_ComDisp2DLoadList = new ComDisp2DLoadList(LayoutDataTool.GetLayer(0, Render2DManager.eLayer.BOTTOM), VillageDefine.VillageMain);
          // Creates the load list on the bottom layer, sets its request and asks it to display;
          // REQ_LOADLIST_WAIT drives it from then on.
          this.m_ComDisp2DLoadList.SetRequest(true, false, false);
          this.m_ComDisp2DLoadList.SetDispReq();
          this.m_StepReq = eStep.REQ_LOADLIST_WAIT;
          break;
        }
        case eStep.REQ_LOADLIST_WAIT:
        {
            // Drives the load list's ContMain each frame. On EXIT it is finished and dropped,
            // m_Need_LoadList is cleared so VIEW_ACTION does not raise the request again, and the
            // view returns to VIEW_ACTION.
            if (this.m_ComDisp2DLoadList != null)
            {
                //Disp2DをContMainする。
                this.m_ComDisp2DLoadList.ContMain();
            
                //完了を待つ
                if (this.m_ComDisp2DLoadList.InputType == ComDisp2DLoadList.eInputType.EXIT)
                {
                    this.m_ComDisp2DLoadList.SetFinish();
                    this.m_ComDisp2DLoadList = null;
                }
            }

            if (this.m_ComDisp2DLoadList !=null){
            }else{
              this.m_WorkData.m_Need_LoadList = false;
              this.m_StepReq = this.RequestFix(eStep.VIEW_ACTION);
              break;
            }
          break;
        }
    }
    
    // After each active step, the layout and network processing run and ContMain reports true.
    if(this.m_LayoutData!=null){
      this.m_LayoutData.ContMain(l_ret_b);
    }
    this.m_CallBack.ContNetMain();

    return true;
  }

  /// <summary>
  /// Reset method of the request being handled; StartRequest sets it, and RequestFix runs it and
  /// clears it.
  /// </summary>
  private Call_RequestFix m_Call_RequestFix = null;

  /// <summary>
  /// Step ids for the machine, with NUM as the count given to the dialog manager. Values follow
  /// declaration order from NONE = 0, so reordering the members changes their values.
  /// </summary>
  private enum eStep : int
  {
    NONE = 0,
    STEP_EXITSTART,
    STEP_EXITWAIT,
    STEP_DIALOGWAIT,
		STEP_LAYOUTACTION,	// レイアウト表示処理
    STEP_LOAD,
    STEP_INIT,
    VIEW_START,
    VIEW_ACTION,
    REQ_RETURNBUTTON,
    REQ_RETURNBUTTON_WAIT,
    REQ_ERRORMESSAGE,
    REQ_ERRORMESSAGE_END,
    REQ_LOADLIST,
    REQ_LOADLIST_WAIT,
    REQ_SELECTTAB,
    REQ_SKIP,
    REQ_INFO,
    REQ_INFO_END,
    REQ_SHOP,
    REQ_SHOP_VIEW,
    REQ_SHOP_VIEW_END,
    REQ_GACHA,
    REQ_GACHA_SHOP_VIEW,
    REQ_GACHA_SHOP_VIEW_END,
    REQ_GACHA_CANCEL,
    REQ_GACHA_CANCEL_TOSTAMP,
    REQ_GACHA_OK,
    REQ_GACHA_OK_WAIT,
    REQ_BANNER,
    REQ_BANNER_YES,
    REQ_BANNER_NO,
    REQ_WEAPONMAX,
    REQ_WEAPONMAX_VIEW,
    REQ_WEAPONMAX_VIEW_END,
    REQ_STAMP,
    REQ_STAMP_VIEW,
    REQ_STAMP_VIEW_END,
	REQ_ENHANCE,
    NUM,
  }
  /// <summary>
  /// m_Step is the running step and m_StepReq the requested one, applied at the start of the next
  /// ContMain. m_SubStep counts phases within a step; it advances only through m_SubStepReq and
  /// resets to 0 on every step change.
  /// </summary>
  private eStep m_Step = eStep.NONE;
  private eStep m_StepReq = eStep.NONE;
  private int m_SubStep = 0;
  private bool m_SubStepReq = false;

  private GachaLayoutDataViewRoot m_LayoutData = null;

  /// <summary>
  /// Fade key used for the exit; null skips both the fade and DisableStart. Each exit path here
  /// sets this same key and a delay count of -1, which is passed to DisableStart.
  /// </summary>
  private string m_Exit_FadeKey = null;
  private int m_Exit_DelayCount = 0;
}
