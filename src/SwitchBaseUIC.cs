/*
 * A two-button on/off switch built on BaseUIC, with one hit area and ImageButton for OFF and
 * another for ON, both looked up by id in the given Layout. updateTouchInfo takes one touch per
 * call and tracks each button's touch state in m_atri_info. It draws the button under the finger
 * as pressed and redraws the stored state when the finger leaves. A release on the button that was
 * pressed sets is_state to that side and runs the matching callback from SetSwitchEventCallObjecet
 * only when the state actually changes. Setting IsON or IsOFF changes the stored state without
 * redrawing the buttons or firing callbacks.
 */
using System;
using UnityEngine;

public class SwitchBaseUIC : BaseUIC
{
	public const byte SWITCH_OFF = 0;		// OFFステート
	public const byte SWITCH_ON = 1;		// ONステート
	/// <summary>
	/// True means ON. The default false means OFF, which matches the OFF button being drawn pressed
	/// in the constructor.
	/// </summary>
	private bool is_state;					// ステート
	private ImageButton button_Off = null;
	private ImageButton button_On = null;
    private string switch_off_id = string.Empty;
    private string switch_on_id = string.Empty;
	// スイッチ変更callBack
	protected BaseUIC.UICEventerCall[] m_event_switch_call = new BaseUIC.UICEventerCall[(int)eSwitchEventType.Num];

	/// <summary>
	/// The values double as indexes into m_event_switch_call and m_atri_info, with OFF at 0 and ON
	/// at 1, and Num is the length of both.
	/// </summary>
	public enum eSwitchEventType
	{
		OFF_ReleaseIn = 0,
		ON_ReleaseIn,
		Num
	}

	public SwitchBaseUIC(Layout layout, string id_off, string id_on)
	{
        switch_off_id = id_off;
        switch_on_id = id_on;
		this.Layout = layout;
		// atariの登録
		SetAtariData(id_off, null);
		SetAtariData(id_on, null);
		// The as cast leaves the button null when the id is missing or is not an ImageButton.
		// Every later SetState call is null-checked, so the switch logic still runs without
		// images.
		button_Off = m_layout.FindViewFromId(id_off) as ImageButton;
		if (button_Off != null)
		{
			button_Off.SetState(ImageButton.State.touch);
		}
		button_On = m_layout.FindViewFromId(id_on) as ImageButton;
		if (button_On != null)
		{
			button_On.SetState(ImageButton.State.untouch);
		}
	}
    /// <summary>
    /// offのボタンの名前を取得
    /// </summary>
    public string SwitchOffID
    {
        get { return switch_off_id; }
    }
    /// <summary>
    /// onのボタンの名前を取得
    /// </summary>
    public string SwitchOnID
    {
        get { return switch_on_id; }
    }
	/// <summary>
	/// スイッチの状態取得
	/// </summary>
	public bool IsOFF
	{
		get { return !is_state; }
		// IsOFF and IsON are two views of one flag. Setting either one leaves the button images
		// and callbacks untouched until updateTouchInfo next redraws.
		set { is_state = !value; }
	}
	/// <summary>
	/// スイッチの状態取得
	/// </summary>
	public bool IsON
	{
		get { return is_state==true; }
		set { is_state = value; }
	}
	/// <summary>
	/// スイッチ切り替え時のコールバック登録
	/// </summary>
	public void SetSwitchEventCallObjecet(eSwitchEventType event_type,BaseUIC.UICEventerCall eventcall)
	{
		// This replaces any earlier callback for that type, and passing null turns it off. The
		// array has Num slots, so passing Num itself would index out of range.
		m_event_switch_call[(int)event_type] = eventcall;
	}
	// スイッチViewの見た目セット
	private void setSwitchView(bool state)
	{
		// The touch state is the pressed look. With false, OFF is drawn pressed and ON released,
		// and true does the reverse.
		if (state == false)
		{
			if (button_Off != null)
			{
				button_Off.SetState(ImageButton.State.touch);
			}
			if (button_On != null)
			{
				button_On.SetState(ImageButton.State.untouch);
			}
		}
		else
		{
			if (button_Off != null)
			{
				button_Off.SetState(ImageButton.State.untouch);
			}
			if (button_On != null)
			{
				button_On.SetState(ImageButton.State.touch);
			}
		}
	}

