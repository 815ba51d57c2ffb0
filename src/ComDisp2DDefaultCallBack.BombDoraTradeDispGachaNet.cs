/*
 * Forwards display requests and busy checks to optional delegates, and runs a set of network
 * requests through one shared step protocol. In the display part, each Set method stores a request
 * delegate and a busy delegate in a pair of fields, and UnSet clears both. Each Req forwards its
 * arguments to the request delegate, or returns true when none is stored, and each IsBusy forwards
 * to the busy delegate, or returns false when none is stored. In the network part, each Req method
 * raises m_Req_NetMain and builds a fresh request object that holds its arguments. The matching
 * Start method points the shared m_CallBack_StepEnd and m_CallBack_StepAction delegates at its own
 * Reset and Action methods before sending. Action polls the request and reports SUCCESS, FAILED,
 * ERROR or ACTION, and Reset drops the request object.
 */
using UnityEngine;

#region "Callback:Disp2D"
public partial class ComDisp2DDefaultCallBack
{
    /// <summary>
    /// Hands the item types, text formats, sort type list and current sort type to the registered
    /// delegate unchanged and returns its answer. With no delegate stored, nothing is called and
    /// true comes back, which is the same value a handler may return, so the result alone does not
    /// show whether a handler ran.
    /// </summary>
    public bool Req_SelListDisp_SortWindow(CallBackResultData a_resultdata, int[] a_sortitemtype, string[] a_sortitemname_textformat, int[] a_sorttypelist, int a_current_sorttype)
    {
        // The null check is required because invoking a null delegate in C# throws
        // NullReferenceException; every Req and IsBusy method below guards the same way.
        if( m_CallBack_Req_SelListDisp_SortWindow != null )
        {
            return m_CallBack_Req_SelListDisp_SortWindow(a_resultdata, a_sortitemtype, a_sortitemname_textformat, a_sorttypelist, a_current_sorttype);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// a_complete_stop is passed through untouched. Without a delegate the answer is false, so a
    /// display that was never registered always reads as idle.
    /// </summary>
    public bool IsBusy_SelListDisp_SortWindow(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_SelListDisp_SortWindow != null )
        {
            return m_CallBack_IsBusy_SelListDisp_SortWindow(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Registers both halves of the weapon max-up list display in one call. Either argument may be
    /// null: a null request delegate makes Req return true, and a null busy delegate makes IsBusy
    /// return false. A second call replaces the earlier pair because plain assignment is used, not
    /// +=.
    /// </summary>
    public void SetCallBack_SelListDisp_WeaponMaxUp(
        CallBackType_Req_SelListDisp_WeaponMaxUp a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_SelListDisp_WeaponMaxUp = a_callback_request;
        m_CallBack_IsBusy_SelListDisp_WeaponMaxUp = a_callback_isbusy;
    }
    /// <summary>
    /// Clears both delegates together, so afterwards Req_SelListDisp_WeaponMaxUp returns true and
    /// IsBusy_SelListDisp_WeaponMaxUp returns false without calling out.
    /// </summary>
    public void UnSetCallBack_SelListDisp_WeaponMaxUp()
    {
        m_CallBack_Req_SelListDisp_WeaponMaxUp = null;
        m_CallBack_IsBusy_SelListDisp_WeaponMaxUp = null;
    }
    /// <summary>
    /// Only the result data object is passed on, and the delegate's bool is returned as is.
    /// </summary>
    public bool Req_SelListDisp_WeaponMaxUp(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_SelListDisp_WeaponMaxUp != null )
        {
            return m_CallBack_Req_SelListDisp_WeaponMaxUp(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Falls back to false when no busy delegate is stored, the same rule as every other busy check
    /// in this class.
    /// </summary>
    public bool IsBusy_SelListDisp_WeaponMaxUp(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_SelListDisp_WeaponMaxUp != null )
        {
            return m_CallBack_IsBusy_SelListDisp_WeaponMaxUp(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the friend search pair. The busy delegate shares the common CallBackType_IsBusy_Disp
    /// type, so one busy function may be registered for several displays, while the request
    /// delegate has its own type.
    /// </summary>
    public void SetCallBack_FriendSearchDisp_View(
        CallBackType_Req_FriendSearchDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_FriendSearchDisp_View = a_callback_request;
        m_CallBack_IsBusy_FriendSearchDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// After this, the friend search Req and IsBusy use their defaults of true and false.
    /// </summary>
    public void UnSetCallBack_FriendSearchDisp_View()
    {
        m_CallBack_Req_FriendSearchDisp_View = null;
        m_CallBack_IsBusy_FriendSearchDisp_View = null;
    }
    /// <summary>
    /// Returns true without doing anything when no friend search handler is registered.
    /// </summary>
    public bool Req_FriendSearchDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_FriendSearchDisp_View != null )
        {
            return m_CallBack_Req_FriendSearchDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Busy state comes only from the registered delegate; this class keeps no busy flag of its
    /// own.
    /// </summary>
    public bool IsBusy_FriendSearchDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_FriendSearchDisp_View != null )
        {
            return m_CallBack_IsBusy_FriendSearchDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Registers the RW handlers. These fields are separate from the EVW ones below, so the two
    /// displays are set and cleared independently.
    /// </summary>
    public void SetCallBack_VoAnimeDisp_RW(
        CallBackType_Req_VoAnimeDisp_RW a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_VoAnimeDisp_RW = a_callback_request;
        m_CallBack_IsBusy_VoAnimeDisp_RW = a_callback_isbusy;
    }
    /// <summary>
    /// Clears only the RW pair; any EVW registration is left untouched.
    /// </summary>
    public void UnSetCallBack_VoAnimeDisp_RW()
    {
        m_CallBack_Req_VoAnimeDisp_RW = null;
        m_CallBack_IsBusy_VoAnimeDisp_RW = null;
    }
    /// <summary>
    /// Unlike most requests here, this one also forwards a VoAnimeTool.VoAnimeData. Both arguments
    /// go to the delegate as given, with no null check on either.
    /// </summary>
    public bool Req_VoAnimeDisp_RW(CallBackResultData a_resultdata,VoAnimeTool.VoAnimeData a_voanimedata)
    {
        if( m_CallBack_Req_VoAnimeDisp_RW != null )
        {
            return m_CallBack_Req_VoAnimeDisp_RW(a_resultdata,a_voanimedata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Reads RW busy state only; the EVW display has its own check.
    /// </summary>
    public bool IsBusy_VoAnimeDisp_RW(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_VoAnimeDisp_RW != null )
        {
            return m_CallBack_IsBusy_VoAnimeDisp_RW(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same shape as the RW registration, but it writes the EVW fields, so both can be registered
    /// at once.
    /// </summary>
    public void SetCallBack_VoAnimeDisp_EVW(
        CallBackType_Req_VoAnimeDisp_EVW a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_VoAnimeDisp_EVW = a_callback_request;
        m_CallBack_IsBusy_VoAnimeDisp_EVW = a_callback_isbusy;
    }
    /// <summary>
    /// Clears both EVW delegates, turning Req_VoAnimeDisp_EVW into a constant true and
    /// IsBusy_VoAnimeDisp_EVW into a constant false.
    /// </summary>
    public void UnSetCallBack_VoAnimeDisp_EVW()
    {
        m_CallBack_Req_VoAnimeDisp_EVW = null;
        m_CallBack_IsBusy_VoAnimeDisp_EVW = null;
    }
    /// <summary>
    /// Forwards the result data and the animation data exactly as Req_VoAnimeDisp_RW does, but to
    /// the EVW delegate.
    /// </summary>
    public bool Req_VoAnimeDisp_EVW(CallBackResultData a_resultdata,VoAnimeTool.VoAnimeData a_voanimedata)
    {
        if( m_CallBack_Req_VoAnimeDisp_EVW != null )
        {
            return m_CallBack_Req_VoAnimeDisp_EVW(a_resultdata,a_voanimedata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// a_complete_stop is handed to the EVW busy delegate unchanged.
    /// </summary>
    public bool IsBusy_VoAnimeDisp_EVW(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_VoAnimeDisp_EVW != null )
        {
            return m_CallBack_IsBusy_VoAnimeDisp_EVW(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the user info pair, replacing any earlier pair.
    /// </summary>
    public void SetCallBack_UserInfoDisp_View(
        CallBackType_Req_UserInfoDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_UserInfoDisp_View = a_callback_request;
        m_CallBack_IsBusy_UserInfoDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// Drops both user info delegates.
    /// </summary>
    public void UnSetCallBack_UserInfoDisp_View()
    {
        m_CallBack_Req_UserInfoDisp_View = null;
        m_CallBack_IsBusy_UserInfoDisp_View = null;
    }
    /// <summary>
    /// Returns the handler's answer, or true when no handler is registered.
    /// </summary>
    public bool Req_UserInfoDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_UserInfoDisp_View != null )
        {
            return m_CallBack_Req_UserInfoDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Returns false when no user info busy delegate is stored.
    /// </summary>
    public bool IsBusy_UserInfoDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_UserInfoDisp_View != null )
        {
            return m_CallBack_IsBusy_UserInfoDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Registers the main BombDora view pair. The slot max-up, create-dialog and result-dialog
    /// displays below each keep their own fields, so registering this pair does not register those.
    /// </summary>
    public void SetCallBack_BombDoraDisp_View(
        CallBackType_Req_BombDoraDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_BombDoraDisp_View = a_callback_request;
        m_CallBack_IsBusy_BombDoraDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// Clears only the view pair; the other BombDora registrations stay in place.
    /// </summary>
    public void UnSetCallBack_BombDoraDisp_View()
    {
        m_CallBack_Req_BombDoraDisp_View = null;
        m_CallBack_IsBusy_BombDoraDisp_View = null;
    }
    /// <summary>
    /// Forwards the result data object, or returns true when nothing is registered.
    /// </summary>
    public bool Req_BombDoraDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_BombDoraDisp_View != null )
        {
            return m_CallBack_Req_BombDoraDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Answers only for the BombDora view; each BombDora dialog has its own busy check.
    /// </summary>
    public bool IsBusy_BombDoraDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_BombDoraDisp_View != null )
        {
            return m_CallBack_IsBusy_BombDoraDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the slot max-up pair, overwriting any earlier one.
    /// </summary>
    public void SetCallBack_BombDoraDisp_SlotMaxUp(
        CallBackType_Req_BombDoraDisp_SlotMaxUp a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_BombDoraDisp_SlotMaxUp = a_callback_request;
        m_CallBack_IsBusy_BombDoraDisp_SlotMaxUp = a_callback_isbusy;
    }
    /// <summary>
    /// Both slot max-up delegates become null, so the defaults of true and false apply afterwards.
    /// </summary>
    public void UnSetCallBack_BombDoraDisp_SlotMaxUp()
    {
        m_CallBack_Req_BombDoraDisp_SlotMaxUp = null;
        m_CallBack_IsBusy_BombDoraDisp_SlotMaxUp = null;
    }
    /// <summary>
    /// Returns true at once when no slot max-up handler exists.
    /// </summary>
    public bool Req_BombDoraDisp_SlotMaxUp(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_BombDoraDisp_SlotMaxUp != null )
        {
            return m_CallBack_Req_BombDoraDisp_SlotMaxUp(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// False when unregistered, otherwise whatever the busy delegate reports.
    /// </summary>
    public bool IsBusy_BombDoraDisp_SlotMaxUp(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_BombDoraDisp_SlotMaxUp != null )
        {
            return m_CallBack_IsBusy_BombDoraDisp_SlotMaxUp(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the create-dialog pair. Its request delegate type takes an extra list index that the
    /// other BombDora requests do not.
    /// </summary>
    public void SetCallBack_BombDoraDisp_CreateDialog(
        CallBackType_Req_BombDoraDisp_CreateDialog a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_BombDoraDisp_CreateDialog = a_callback_request;
        m_CallBack_IsBusy_BombDoraDisp_CreateDialog = a_callback_isbusy;
    }
    /// <summary>
    /// Clears both create-dialog delegates.
    /// </summary>
    public void UnSetCallBack_BombDoraDisp_CreateDialog()
    {
        m_CallBack_Req_BombDoraDisp_CreateDialog = null;
        m_CallBack_IsBusy_BombDoraDisp_CreateDialog = null;
    }
    /// <summary>
    /// a_data_listindex is forwarded without any range check; any check on it is left to the
    /// delegate. With no delegate, even an index such as -1 just yields true.
    /// </summary>
    public bool Req_BombDoraDisp_CreateDialog(CallBackResultData a_resultdata,int a_data_listindex)
    {
        if( m_CallBack_Req_BombDoraDisp_CreateDialog != null )
        {
            return m_CallBack_Req_BombDoraDisp_CreateDialog(a_resultdata,a_data_listindex);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Returns false when no create-dialog busy delegate is registered.
    /// </summary>
    public bool IsBusy_BombDoraDisp_CreateDialog(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_BombDoraDisp_CreateDialog != null )
        {
            return m_CallBack_IsBusy_BombDoraDisp_CreateDialog(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the result-dialog pair, replacing any earlier pair.
    /// </summary>
    public void SetCallBack_BombDoraDisp_ResultDialog(
        CallBackType_Req_BombDoraDisp_ResultDialog a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_BombDoraDisp_ResultDialog = a_callback_request;
        m_CallBack_IsBusy_BombDoraDisp_ResultDialog = a_callback_isbusy;
    }
    /// <summary>
    /// After this, Req_BombDoraDisp_ResultDialog returns true and IsBusy_BombDoraDisp_ResultDialog
    /// returns false.
    /// </summary>
    public void UnSetCallBack_BombDoraDisp_ResultDialog()
    {
        m_CallBack_Req_BombDoraDisp_ResultDialog = null;
        m_CallBack_IsBusy_BombDoraDisp_ResultDialog = null;
    }
    /// <summary>
    /// Forwards only the result data object.
    /// </summary>
    public bool Req_BombDoraDisp_ResultDialog(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_BombDoraDisp_ResultDialog != null )
        {
            return m_CallBack_Req_BombDoraDisp_ResultDialog(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Busy state comes from the result-dialog delegate, or false when none is stored.
    /// </summary>
    public bool IsBusy_BombDoraDisp_ResultDialog(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_BombDoraDisp_ResultDialog != null )
        {
            return m_CallBack_IsBusy_BombDoraDisp_ResultDialog(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the magic stone view pair.
    /// </summary>
    public void SetCallBack_MagicStoneDisp_View(
        CallBackType_Req_MagicStoneDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_MagicStoneDisp_View = a_callback_request;
        m_CallBack_IsBusy_MagicStoneDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// Clears both magic stone delegates together, so a half-registered pair cannot remain through
    /// this method.
    /// </summary>
    public void UnSetCallBack_MagicStoneDisp_View()
    {
        m_CallBack_Req_MagicStoneDisp_View = null;
        m_CallBack_IsBusy_MagicStoneDisp_View = null;
    }
    /// <summary>
    /// Returns the handler's bool, or true without a handler.
    /// </summary>
    public bool Req_MagicStoneDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_MagicStoneDisp_View != null )
        {
            return m_CallBack_Req_MagicStoneDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Returns false while no magic stone busy delegate is stored.
    /// </summary>
    public bool IsBusy_MagicStoneDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_MagicStoneDisp_View != null )
        {
            return m_CallBack_IsBusy_MagicStoneDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the Zalvobex dialog pair, overwriting any earlier pair.
    /// </summary>
    public void SetCallBack_ZalvobexDialogDisp_View(
        CallBackType_Req_ZalvobexDialogDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_ZalvobexDialogDisp_View = a_callback_request;
        m_CallBack_IsBusy_ZalvobexDialogDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// Drops both Zalvobex dialog delegates.
    /// </summary>
    public void UnSetCallBack_ZalvobexDialogDisp_View()
    {
        m_CallBack_Req_ZalvobexDialogDisp_View = null;
        m_CallBack_IsBusy_ZalvobexDialogDisp_View = null;
    }
    /// <summary>
    /// Forwards the result data object, or returns true when nothing is registered.
    /// </summary>
    public bool Req_ZalvobexDialogDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_ZalvobexDialogDisp_View != null )
        {
            return m_CallBack_Req_ZalvobexDialogDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// False when unregistered, so this dialog then never reads as busy.
    /// </summary>
    public bool IsBusy_ZalvobexDialogDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_ZalvobexDialogDisp_View != null )
        {
            return m_CallBack_IsBusy_ZalvobexDialogDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the emblem selection pair.
    /// </summary>
    public void SetCallBack_SelectEmblemDisp_View(
        CallBackType_Req_SelectEmblemDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_SelectEmblemDisp_View = a_callback_request;
        m_CallBack_IsBusy_SelectEmblemDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// Clears both emblem selection delegates.
    /// </summary>
    public void UnSetCallBack_SelectEmblemDisp_View()
    {
        m_CallBack_Req_SelectEmblemDisp_View = null;
        m_CallBack_IsBusy_SelectEmblemDisp_View = null;
    }
    /// <summary>
    /// Returns true without a handler, otherwise the handler's own result.
    /// </summary>
    public bool Req_SelectEmblemDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_SelectEmblemDisp_View != null )
        {
            return m_CallBack_Req_SelectEmblemDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Returns the emblem busy delegate's answer, or false.
    /// </summary>
    public bool IsBusy_SelectEmblemDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_SelectEmblemDisp_View != null )
        {
            return m_CallBack_IsBusy_SelectEmblemDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the trade view pair. The trade dialog below has separate fields, so the view and the
    /// dialog are registered independently.
    /// </summary>
    public void SetCallBack_TradeDisp_View(
        CallBackType_Req_TradeDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_TradeDisp_View = a_callback_request;
        m_CallBack_IsBusy_TradeDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// Clears only the trade view pair.
    /// </summary>
    public void UnSetCallBack_TradeDisp_View()
    {
        m_CallBack_Req_TradeDisp_View = null;
        m_CallBack_IsBusy_TradeDisp_View = null;
    }
    /// <summary>
    /// Forwards the result data object to the trade view handler, or returns true when none is
    /// stored.
    /// </summary>
    public bool Req_TradeDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_TradeDisp_View != null )
        {
            return m_CallBack_Req_TradeDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Reports trade view busy state only; the trade dialog is checked separately.
    /// </summary>
    public bool IsBusy_TradeDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_TradeDisp_View != null )
        {
            return m_CallBack_IsBusy_TradeDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Stores the trade dialog pair, replacing any earlier pair.
    /// </summary>
    public void SetCallBack_TradeDialogDisp_View(
        CallBackType_Req_TradeDialogDisp_View a_callback_request,
        CallBackType_IsBusy_Disp a_callback_isbusy
    )
    {
        m_CallBack_Req_TradeDialogDisp_View = a_callback_request;
        m_CallBack_IsBusy_TradeDialogDisp_View = a_callback_isbusy;
    }
    /// <summary>
    /// Clears both trade dialog delegates.
    /// </summary>
    public void UnSetCallBack_TradeDialogDisp_View()
    {
        m_CallBack_Req_TradeDialogDisp_View = null;
        m_CallBack_IsBusy_TradeDialogDisp_View = null;
    }
    /// <summary>
    /// Returns the trade dialog handler's result, or true when it is absent.
    /// </summary>
    public bool Req_TradeDialogDisp_View(CallBackResultData a_resultdata)
    {
        if( m_CallBack_Req_TradeDialogDisp_View != null )
        {
            return m_CallBack_Req_TradeDialogDisp_View(a_resultdata);
        }
        else
        {
            return true;
        }
    }
    /// <summary>
    /// Returns false when no trade dialog busy delegate is registered.
    /// </summary>
    public bool IsBusy_TradeDialogDisp_View(bool a_complete_stop)
    {
        if( m_CallBack_IsBusy_TradeDialogDisp_View != null )
        {
            return m_CallBack_IsBusy_TradeDialogDisp_View(a_complete_stop);
        }
        else
        {
            return false;
        }
    }
}
#endregion


#region "ネット通信関連"
public partial class ComDisp2DDefaultCallBack
{
    #region "WeaponMaxNet_UseItem"
    /// <summary>
    /// Drops the weapon max use-item request object. Start_WeaponMaxNet_UseItem installs this as
    /// the only m_CallBack_StepEnd handler. Once it has run, the field is null, and
    /// Req_WeaponMaxNet_UseItem must build a new request before Start can send again.
    /// </summary>
    private void Reset_WeaponMaxNet_UseItem()
    {
        m_Req_WeaponMaxNet_UseItem = null;
    }
    /// <summary>
    /// Only prepares the request: it raises m_Req_NetMain, creates a new WeaponMaxNetUseItem and
    /// stores the arguments in it, but sends nothing. Sending happens in
    /// Start_WeaponMaxNet_UseItem. Any request object already in the field is replaced.
    /// </summary>
    public void Req_WeaponMaxNet_UseItem(
        CallBackResultData a_resultdata, 
        WeaponMaxTool.WeaponMaxWorkData a_workdata
    )
    {
        m_Req_NetMain = true;
        m_Req_WeaponMaxNet_UseItem = new WeaponMaxNetUseItem();
        m_Req_WeaponMaxNet_UseItem.SetArgument(a_resultdata,a_workdata);
        
    }
    /// <summary>
    /// Sends the request built by Req_WeaponMaxNet_UseItem, so that method must run first;
    /// otherwise the last line dereferences a null field.
    /// </summary>
    private void Start_WeaponMaxNet_UseItem()
    {
        // Setting the delegate to null before += leaves this handler as the only subscriber and
        // removes whatever an earlier network step had attached. Without the reset, handlers from
        // earlier requests would run as well.
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_WeaponMaxNet_UseItem;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_WeaponMaxNet_UseItem;

        // Sending comes last, after both shared delegates already point at this request's methods.
        m_Req_WeaponMaxNet_UseItem.RequestWithArgument();
    }    
    /// <summary>
    /// Polls the request and maps its state to eNetChkType, filling the ref parameters. The checks
    /// run in the order success, failed, error, so if more than one is true, the earlier one wins.
    /// </summary>
    private eNetChkType Action_WeaponMaxNet_UseItem(
        ref int a_resultcode,ref string a_errormessage
    )
    {
        // On success the code is set to 0 and the message to string.Empty; they are not read from
        // the request.
        if( m_Req_WeaponMaxNet_UseItem.ChkSuccess() == true )
        {// 成功.
            a_resultcode = 0;
            a_errormessage = string.Empty;
            return eNetChkType.SUCCESS;
        }
        // Failed and error copy the same ResultCode and ErrorMessage; only the returned
        // eNetChkType tells them apart.
        if( m_Req_WeaponMaxNet_UseItem.ChkFailed() == true )
        {// 失敗.
            a_resultcode = m_Req_WeaponMaxNet_UseItem.ResultCode;
            a_errormessage = m_Req_WeaponMaxNet_UseItem.ErrorMessage;
            return eNetChkType.FAILED;
        }
        if( m_Req_WeaponMaxNet_UseItem.ChkError() == true )
        {// エラー.
            a_resultcode = m_Req_WeaponMaxNet_UseItem.ResultCode;
            a_errormessage = m_Req_WeaponMaxNet_UseItem.ErrorMessage;
            return eNetChkType.ERROR;
        }
        // Reached when none of the three checks holds. a_resultcode and a_errormessage keep the
        // values they came in with.
        return eNetChkType.ACTION;
    }
    #endregion

    #region "GachaNet_GetGachaList"
    /// <summary>
    /// Releases the gacha list request; it runs as the step-end handler installed by
    /// Start_GachaNet_GetGachaList.
    /// </summary>
    private void Reset_GachaNet_GetGachaList()
    {
        m_Req_GachaNet_GetGachaList = null;
    }
    /// <summary>
    /// Raises m_Req_NetMain and stores the result data and gacha work data in a new
    /// GachaNetGetGachaList, without sending it.
    /// </summary>
    public void Req_GachaNet_GetGachaList(
        CallBackResultData a_resultdata, 
        GachaTool.GachaWorkData a_workdata
    )
    {
        m_Req_NetMain = true;
        m_Req_GachaNet_GetGachaList = new GachaNetGetGachaList();
        m_Req_GachaNet_GetGachaList.SetArgument(a_resultdata,a_workdata);
        
    }
    /// <summary>
    /// Needs Req_GachaNet_GetGachaList to have run first. It replaces both shared step delegates
    /// before sending, so only this request's Reset and Action stay attached.
    /// </summary>
    private void Start_GachaNet_GetGachaList()
    {
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_GachaNet_GetGachaList;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_GachaNet_GetGachaList;

        // Starts the actual send using the arguments stored by SetArgument.
        m_Req_GachaNet_GetGachaList.RequestWithArgument();
    }    
    /// <summary>
    /// Example: if ChkSuccess is false and ChkFailed is true with ResultCode 5, a_resultcode
    /// becomes 5, a_errormessage takes the request's message, FAILED is returned, and ChkError is
    /// never asked.
    /// </summary>
    private eNetChkType Action_GachaNet_GetGachaList(
        ref int a_resultcode,ref string a_errormessage
    )
    {
        if( m_Req_GachaNet_GetGachaList.ChkSuccess() == true )
        {// 成功.
            a_resultcode = 0;
            a_errormessage = string.Empty;
            return eNetChkType.SUCCESS;
        }
        if( m_Req_GachaNet_GetGachaList.ChkFailed() == true )
        {// 失敗.
            a_resultcode = m_Req_GachaNet_GetGachaList.ResultCode;
            a_errormessage = m_Req_GachaNet_GetGachaList.ErrorMessage;
            return eNetChkType.FAILED;
        }
        if( m_Req_GachaNet_GetGachaList.ChkError() == true )
        {// エラー.
            a_resultcode = m_Req_GachaNet_GetGachaList.ResultCode;
            a_errormessage = m_Req_GachaNet_GetGachaList.ErrorMessage;
            return eNetChkType.ERROR;
        }
        // Returned while the request reports none of the three outcomes.
        return eNetChkType.ACTION;
    }
    #endregion

    #region "GachaNet_WeaponGacha"
    /// <summary>
    /// Clears the weapon gacha request after its step ends.
    /// </summary>
    private void Reset_GachaNet_WeaponGacha()
    {
        m_Req_GachaNet_WeaponGacha = null;
    }
    /// <summary>
    /// All six arguments go to SetArgument in the same order, with no check here on the list index,
    /// the once flag, the use kind or the item id.
    /// </summary>
    public void Req_GachaNet_WeaponGacha(
        CallBackResultData a_resultdata, 
        GachaTool.GachaWorkData a_workdata,
        int a_data_listindex,
        bool a_isonce,
		int a_usekind,
		long a_itemid
    )
    {
        m_Req_NetMain = true;
        m_Req_GachaNet_WeaponGacha = new GachaNetWeaponGacha();
        m_Req_GachaNet_WeaponGacha.SetArgument(a_resultdata,a_workdata,a_data_listindex,a_isonce,a_usekind,a_itemid);
        
    }
    /// <summary>
    /// Same sequence as the other Start methods: reset StepEnd to Reset_GachaNet_WeaponGacha, reset
    /// StepAction to Action_GachaNet_WeaponGacha, then send.
    /// </summary>
    private void Start_GachaNet_WeaponGacha()
    {
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_GachaNet_WeaponGacha;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_GachaNet_WeaponGacha;

        m_Req_GachaNet_WeaponGacha.RequestWithArgument();
    }    
    /// <summary>
    /// Success is tested first. A request that reports both success and error is therefore treated
    /// as SUCCESS, with code 0 and an empty message.
    /// </summary>
    private eNetChkType Action_GachaNet_WeaponGacha(
        ref int a_resultcode,ref string a_errormessage
    )
    {
        if( m_Req_GachaNet_WeaponGacha.ChkSuccess() == true )
        {// 成功.
            a_resultcode = 0;
            a_errormessage = string.Empty;
            return eNetChkType.SUCCESS;
        }
        if( m_Req_GachaNet_WeaponGacha.ChkFailed() == true )
        {// 失敗.
            a_resultcode = m_Req_GachaNet_WeaponGacha.ResultCode;
            a_errormessage = m_Req_GachaNet_WeaponGacha.ErrorMessage;
            return eNetChkType.FAILED;
        }
        if( m_Req_GachaNet_WeaponGacha.ChkError() == true )
        {// エラー.
            a_resultcode = m_Req_GachaNet_WeaponGacha.ResultCode;
            a_errormessage = m_Req_GachaNet_WeaponGacha.ErrorMessage;
            return eNetChkType.ERROR;
        }
        // No outcome yet; the ref arguments are left unchanged.
        return eNetChkType.ACTION;
    }
    #endregion

    #region "GachaNet_GetGachaStampList"
    /// <summary>
    /// Drops the stamp list request when the step ends.
    /// </summary>
    private void Reset_GachaNet_GetGachaStampList()
    {
        m_Req_GachaNet_GetGachaStampList = null;
    }
    /// <summary>
    /// Builds a GachaNetGetGachaStampList holding the result data and work data, and raises
    /// m_Req_NetMain. Calling it twice before Start discards the first object.
    /// </summary>
    public void Req_GachaNet_GetGachaStampList(
        CallBackResultData a_resultdata, 
        GachaTool.GachaWorkData a_workdata
    )
    {
        m_Req_NetMain = true;
        m_Req_GachaNet_GetGachaStampList = new GachaNetGetGachaStampList();
        m_Req_GachaNet_GetGachaStampList.SetArgument(a_resultdata,a_workdata);
        
    }
    /// <summary>
    /// Wires this request's Reset and Action into the shared step delegates, replacing any others,
    /// then sends.
    /// </summary>
    private void Start_GachaNet_GetGachaStampList()
    {
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_GachaNet_GetGachaStampList;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_GachaNet_GetGachaStampList;

        m_Req_GachaNet_GetGachaStampList.RequestWithArgument();
    }    
    /// <summary>
    /// Maps the stamp list request state to SUCCESS, FAILED, ERROR or ACTION with the same priority
    /// as the other Action methods.
    /// </summary>
    private eNetChkType Action_GachaNet_GetGachaStampList(
        ref int a_resultcode,ref string a_errormessage
    )
    {
        if( m_Req_GachaNet_GetGachaStampList.ChkSuccess() == true )
        {// 成功.
            a_resultcode = 0;
            a_errormessage = string.Empty;
            return eNetChkType.SUCCESS;
        }
        if( m_Req_GachaNet_GetGachaStampList.ChkFailed() == true )
        {// 失敗.
            a_resultcode = m_Req_GachaNet_GetGachaStampList.ResultCode;
            a_errormessage = m_Req_GachaNet_GetGachaStampList.ErrorMessage;
            return eNetChkType.FAILED;
        }
        if( m_Req_GachaNet_GetGachaStampList.ChkError() == true )
        {// エラー.
            a_resultcode = m_Req_GachaNet_GetGachaStampList.ResultCode;
            a_errormessage = m_Req_GachaNet_GetGachaStampList.ErrorMessage;
            return eNetChkType.ERROR;
        }
        // Returned when the request has not yet reported success, failure or error.
        return eNetChkType.ACTION;
    }
    #endregion

    #region "GachaNet_GetGachaStampRewardDetailList"
    /// <summary>
    /// Clears the stamp reward detail request after its step finishes.
    /// </summary>
    private void Reset_GachaNet_GetGachaStampRewardDetailList()
    {
        m_Req_GachaNet_GetGachaStampRewardDetailList = null;
    }
    /// <summary>
    /// Takes three long ids after the work data and passes all five arguments to SetArgument in
    /// declaration order; the ids are not checked here.
    /// </summary>
    public void Req_GachaNet_GetGachaStampRewardDetailList(
        CallBackResultData a_resultdata, 
        GachaTool.GachaWorkData a_workdata,
        long a_gachastampid,
        long a_needpoint,
        long a_gachastamprewarddetaillistid
    )
    {
        m_Req_NetMain = true;
        m_Req_GachaNet_GetGachaStampRewardDetailList = new GachaNetGetGachaStampRewardDetailList();
        m_Req_GachaNet_GetGachaStampRewardDetailList.SetArgument(
         a_resultdata,
         a_workdata,
         a_gachastampid,
         a_needpoint,
         a_gachastamprewarddetaillistid
        );
        
    }
    /// <summary>
    /// Must follow Req_GachaNet_GetGachaStampRewardDetailList, because the send on the last line
    /// uses the object created there.
    /// </summary>
    private void Start_GachaNet_GetGachaStampRewardDetailList()
    {
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_GachaNet_GetGachaStampRewardDetailList;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_GachaNet_GetGachaStampRewardDetailList;

        m_Req_GachaNet_GetGachaStampRewardDetailList.RequestWithArgument();
    }    
    /// <summary>
    /// On FAILED or ERROR, ResultCode and ErrorMessage come from the request. On SUCCESS, 0 and
    /// string.Empty are written instead.
    /// </summary>
    private eNetChkType Action_GachaNet_GetGachaStampRewardDetailList(
        ref int a_resultcode,ref string a_errormessage
    )
    {
        if( m_Req_GachaNet_GetGachaStampRewardDetailList.ChkSuccess() == true )
        {// 成功.
            a_resultcode = 0;
            a_errormessage = string.Empty;
            return eNetChkType.SUCCESS;
        }
        if( m_Req_GachaNet_GetGachaStampRewardDetailList.ChkFailed() == true )
        {// 失敗.
            a_resultcode = m_Req_GachaNet_GetGachaStampRewardDetailList.ResultCode;
            a_errormessage = m_Req_GachaNet_GetGachaStampRewardDetailList.ErrorMessage;
            return eNetChkType.FAILED;
        }
        if( m_Req_GachaNet_GetGachaStampRewardDetailList.ChkError() == true )
        {// エラー.
            a_resultcode = m_Req_GachaNet_GetGachaStampRewardDetailList.ResultCode;
            a_errormessage = m_Req_GachaNet_GetGachaStampRewardDetailList.ErrorMessage;
            return eNetChkType.ERROR;
        }
        // Neither code nor message is written on this path.
        return eNetChkType.ACTION;
    }
    #endregion

    #region "GachaNet_RewardGachaStamp"
    /// <summary>
    /// Drops the stamp reward request when its step ends.
    /// </summary>
    private void Reset_GachaNet_RewardGachaStamp()
    {
        m_Req_GachaNet_RewardGachaStamp = null;
    }
    /// <summary>
    /// Takes the same three ids as the detail list request, in the same order, plus
    /// a_gachastamprewardid last. All six values go to SetArgument unchanged.
    /// </summary>
    public void Req_GachaNet_RewardGachaStamp(
        CallBackResultData a_resultdata, 
        GachaTool.GachaWorkData a_workdata,
        long a_gachastampid,
        long a_needpoint,
        long a_gachastamprewarddetaillistid,
        long a_gachastamprewardid
    )
    {
        m_Req_NetMain = true;
        m_Req_GachaNet_RewardGachaStamp = new GachaNetRewardGachaStamp();
        m_Req_GachaNet_RewardGachaStamp.SetArgument(
         a_resultdata,
         a_workdata,
         a_gachastampid,
         a_needpoint,
         a_gachastamprewarddetaillistid,
         a_gachastamprewardid
        );
        
    }
    /// <summary>
    /// Replaces both shared step delegates with this request's handlers, then sends the reward
    /// request.
    /// </summary>
    private void Start_GachaNet_RewardGachaStamp()
    {
        m_CallBack_StepEnd = null;
        m_CallBack_StepEnd += Reset_GachaNet_RewardGachaStamp;

        m_CallBack_StepAction = null;
        m_CallBack_StepAction += Action_GachaNet_RewardGachaStamp;

        m_Req_GachaNet_RewardGachaStamp.RequestWithArgument();
    }    
    /// <summary>
    /// Checks success, then failed, then error; the first one that is true decides the return value
    /// and the ref outputs.
    /// </summary>
    private eNetChkType Action_GachaNet_RewardGachaStamp(
        ref int a_resultcode,ref string a_errormessage
    )
    {
        if( m_Req_GachaNet_RewardGachaStamp.ChkSuccess() == true )
        {// 成功.
            a_resultcode = 0;
            a_errormessage = string.Empty;
            return eNetChkType.SUCCESS;
        }
        if( m_Req_GachaNet_RewardGachaStamp.ChkFailed() == true )
        {// 失敗.
            a_resultcode = m_Req_GachaNet_RewardGachaStamp.ResultCode;
            a_errormessage = m_Req_GachaNet_RewardGachaStamp.ErrorMessage;
            return eNetChkType.FAILED;
        }
        if( m_Req_GachaNet_RewardGachaStamp.ChkError() == true )
        {// エラー.
            a_resultcode = m_Req_GachaNet_RewardGachaStamp.ResultCode;
            a_errormessage = m_Req_GachaNet_RewardGachaStamp.ErrorMessage;
            return eNetChkType.ERROR;
        }
        // Returned while the reward request has reported none of the three outcomes.
        return eNetChkType.ACTION;
    }
    #endregion

}
#endregion
