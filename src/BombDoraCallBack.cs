/*
 * Owns the four BombDora display parts (view, slot-max-up, create dialog and result dialog) and
 * drives them through one shared ComDisp2DDefaultCallBack. Init builds that callback and registers
 * fade, sound and touch-manager hooks plus a request/busy pair for each part, then creates and
 * starts each part on its layer; Release undoes this in the same order. Each part has an active
 * flag that its Req_ method raises when DispStart accepts. ContMain and ContGuiMain tick only
 * flagged parts, and ContMain replaces each flag with the part's return value, so a part stops
 * being ticked once it returns false.
 */
using UnityEngine;

//---------------------------------------------------------------//
//	コールバック用インターフェース定義
//---------------------------------------------------------------//

//---------------------------------------------------------------//
//	揮発性定義
//---------------------------------------------------------------//
public class BombDoraCallBack
{
  /// <summary>
  /// Only FadeCheck reads the mode: Scene answers fade queries, while Window leaves every query
  /// unanswered.
  /// </summary>
  public enum eMode
  {
    Scene,          //ひとつのsceneとして動く(コンテナがない遷移)
    Window,         //ウインドウ扱い
  }


  eMode m_Mode;
  ComDisp2DDefaultCallBack m_CallBack = null;
  VillageSoundMain m_VillageSoundMain = null;
  Layout2TouchManager m_TouchManager = null;
  /// <summary>
  /// When true, this object enables the touch manager in Init and runs its Update in each ContMain;
  /// when false, it never updates the manager.
  /// </summary>
  bool m_TouchManager_UpdateFlag = false;
  //--------------------------------------------------------//
  //--------------------------------------------------------//
  BombDoraDispView m_BombDoraDisp_View = null;
  /// <summary>
  /// Raised by Req_BombDoraDisp_View when DispStart accepts, and overwritten in every ContMain by
  /// the view's own ContMain result.
  /// </summary>
  bool m_BombDoraDisp_View_Flag = false;
  //--------------------------------------------------------//
  BombDoraDispSlotMaxUp m_BombDoraDisp_SlotMaxUp = null;
  /// <summary>
  /// Follows the same raise-on-request, overwrite-on-update rule as the view flag.
  /// </summary>
  bool m_BombDoraDisp_SlotMaxUp_Flag = false;
  //--------------------------------------------------------//
  BombDoraDispCreateDialog m_BombDoraDisp_CreateDialog = null;
  /// <summary>
  /// Follows the same rule as the other part flags.
  /// </summary>
  bool m_BombDoraDisp_CreateDialog_Flag = false;
  //--------------------------------------------------------//
  BombDoraDispResultDialog m_BombDoraDisp_ResultDialog = null;
  /// <summary>
  /// Follows the same rule as the other part flags.
  /// </summary>
  bool m_BombDoraDisp_ResultDialog_Flag = false;
  //--------------------------------------------------------//
  //--------------------------------------------------------//