	// スイッチOFFのリリースイン
	public virtual void eventOffTouchReleaseIn(string id, MyTouchInfo info)
	{
		// This is only called after is_state has already changed, so a handler reading IsON or
		// IsOFF sees the new state.
		if (m_event_switch_call[(int)eSwitchEventType.OFF_ReleaseIn] != null)
		{
			m_event_switch_call[(int)eSwitchEventType.OFF_ReleaseIn]();
		}
	}

	// スイッチONのリリースイン
	public virtual void eventOnTouchReleaseIn(string id, MyTouchInfo info)
	{
		if (m_event_switch_call[(int)eSwitchEventType.ON_ReleaseIn] != null)
		{
			m_event_switch_call[(int)eSwitchEventType.ON_ReleaseIn]();
		}
	}

	// UIC内用イベント更新
	public override void eventBaseUpdate()
	{
	}

	/// <summary>
	/// タッチ情報から自分のコンテナにはいているatariチェック
	/// </summary>
	public override void updateTouchInfo(bool touch, MyTouchInfo info, Layout root_lay, string id)
	{
		// The method returns early unless exactly two hit areas are registered, which protects the
		// fixed indexes 0 and 1 used below.
		if (m_atri_info.Count != (int)eSwitchEventType.Num)
		{
			return;
		}
		if (m_is_enable == false)
		{
			// タッチ無効なので消す
			for (int i = 0; i < m_atri_info.Count; i++)
			{
				// While the switch is disabled, any press in progress is dropped. Each area keeps
				// its old state in last_state and is then reset, so a later release cannot fire a
				// callback.
				m_atri_info[i].last_state = m_atri_info[i].state;
				m_atri_info[i].ResetState();
			}
			return;
		}
		// ステートを格納
		m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].last_state = m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state;
		m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].last_state = m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state;
		// touch false means the finger has lifted. The final else then settles a release based on
		// whichever area was last pressed.
		if (touch == true)
		{
			//タッチされているので座標位置検出
			bool hit_off = (id.CompareTo(m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].id) == 0 && root_lay == m_layout);
			bool hit_on = (id.CompareTo(m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].id) == 0 && root_lay == m_layout);
			// タッチ処理
			if (info.state == eTouchState.BEGAN)
			{
				//touch開始処理
				if (hit_off == true)
				{
					// A touch that starts on OFF presses OFF and clears ON, so at most one area
					// has is_touch set. The button is drawn pressed at once, but is_state changes
					// only on release.
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.TouchIn;
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch = true;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.None;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch = false;
					setSwitchView(false);
					eventTouchIn_Simple(info);
				}
				else if(hit_on == true)
				{
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.None;
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch = false;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.TouchIn;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch = true;
					setSwitchView(true);
					eventTouchIn_Simple(info);
				}
				else
				{
					// A touch that starts outside both areas marks both TouchOut and keeps the
					// view on the stored state.
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.TouchOut;
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch = false;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.TouchOut;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch = false;
					setSwitchView(is_state);
					eventTouchOut_Simple(info);
				}
			}
			else if (info.state == eTouchState.ENDED && (hit_off == true || hit_on == true))
			{
				// リリースジャストで終了していたらリリースイン判定
				if (m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch == true && hit_off == true)
				{
					// A release over the same area that was pressed keeps that side drawn. The
					// state flips and the callback runs only if the switch was ON, so releasing
					// OFF while already OFF fires nothing.
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.ReleaseIn;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.None;
					setSwitchView(false);
					//状態変える処理
					if(is_state == true)
					{
						is_state = false;
						eventOffTouchReleaseIn(id, info);
					}
					//処理完了
				}
				else if (m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch == true && hit_on == true)
				{
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.None;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.ReleaseIn;
					setSwitchView(true);
					//状態変える処理
					if(is_state == false)
					{
						is_state = true;
						eventOnTouchReleaseIn(id, info);
					}
				}
				else
				{
					// This handles a release over the other button than the one pressed, for
					// example pressing OFF and lifting over ON. The state is unchanged and the
					// view returns to it.
					setSwitchView(is_state);
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].ResetState();
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].ResetState();
				}

			}
			else if (info.state == eTouchState.ENDED)
			{
				// リリースあうと
				if (m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch == true)
				{
					// Lifting outside both areas after pressing one reports ReleaseOut and never
					// changes the state.
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.ReleaseOut;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.None;
					eventTouchReleaseOut_Simple(info);
				}
				else if (m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch == true)
				{
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.None;
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.ReleaseOut;
					eventTouchReleaseOut_Simple(info);
				}
				else
				{
					m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].ResetState();
					m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].ResetState();
				}
				setSwitchView(is_state);
			}
			else if (info.state == eTouchState.MOVED || info.state == eTouchState.STATIONARY)
			{
				if (hit_off == true || hit_on == true)
				{
					// While the finger stays over the pressed button it remains drawn pressed as
					// PressIn. Over the other button it counts as PressOut.
					if (m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch == true && hit_off == true)
					{
						m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.PressIn;
						m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.None;
						setSwitchView(false);
						eventPressMove_Simple(info);
					}
					else if (m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch == true && hit_on == true)
					{
						m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.None;
						m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.PressIn;
						setSwitchView(true);
						eventPressMove_Simple(info);
					}
					else if (m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch == true)
					{
						// Example: the finger pressed OFF and then slid onto ON. OFF becomes
						// PressOut, ON stays unpressed, and the view shows the stored state.
						m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.PressOut;
						m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.None;
						setSwitchView(is_state);
						eventPressMoveOut_Simple(info);
					}
					else if (m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch == true)
					{
						m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.None;
						m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.PressOut;
						setSwitchView(is_state);
						eventPressMoveOut_Simple(info);
					}
					else
					{
						// Neither area was pressed at the start of the touch, so sliding onto one
						// does not press it.
						setSwitchView(is_state);
					}
				}
				else
				{
					// The finger has slid off both areas. The pressed one becomes PressOut, and it
					// can still become PressIn if the finger slides back.
					if (m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].is_touch == true)
					{
						m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.PressOut;
						m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.None;
						eventPressMoveOut_Simple(info);
					}
					else if (m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].is_touch == true)
					{
						m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.None;
						m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.PressOut;
						eventPressMoveOut_Simple(info);
					}
					else
					{
						m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].ResetState();
						m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].ResetState();
					}
					setSwitchView(is_state);
				}
			}
		}
		else
		{
			// OFFステートリリースイン
			if (m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state == eUICTouchState.TouchIn || m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state == eUICTouchState.PressIn)
			{
				// With no touch, an area left in TouchIn or PressIn counts as released inside, and
				// OFF is checked first. Example: pressing ON while OFF sets is_state to true and
				// runs eventOnTouchReleaseIn.
				m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.ReleaseIn;
				setSwitchView(false);
				//状態変える処理
				if(is_state == true)
				{
					is_state = false;
					eventOffTouchReleaseIn(id, info);
				}
				//処理完了
			}
			// ONステートリリースイン
			else if (m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state == eUICTouchState.TouchIn || m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state == eUICTouchState.PressIn)
			{
				m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.ReleaseIn;
				setSwitchView(true);
				//状態変える処理
				if(is_state == false)
				{
					is_state = true;
					eventOnTouchReleaseIn(id, info);
				}
			}
			// OFFリリースアウト
			else if (m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state == eUICTouchState.PressOut)
			{
				// PressOut on the last call means the finger left the area before lifting, so only
				// ReleaseOut is reported.
				m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.ReleaseOut;
				m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.None;
				setSwitchView(is_state);
				eventTouchReleaseOut_Simple(info);
			}
			// ONリリースアウト
			else if (m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state == eUICTouchState.PressOut)
			{
				m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].state = eUICTouchState.None;
				m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].state = eUICTouchState.ReleaseOut;
				setSwitchView(is_state);
				eventTouchReleaseOut_Simple(info);
			}
			else
			{
				// Idle calls with no touch also land here, including those right after a
				// ReleaseIn. Each one resets both areas and redraws the stored state, which is how
				// a value set through IsON reaches the buttons while the switch is enabled.
				setSwitchView(is_state);
				m_atri_info[(int)eSwitchEventType.OFF_ReleaseIn].ResetState();
				m_atri_info[(int)eSwitchEventType.ON_ReleaseIn].ResetState();
			}
		}
	}
}
