/*
 * Hosts a user-info view either as a whole scene or as one window of a screen. It wires a
 * ComDisp2DDefaultCallBack so the view can call back here for fades, sounds, the touch manager and
 * nested display requests. Init must run first: it stores the sound and touch objects, registers
 * this object's methods and creates and starts the view. Each frame ContMain pumps network work,
 * advances the view while its flag is set and, when this object owns touch updating, updates the
 * touch manager; Release unregisters everything and drops the references.
 */
using UnityEngine;

public class UserInfoCallBack
{
	//アプリ側から設定する
	public enum eMode
	{
		Scene,			///シーンとして実行
		Window,			///画面のひとつとして実行
	};

	private eMode							m_Mode;				///モード
	private ComDisp2DDefaultCallBack		m_CallBack;			///Disp2DDefaultCallBack制御クラス
	private VillageSoundMain				m_VillageSoundMain;
	private Layout2TouchManager				m_TouchManager;		///Touch制御（外から差し込む場合用）
	/// <summary>
	/// When true, Init enables the touch manager and ContMain updates it and clears its check list
	/// each frame; when false the caller does both.
	/// </summary>
	private bool							m_TouchManager_UpdateFlag;		///Touchと差し込み側で行っている場合にFALSE

	private UserInfoDispView				m_UserInfoDisp_View;
	/// <summary>
	/// Set only by a successful DispStart; ContMain then replaces it with the view's own ContMain
	/// result, so a false result stops driving the view until the next request.
	/// </summary>
	private bool							m_UserInfoDisp_View_Flag;





    /**
    * コンストラクタ
    */
    public UserInfoCallBack (eMode a_mode)
    {
		m_Mode = a_mode;

		m_CallBack = null;

		m_VillageSoundMain = null;
		m_TouchManager = null;

		m_UserInfoDisp_View = null;
		m_UserInfoDisp_View_Flag = false;
	}



	/**
	* タッチマネージャーの受け渡し
	*/
	public void TouchManager (ref Layout2TouchManager a_touchmanager)
	{
		// Hands back the stored manager through the ref argument; it is null before Init and after
		// Release.
		a_touchmanager = m_TouchManager;
	}



	/**
	* putNetで行っているネット接続チェック
	*/
	public	bool	IsBusy_Net	()
	{
		// Valid only between Init and Release, since m_CallBack is null outside that span.
		return m_CallBack.IsBusy_Net();
	}

	/**
	* 表示
	*/
	public bool Req_UserInfoDisp_View (CallBackResultData a_resultdata)
	{
		// Returns false when there is no view or DispStart refuses; only a successful start arms
		// the per-frame flag.
		if (m_UserInfoDisp_View != null)
		{
			if (m_UserInfoDisp_View.DispStart(a_resultdata))
			{
				m_UserInfoDisp_View_Flag = true;
				return true;
			}
	    }
		else
		{
	    }
		return false;
	}

	public bool IsBusy_UserInfoDisp_View (bool a_complete_stop)
	{
		if (m_UserInfoDisp_View != null)
		{
			if (m_UserInfoDisp_View.IsBusy(a_complete_stop) == true)
			{
				return true;
			}
	    }
		else
		{
	    }
		return false;
	}

	public void MustDisableEvent_UserInfoDisp_View (bool a_flag)
	{
			if (m_UserInfoDisp_View != null)
			{
			m_UserInfoDisp_View.SetMustDisableEvent(a_flag);
			}
		else
		{
		}
	}
	
	public void SetLayer_UserInfoDisp_View(Render2DManager.eLayer a_layer)
	{
			if (m_UserInfoDisp_View != null)
			{
			m_UserInfoDisp_View.SetLayer(a_layer);
			}
		else
		{
			}
	}