  public BombDoraCallBack( eMode a_mode )
  {
    // Only the mode is fixed here. The callback and parts stay null until Init, so every Req_ and
    // IsBusy_ method returns false before then.
    m_Mode = a_mode;
    m_CallBack = null;
    m_VillageSoundMain = null;
    m_TouchManager = null;
    m_BombDoraDisp_View = null;
    m_BombDoraDisp_View_Flag = false;
    m_BombDoraDisp_SlotMaxUp = null;
    m_BombDoraDisp_SlotMaxUp_Flag = false;
    m_BombDoraDisp_CreateDialog = null;
    m_BombDoraDisp_CreateDialog_Flag = false;
    m_BombDoraDisp_ResultDialog = null;
    m_BombDoraDisp_ResultDialog_Flag = false;
  }
  //--------------------------------------------------------//
  public void TouchManager( ref Layout2TouchManager a_touchmanager )
  {
    // Registered as the callback's touch-manager hook in Init; it hands back null before Init and
    // after Release.
    a_touchmanager = m_TouchManager;
  }
  //--------------------------------------------------------//




  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool IsBusy_Net()
  {
    // Forwards to the shared callback with no null check, so it needs Init to have run and Release
    // not to have run yet.
    return m_CallBack.IsBusy_Net();
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//




  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool Req_BombDoraDisp_View( CallBackResultData a_resultdata )
  {
    // Registered in Init as the callback's view-request hook. It returns false and leaves the flag
    // untouched when the part is missing or DispStart declines.
    if( this.m_BombDoraDisp_View != null )
    {
      if( this.m_BombDoraDisp_View.DispStart( a_resultdata ) )
      {
        this.m_BombDoraDisp_View_Flag = true;
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool IsBusy_BombDoraDisp_View( bool a_complete_stop )
  {
    // Registered in Init as the busy hook paired with the request. a_complete_stop passes through
    // unchanged, and a missing part reports not busy, so after Release this returns false.
    if( this.m_BombDoraDisp_View != null )
    {
      if( this.m_BombDoraDisp_View.IsBusy( a_complete_stop ) )
      {
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  public void MustDisableEvent_BombDoraDisp_View( bool a_flag )
  {
    if( this.m_BombDoraDisp_View != null )
    {
      // Has no effect when the part does not exist.
      this.m_BombDoraDisp_View.SetMustDisableEvent( a_flag );
    }
  }
  //--------------------------------------------------------//
  public void SetLayer_BombDoraDisp_View( Render2DManager.eLayer a_layer )
  {
    if( this.m_BombDoraDisp_View != null )
    {
      // Has no effect when the part does not exist; the layer given in Init is replaced only
      // through this call.
      this.m_BombDoraDisp_View.SetLayer( a_layer );
    }
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//




  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool Req_BombDoraDisp_SlotMaxUp( CallBackResultData a_resultdata )
  {
    // Only raises the flag; lowering it is left to ContMain when the part's update returns false.
    if( this.m_BombDoraDisp_SlotMaxUp != null )
    {
      if( this.m_BombDoraDisp_SlotMaxUp.DispStart( a_resultdata ) )
      {
        this.m_BombDoraDisp_SlotMaxUp_Flag = true;
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool IsBusy_BombDoraDisp_SlotMaxUp( bool a_complete_stop )
  {
    // A missing part reports not busy, the same as for the view.
    if( this.m_BombDoraDisp_SlotMaxUp != null )
    {
      if( this.m_BombDoraDisp_SlotMaxUp.IsBusy( a_complete_stop ) )
      {
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  public void MustDisableEvent_BombDoraDisp_SlotMaxUp( bool a_flag )
  {
    if( this.m_BombDoraDisp_SlotMaxUp != null )
    {
      // Has no effect before Init or after Release.
      this.m_BombDoraDisp_SlotMaxUp.SetMustDisableEvent( a_flag );
    }
  }
  //--------------------------------------------------------//
  public void SetLayer_BombDoraDisp_SlotMaxUp( Render2DManager.eLayer a_layer )
  {
    if( this.m_BombDoraDisp_SlotMaxUp != null )
    {
      // Has no effect before Init or after Release.
      this.m_BombDoraDisp_SlotMaxUp.SetLayer( a_layer );
    }
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//




  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool Req_BombDoraDisp_CreateDialog( CallBackResultData a_resultdata, int a_data_listindex )
  {
    // The create dialog is the only part whose DispStart also takes a list index, which is passed
    // through unchanged.
    if( this.m_BombDoraDisp_CreateDialog != null )
    {
      if( this.m_BombDoraDisp_CreateDialog.DispStart( a_resultdata, a_data_listindex ) )
      {
        this.m_BombDoraDisp_CreateDialog_Flag = true;
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool IsBusy_BombDoraDisp_CreateDialog( bool a_complete_stop )
  {
    // Returns false when the part is missing, so callers cannot tell "absent" from "idle".
    if( this.m_BombDoraDisp_CreateDialog != null )
    {
      if( this.m_BombDoraDisp_CreateDialog.IsBusy( a_complete_stop ) )
      {
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  public void MustDisableEvent_BombDoraDisp_CreateDialog( bool a_flag )
  {
    if( this.m_BombDoraDisp_CreateDialog != null )
    {
      // Has no effect when the part does not exist.
      this.m_BombDoraDisp_CreateDialog.SetMustDisableEvent( a_flag );
    }
  }
  //--------------------------------------------------------//
  public void SetLayer_BombDoraDisp_CreateDialog( Render2DManager.eLayer a_layer )
  {
    if( this.m_BombDoraDisp_CreateDialog != null )
    {
      // Has no effect when the part does not exist.
      this.m_BombDoraDisp_CreateDialog.SetLayer( a_layer );
    }
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//




  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool Req_BombDoraDisp_ResultDialog( CallBackResultData a_resultdata )
  {
    if( this.m_BombDoraDisp_ResultDialog != null )
    {
      // Same accept-then-flag rule; a declined DispStart leaves an already-raised flag as it was.
      if( this.m_BombDoraDisp_ResultDialog.DispStart( a_resultdata ) )
      {
        this.m_BombDoraDisp_ResultDialog_Flag = true;
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//
  public bool IsBusy_BombDoraDisp_ResultDialog( bool a_complete_stop )
  {
    // A missing part reports not busy, the same as for the other parts.
    if( this.m_BombDoraDisp_ResultDialog != null )
    {
      if( this.m_BombDoraDisp_ResultDialog.IsBusy( a_complete_stop ) )
      {
        return true;
      }
    }

    return false;
  }
  //--------------------------------------------------------//
  public void MustDisableEvent_BombDoraDisp_ResultDialog( bool a_flag )
  {
    if( this.m_BombDoraDisp_ResultDialog != null )
    {
      // Has no effect when the part does not exist.
      this.m_BombDoraDisp_ResultDialog.SetMustDisableEvent( a_flag );
    }
  }
  //--------------------------------------------------------//
  public void SetLayer_BombDoraDisp_ResultDialog( Render2DManager.eLayer a_layer )
  {
    if( this.m_BombDoraDisp_ResultDialog != null )
    {
      // Has no effect when the part does not exist.
      this.m_BombDoraDisp_ResultDialog.SetLayer( a_layer );
    }
  }
  //--------------------------------------------------------//
  //--------------------------------------------------------//




  //----------------------------------------------------------------------------//
  //  初期化
  //----------------------------------------------------------------------------//
  public void Init( BombDoraTool.BombDoraWorkData a_workdata, LayoutItemCollector a_layoutitemcollector, Layout2TouchManager a_touchmanager, bool a_touchmanager_updateflag, VillageSoundMain a_villagesoundmain )
  {
    // Stored for PlaySound, which hands it to each sound's Play as given.
    m_VillageSoundMain = a_villagesoundmain;

    m_TouchManager = a_touchmanager;
    m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
    // Enable is only ever switched on here, never off; when the flag is false the manager keeps
    // whatever state it came with.
    if( a_touchmanager_updateflag )
    {
      //Updateも自分で行う。
      this.m_TouchManager.Enable = true;
    }

    // The callback must exist before any part, because each part is constructed with it and each
    // request/busy pair is registered on it before that part is created.
    this.m_CallBack = new ComDisp2DDefaultCallBack();
    this.m_CallBack.SetLayoutItemCollector( a_layoutitemcollector );
    this.m_CallBack.SetCallBack_FadeCheck( FadeCheck );
    this.m_CallBack.SetCallBack_PlaySound( PlaySound );
    this.m_CallBack.SetCallBack_TouchManager( this.TouchManager );


    //--------------------------------------------------------//
    //  View init          //base 0.0.1
    this.m_CallBack.SetCallBack_BombDoraDisp_View( this.Req_BombDoraDisp_View, this.IsBusy_BombDoraDisp_View );
    // The view sits on layer index 0; SlotMaxUp uses 2 and both dialogs share 4, all based on
    // BOTTOM.
    this.m_BombDoraDisp_View = new BombDoraDispView( a_workdata, this.m_CallBack, LayoutDataTool.GetLayer( 0, Render2DManager.eLayer.BOTTOM ) );
    this.m_BombDoraDisp_View.InitStart();
    // InitStart does not activate the part; the flag stays false until a Req_ call is accepted.
    this.m_BombDoraDisp_View_Flag = false;
    //--------------------------------------------------------//
    //  SlotMaxUp init     //base 2.0.1
    this.m_CallBack.SetCallBack_BombDoraDisp_SlotMaxUp( this.Req_BombDoraDisp_SlotMaxUp, this.IsBusy_BombDoraDisp_SlotMaxUp );
    this.m_BombDoraDisp_SlotMaxUp = new BombDoraDispSlotMaxUp( a_workdata, this.m_CallBack, LayoutDataTool.GetLayer( 2, Render2DManager.eLayer.BOTTOM ) );
    this.m_BombDoraDisp_SlotMaxUp.InitStart();
    this.m_BombDoraDisp_SlotMaxUp_Flag = false;
    //--------------------------------------------------------//
    //  CreateDialog init  //base 4.0.1
    this.m_CallBack.SetCallBack_BombDoraDisp_CreateDialog( this.Req_BombDoraDisp_CreateDialog, this.IsBusy_BombDoraDisp_CreateDialog );
    this.m_BombDoraDisp_CreateDialog = new BombDoraDispCreateDialog( a_workdata, this.m_CallBack, LayoutDataTool.GetLayer( 4, Render2DManager.eLayer.BOTTOM ) );
    this.m_BombDoraDisp_CreateDialog.InitStart();
    this.m_BombDoraDisp_CreateDialog_Flag = false;
    //--------------------------------------------------------//
    //  ResultDialog init  //base 4.0.1
    this.m_CallBack.SetCallBack_BombDoraDisp_ResultDialog( this.Req_BombDoraDisp_ResultDialog, this.IsBusy_BombDoraDisp_ResultDialog );
    // Shares layer index 4 with the create dialog.
    this.m_BombDoraDisp_ResultDialog = new BombDoraDispResultDialog( a_workdata, this.m_CallBack, LayoutDataTool.GetLayer( 4, Render2DManager.eLayer.BOTTOM ) );
    this.m_BombDoraDisp_ResultDialog.InitStart();
    this.m_BombDoraDisp_ResultDialog_Flag = false;
    //--------------------------------------------------------//
    //--------------------------------------------------------//
  }

  //----------------------------------------------------------------------------//
  public void Release()
  {
    // Nothing here is null-checked, so Release needs a completed Init and must not run twice;
    // hooks are removed before the parts are finished.
    this.m_CallBack.UnSetLayoutItemCollector();
    this.m_CallBack.UnSetCallBack_FadeCheck();
    this.m_CallBack.UnSetCallBack_PlaySound();
    this.m_CallBack.UnSetCallBack_TouchManager();


    //--------------------------------------------------------//
    //  View Release       //base 0.0.1
    this.m_CallBack.UnSetCallBack_BombDoraDisp_View();
    // SetFinish runs on the part before its reference is dropped.
    this.m_BombDoraDisp_View.SetFinish();
    this.m_BombDoraDisp_View = null;
    this.m_BombDoraDisp_View_Flag = false;
    //--------------------------------------------------------//
    //  SlotMaxUp Release  //base 2.0.1
    this.m_CallBack.UnSetCallBack_BombDoraDisp_SlotMaxUp();
    this.m_BombDoraDisp_SlotMaxUp.SetFinish();
    this.m_BombDoraDisp_SlotMaxUp = null;
    this.m_BombDoraDisp_SlotMaxUp_Flag = false;
    //--------------------------------------------------------//
    //  CreateDialog Release  //base 4.0.1
    this.m_CallBack.UnSetCallBack_BombDoraDisp_CreateDialog();
    this.m_BombDoraDisp_CreateDialog.SetFinish();
    this.m_BombDoraDisp_CreateDialog = null;
    this.m_BombDoraDisp_CreateDialog_Flag = false;
    //--------------------------------------------------------//
    //  ResultDialog Release  //base 4.0.1
    this.m_CallBack.UnSetCallBack_BombDoraDisp_ResultDialog();
    this.m_BombDoraDisp_ResultDialog.SetFinish();
    this.m_BombDoraDisp_ResultDialog = null;
    this.m_BombDoraDisp_ResultDialog_Flag = false;
    //--------------------------------------------------------//
    //--------------------------------------------------------//


    this.m_CallBack = null;
    // ContMain skips its network step from now on because m_CallBack is null, while IsBusy_Net
    // still dereferences it.
    this.m_VillageSoundMain = null;
    this.m_TouchManager = null;
  }

  //----------------------------------------------------------------------------//
  //  更新 基本
  //----------------------------------------------------------------------------//
  public void ContGuiMain()
  {
    //--------------------------------------------------------//
    //  View
    if( this.m_BombDoraDisp_View_Flag && this.m_BombDoraDisp_View != null )
    {
      // ContGuiMain never changes the flags; only ContMain and the Req_ methods do.
      this.m_BombDoraDisp_View.ContGuiMain();
    }
    //--------------------------------------------------------//
    //  SlotMaxUp
    if( this.m_BombDoraDisp_SlotMaxUp_Flag && this.m_BombDoraDisp_SlotMaxUp != null )
    {
      this.m_BombDoraDisp_SlotMaxUp.ContGuiMain();
    }
    //--------------------------------------------------------//
    //  CreateDialog
    if( this.m_BombDoraDisp_CreateDialog_Flag && this.m_BombDoraDisp_CreateDialog != null )
    {
      this.m_BombDoraDisp_CreateDialog.ContGuiMain();
    }
    //--------------------------------------------------------//
    //  ResultDialog
    if( this.m_BombDoraDisp_ResultDialog_Flag && this.m_BombDoraDisp_ResultDialog != null )
    {
      this.m_BombDoraDisp_ResultDialog.ContGuiMain();
    }
    //--------------------------------------------------------//
  }
  //----------------------------------------------------------------------------//
  //  更新処理 を行いながら、操作禁止orすべきかどうか考えながらやる。
  //  a_uic_flag(UpdateInputCheck)
  //----------------------------------------------------------------------------//
  public void ContMain( bool a_uic_flag )
  {
    // The same input-check flag goes to every part unchanged.
    bool uic_flag = a_uic_flag;

    if( this.m_CallBack != null )
    {
      // Network work on the shared callback runs before any part updates in each call.
      this.m_CallBack.ContNetMain();
    }

    //--------------------------------------------------------//
    //  View
    if( this.m_BombDoraDisp_View_Flag && this.m_BombDoraDisp_View != null )
    {
      // A part that returns false drops out of both ContMain and ContGuiMain until its next
      // accepted Req_ call.
      this.m_BombDoraDisp_View_Flag = this.m_BombDoraDisp_View.ContMain( uic_flag );
    }
    //--------------------------------------------------------//
    //  SlotMaxUp
    if( this.m_BombDoraDisp_SlotMaxUp_Flag && this.m_BombDoraDisp_SlotMaxUp != null )
    {
      this.m_BombDoraDisp_SlotMaxUp_Flag = this.m_BombDoraDisp_SlotMaxUp.ContMain( uic_flag );
    }
    //--------------------------------------------------------//
    //  CreateDialog
    if( this.m_BombDoraDisp_CreateDialog_Flag && this.m_BombDoraDisp_CreateDialog != null )
    {
      this.m_BombDoraDisp_CreateDialog_Flag = this.m_BombDoraDisp_CreateDialog.ContMain( uic_flag );
    }
    //--------------------------------------------------------//
    //  ResultDialog
    if( this.m_BombDoraDisp_ResultDialog_Flag && this.m_BombDoraDisp_ResultDialog != null )
    {
      this.m_BombDoraDisp_ResultDialog_Flag = this.m_BombDoraDisp_ResultDialog.ContMain( uic_flag );
    }
    //--------------------------------------------------------//


    if( m_TouchManager != null && m_TouchManager_UpdateFlag )
    {
      // Touch handling runs only after all parts have updated, and only when this object owns the
      // touch update; TouchCheckListClear follows Update.
      this.m_TouchManager.Update();
      this.m_TouchManager.TouchCheckListClear();
    }
  }































  //----------------------------------------------------------------------------//
  //  フェードチェック コールバック
  //----------------------------------------------------------------------------//
  public void FadeCheck( bool a_in, string a_fade_key, ref bool a_out_result )
  {
    // While an error page is pending, fade-in queries return without touching a_out_result, so the
    // caller's value stands; fade-out queries are still answered.
    if( a_in && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() )
    {
      return;
    }


    // a_out_result is only ever set to true here. Unmatched keys, Window mode and the early return
    // all leave it as passed in. For example, in Scene mode a fade-in with FADEKEY_VIEW yields
    // true, while a fade-in with FADEKEY_FADEOUT leaves it unchanged.
    if( this.m_Mode == eMode.Scene )
    {
      if( a_in )
      {
        switch( a_fade_key )
        {
          case "FADEKEY_VIEW":
            a_out_result = true;
            break;
        }
      }
      else
      {
        switch( a_fade_key )
        {
          case "FADEKEY_FADEOUT":
            a_out_result = true;
            break;
        }
      }
    }
    else//( this.m_Mode == eMode.Window )
    {
    }
  }
  //------------------------------------------------------------//
  //  コールバック処理 UIControllerから返ってくる結果
  //  a_sounddata null返し可　サウンドが鳴らない
  //------------------------------------------------------------//
  public void PlaySound( CallBackSoundData a_sounddata )
  {
    // A null sound plays nothing and raises no error.
    if( a_sounddata != null )
    {
      a_sounddata.Play( this.m_VillageSoundMain );
    }
  }
}
