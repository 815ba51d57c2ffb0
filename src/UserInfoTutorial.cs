/*
 * A step machine that runs a tutorial command script a frame at a time. In INIT, ContMainAfter
 * does nothing and IsBusy is false. In ACTION it executes commands from m_Command_String starting
 * at m_Command_Index: CustomDoCommand gets each command first, and m_Command_Default handles it
 * otherwise. A frame ends when a command requests it, the script runs out, a command fails or 100
 * passes have run. Finishing, or a pending error-page jump, drops the script and returns to INIT.
 */
using UnityEngine;

/// チュートリアル
public class UserInfoTutorial
{
	//-------------------------------------------------------
	///ステップ管理
	private enum eStep
	{
		NONE,

		INIT,
		ACTION,
	};






	private LayoutItemCollector	m_LayoutItemCollector;	///外部参照用
	private eStep				m_Step;
	private CollectorCommand	m_Command_Default;
	private string[]			m_Command_String = null;
	private int					m_Command_Index = -1;






    /**
    * コンストラクタ
    */
    public UserInfoTutorial (LayoutItemCollector a_layout_itemcollector)
    {
		m_LayoutItemCollector = a_layout_itemcollector;

		m_Step = eStep.INIT;

		m_Command_Default = null;
		m_Command_String = null;
		m_Command_Index = -1;
	}





	//-------------------------------------------------------

	/// 通常
	public	bool	IsBusy			()
	{
		if (m_Step == eStep.ACTION)
			return true;

		return false;
	}
	/// <summary>
	/// Returns false only in INIT; ACTION and NONE report true.
	/// </summary>
	public	bool	ContMainAfter	()
	{
		switch (m_Step)
		{
		case eStep.INIT:
			if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == false)
			{
			}

			return false;


		case eStep.ACTION:
			{
				m_Command_Default.m_Command_FrameRequest = false;

				int w_looptmp = 0;
				bool w_finishflag = false;

				while (m_Command_Default.m_Command_FrameRequest == false)
				{
					if (m_Command_Index >= m_Command_String.Length)	//終了判定
					{
						w_finishflag = true;
						m_Command_Default.m_Command_FrameRequest = true;
						break;
					}


					// Return rule: positive advances the index by that many entries, zero keeps
					// the index for the next pass, and negative from both handlers finishes the
					// script.
					int h = CustomDoCommand(m_Command_String,m_Command_Index);
					if (h < 0)
					{
						h = m_Command_Default.DoCommand(m_Command_String,m_Command_Index);
					}

					if (h > 0)
					{
						m_Command_Index += h;
					}
					else if (h == 0)
					{
					}
					else
					{
						w_finishflag = true;
					}



					++ w_looptmp;
					// Caps the passes at 100 per frame, so a command that keeps returning 0 cannot
					// stall the frame.
					if (w_looptmp >= 100)
					{
						m_Command_Default.m_Command_FrameRequest = true;
					}
				}


				if (ComDisp2DJumpSceneRequest.ErrorPage_IsRequest() == true)
				{
					w_finishflag = true;
				}



				if (w_finishflag == true)
				{
					m_Command_Default = null;
					m_Command_String = null;
					m_Command_Index = -1;

					m_Step = eStep.INIT;
				}
			}

			return true;

		default:
			return true;
		}
	}

	private int		CustomDoCommand			(string[] a_command_string,int a_command_index)
	{
		// Returns -1 in every case, so each command falls through to m_Command_Default.
		if (a_command_index >= a_command_string.Length)
		{
			return -1;
		}

		return -1;
	}
}