	/**
	* 制御クラスの生成
	*/
	public void Init(UserInfoTool.UserInfoWorkData a_workdata,
					LayoutItemCollector a_layoutitemcollector,
					Layout2TouchManager a_touchmanager,
					bool a_touchmanager_updateflag,
					VillageSoundMain a_villagesoundmain)
	{
		m_VillageSoundMain = a_villagesoundmain;

		m_TouchManager = a_touchmanager;
		m_TouchManager_UpdateFlag = a_touchmanager_updateflag;
		if (a_touchmanager_updateflag == true)
		{
			m_TouchManager.Enable = true;
		}

		m_CallBack = new ComDisp2DDefaultCallBack();

		m_CallBack.SetLayoutItemCollector(a_layoutitemcollector);
		m_CallBack.SetCallBack_FadeCheck(FadeCheck);
		m_CallBack.SetCallBack_PlaySound(PlaySound);
		m_CallBack.SetCallBack_TouchManager(TouchManager);
		// The view receives m_CallBack rather than this object, so its fade, sound, touch and
		// display requests route back here through these registrations.
		m_CallBack.SetCallBack_UserInfoDisp_View(Req_UserInfoDisp_View,IsBusy_UserInfoDisp_View);

		m_UserInfoDisp_View = new UserInfoDispView(a_workdata,
													m_CallBack,
													LayoutDataTool.GetLayer(0,Render2DManager.eLayer.BOTTOM));
		m_UserInfoDisp_View.InitStart();
		// After InitStart the flag stays false, so ContMain and ContGuiMain leave the view alone
		// until Req_UserInfoDisp_View succeeds.
		m_UserInfoDisp_View_Flag = false;
	}

	/**
	* 制御クラスの破棄
	*/
	public void Release()
	{
		// Dereferences m_CallBack and the view directly, so Release needs a prior Init.
		m_CallBack.UnSetLayoutItemCollector();
		m_CallBack.UnSetCallBack_FadeCheck();
		m_CallBack.UnSetCallBack_PlaySound();
		m_CallBack.UnSetCallBack_TouchManager();
		m_CallBack.UnSetCallBack_UserInfoDisp_View();

		m_UserInfoDisp_View.SetFinish();
		m_UserInfoDisp_View = null;
		m_UserInfoDisp_View_Flag = false;

		m_CallBack = null;

		m_VillageSoundMain = null;
		m_TouchManager = null;
	}





	/**
	* 制御クラスのメイン（Gui用）
	*/
	public void ContGuiMain()
	{
		if (m_UserInfoDisp_View_Flag == true && m_UserInfoDisp_View != null)
		{
			m_UserInfoDisp_View.ContGuiMain();
		}
	}


	/**
	* 制御クラスのメイン描画前呼び出し
	*/
	public void ContMain(bool a_uic_flag)
	{
		bool w_uic_flag = a_uic_flag;

		if (m_CallBack != null)
		{
			m_CallBack.ContNetMain();
		}

		//-----------------------------------

		if (m_UserInfoDisp_View_Flag == true && m_UserInfoDisp_View != null)
		{
			m_UserInfoDisp_View_Flag = m_UserInfoDisp_View.ContMain(w_uic_flag);
		}

		if (m_TouchManager != null && m_TouchManager_UpdateFlag == true)
		{
			m_TouchManager.Update();
			m_TouchManager.TouchCheckListClear();
		}
	}



	/// フェード
	public void FadeCheck(bool a_in,string a_fade_key,ref bool a_out_result)
	{
		if (a_in == true && ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
		{
			return;
		}
		//-----------------------------------

		if (m_Mode == eMode.Scene)
		{
			// In Scene mode only "FADEKEY_VIEW" on fade-in and "FADEKEY_FADEOUT" on fade-out set
			// the result; other keys, Window mode and a pending error page leave it unchanged. For
			// example, (true, "FADEKEY_FADEOUT") does not touch it.
			if (a_in == true)
			{
				switch (a_fade_key)
				{
				case "FADEKEY_VIEW":
					a_out_result = true;
					return;
				}
			}
			else
			{                   
				switch (a_fade_key)
				{
				case "FADEKEY_FADEOUT":
					a_out_result = true;
					return;
				}
			}
		}
		else
		{
		}
    }



	/// サウンド
	public void PlaySound(CallBackSoundData a_sounddata)
	{
		if (a_sounddata != null)
		{
			// Null sound data is ignored; before Init the sound object passed to Play is still
			// null.
			a_sounddata.Play(m_VillageSoundMain);
		}
	}

}
