/*
 * Runs a script of string tokens one command at a time: DoCommand reads the command at an index
 * along with its arguments, and its return value tells the caller whether to advance, wait or
 * stop. Named layout screens and image buttons are looked up on every call through the
 * LayoutItemCollector given to the constructor, so a wait command simply retries until the item
 * appears or reaches the wanted state. Waiting also raises m_Command_FrameRequest. The drama state
 * string is static and shared by every instance, so commands on one instance see states set by
 * another instance or by outside callers of SetDramaState.
 */
using System;

public class CollectorCommand
{
	private LayoutItemCollector	m_LayoutItemCollector;
	/// <summary>
	/// Set true whenever DoCommand wants script execution paused until the next frame; after
	/// construction nothing in this class sets it back to false.
	/// </summary>
	public bool					m_Command_FrameRequest;				// 次のフレームになるまで停止したい 
	/// <summary>
	/// Frames already waited by the current WaitFrame command; reset to 0 when that wait completes.
	/// </summary>
	public int					m_Command_WaitFrame;
	/// <summary>
	/// Push count of the hooked button, captured by StartHookButton; WaitHookButton waits until the
	/// button's count differs from it, and -1 means no hook has been started.
	/// </summary>
	public int					m_Command_HookButton_StartPushCount = -1;
	public string				m_Command_HookButton_CollectorName = null;

	public CollectorCommand(LayoutItemCollector a_layoutitemcollector)
	{
		m_LayoutItemCollector			= a_layoutitemcollector;
		m_Command_FrameRequest			= false;
		m_Command_WaitFrame				= 0;
		m_Command_HookButton_StartPushCount = -1;
		m_Command_HookButton_CollectorName	= null;
	}

	/// <summary>
	/// Shared by all instances; empty means no drama state is set.
	/// </summary>
	static string	s_DramaState = string.Empty;

	//! エラーページからのリセット対処
	public static void ResetFromErrorPage()
	{
		s_DramaState	= string.Empty;
	}
	public static string GetDramaState()
	{
		return s_DramaState;
	}
	public static void ResetDramaState()
	{
		SetDramaState(string.Empty);
	}

	//! Drama実行直前に名前を設定してドラマ判定を実現
	public static void SetDramaState(string a_dramastate)
	{
		if( s_DramaState != a_dramastate )
		{
			s_DramaState	= a_dramastate;
		}
	}


	/// <summary>
	/// Return protocol: a positive value is the number of tokens consumed, the command plus its
	/// arguments, so the caller can advance the index by it; 0 means stay on this command and call
	/// again, with m_Command_FrameRequest raised; -1 means the index is past the end or the command
	/// is unknown. Arguments are read from the tokens after the command, so a missing argument
	/// throws IndexOutOfRangeException.
	/// </summary>
	public int DoCommand(string[] a_command_string, int a_command_index)
	{
		// Running off the end of the script also requests a frame pause before reporting -1.
		if(a_command_index >= a_command_string.Length)
		{
			m_Command_FrameRequest					= true;
			return -1;
		}

		// Starts at 1 for the command token itself and is incremented once for each argument read.
		int		del_index								= 1;

		string	command_string							= a_command_string[a_command_index];

		switch(command_string)
		{
			default:
				return -1;

			// Empty tokens are skipped as a one-token no-op.
			case "":
				return del_index;

			case "WaitFrame":
				// フレーム単位で待つ
				{
					string	command_wait_frame;
					int		max_wait_frame;
					command_wait_frame					= a_command_string[a_command_index + del_index];	del_index++;
					max_wait_frame						= int.Parse(command_wait_frame);

					// Example: for WaitFrame 3 the first three calls return 0 while the counter
					// goes 1, 2, 3; the fourth call finds 3 not below 3, resets the counter and
					// returns 2. A count of 0 or less advances at once.
					if(m_Command_WaitFrame < max_wait_frame)
					{
						m_Command_WaitFrame++;
						m_Command_FrameRequest			= true;
						return 0;
					}
					else
					{
						m_Command_WaitFrame				= 0;
						return del_index;
					}
				}
	
			case "WaitInitLayoutData":
				// 生成完了アイテムが見つからない限り待つ 
				{
					string	name;
					LayoutScreen layout_screen;
					name								= a_command_string[a_command_index + del_index];	del_index++;
					// The as cast yields null both when the name is unregistered and when the item
					// is not a LayoutScreen, so either case keeps waiting.
					layout_screen						= m_LayoutItemCollector.Get_LayoutItem(name) as LayoutScreen;
					if(layout_screen == null)
					{
						m_Command_FrameRequest			= true;
						return 0;

					}
					return del_index;
				}
				
			case "WaitOpenLayoutData":
				// 表示完了が発生するまで待つ 
				{
					string	name;
					LayoutScreen layout_screen;
					name								= a_command_string[a_command_index + del_index];	del_index++;
					layout_screen						= m_LayoutItemCollector.Get_LayoutItem(name) as LayoutScreen;
					if(layout_screen == null)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}
					if(layout_screen.IsDisp() == false)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}
					return del_index;
				}

			case "WaitInputLayoutData":
				// Input状態になるまで待つ 
				{
					string	name;
					LayoutScreen layout_screen;
					name								= a_command_string[a_command_index + del_index];	del_index++;
					layout_screen						= m_LayoutItemCollector.Get_LayoutItem(name) as LayoutScreen;
					if(layout_screen == null)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}
					if(layout_screen.IsInput() == false)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}
					return del_index;
				}

			case "CallCollectEvent":
				// イベント呼び出し 
				{
					string	name;
					string event_name;
					string event_param;
					LayoutScreen layout_screen;
					name								= a_command_string[a_command_index + del_index];	del_index++;
					event_name							= a_command_string[a_command_index + del_index];	del_index++;
					event_param							= a_command_string[a_command_index + del_index];	del_index++;
					layout_screen						= m_LayoutItemCollector.Get_LayoutItem(name) as LayoutScreen;
					if(layout_screen == null)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}
					// The event parameter is parsed as a long; the command retries each frame
					// until the screen exists and the callback returns true.
					if(layout_screen.CallCollectEventCallBack(event_name, long.Parse(event_param)) == false)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}
					return del_index;
				}

			case "GrayLockButton":
				// 確実にグレアの状態にしたい 
				{
					string	name;
					string on_off_string;
					string force_flag;
					LayoutImageButton imagebutton;
					name								= a_command_string[a_command_index + del_index];	del_index++;
					on_off_string						= a_command_string[a_command_index + del_index];	del_index++;
					force_flag							= a_command_string[a_command_index + del_index];	del_index++;
					imagebutton							= m_LayoutItemCollector.Get_LayoutItem(name) as LayoutImageButton;
					if(imagebutton == null)
					{
						// With force_flag "true" a missing button blocks the script until it is
						// registered; otherwise the command is skipped and the script moves on.
						// Only the exact string "true" turns the mode on, and any other value
						// turns it off.
						if(force_flag == "true")
						{
							m_Command_FrameRequest			= true;
							return 0;
						}
						return del_index;
					}
					if(on_off_string == "true")
					{
						imagebutton.SetGrayLockMode(true);
					}
					else
					{
						imagebutton.SetGrayLockMode(false);
					}

					return del_index;
				}

			case "NoGrayLockButton":
				// 確実にグレアしない状態にしたい 
				{
					string	name;
					string on_off_string;
					string force_flag;
					LayoutImageButton imagebutton;
					name								= a_command_string[a_command_index + del_index];	del_index++;
					on_off_string						= a_command_string[a_command_index + del_index];	del_index++;
					force_flag							= a_command_string[a_command_index + del_index];	del_index++;
					imagebutton							= m_LayoutItemCollector.Get_LayoutItem(name) as LayoutImageButton;
					if(imagebutton == null)
					{
						if(force_flag == "true")
						{
							m_Command_FrameRequest			= true;
							return 0;
						}
						return del_index;
					}
					if(on_off_string == "true")
					{
						imagebutton.SetNoGrayLockMode(true);
					}
					else
					{
						imagebutton.SetNoGrayLockMode(false);
					}

					return del_index;
				}

			case "StartHookButton":
				// ボタンが押下されるまで待つのをフック開始
				{
					LayoutImageButton imagebutton;
					string name							= a_command_string[a_command_index + del_index];	del_index++;
					imagebutton							= m_LayoutItemCollector.Get_LayoutItem(name) as LayoutImageButton;
					if(imagebutton == null)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}

					// Taking the snapshot here lets WaitHookButton detect any press made after
					// this point, however many there are.
					m_Command_HookButton_StartPushCount	= imagebutton.GetPushCount();
					m_Command_HookButton_CollectorName	= name;

					 
					return del_index;
				}
				
			case "WaitHookButton":
				// フックしたボタンが押下されるまで待つ
				{
					LayoutImageButton imagebutton;

					// Takes no argument and uses the button name stored by StartHookButton.
					imagebutton		= m_LayoutItemCollector.Get_LayoutItem(m_Command_HookButton_CollectorName) as LayoutImageButton;
					if(imagebutton == null)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}
					// Any change in the push count since the snapshot ends the wait.
					if(m_Command_HookButton_StartPushCount == imagebutton.GetPushCount())
					{
						m_Command_FrameRequest			= true;
						return 0;
					}

					return del_index;
				}		
			
			case "StopBgmScene":
				// BGM停止 
				m_LayoutItemCollector.GetMain().SoundMain.StopBgmScene();
				return del_index;	

			case "SetDramaState":
				// ドラマステートを設定する
				{
					string	drama_state;
					drama_state							= a_command_string[a_command_index + del_index];	del_index++;
					SetDramaState(drama_state);
					return del_index;
				}				

			case "StopWarningSe":
				// 警告SEを停止させる
				LayoutImageButton.s_WarningSe			= false;
				return del_index;

			case "StartWarningSe":
				// 警告SEを開始させる
				LayoutImageButton.s_WarningSe			= true;
				return del_index;

			case "IsDramaState":
				// ドラマステートであることを確認する
				{
					string	drama_state;
					drama_state							= a_command_string[a_command_index + del_index];	del_index++;
					// Blocks until some other code sets the shared state to exactly this string.
					if(GetDramaState() != drama_state)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}

					return del_index;
				}
				
			case "DramaStart":
				// ドラマスタート
				{
					string layout_name;
					string json_name;
					string only_new_flag;
					bool bOnlyNewFlag;

					layout_name							= a_command_string[a_command_index + del_index];	del_index++;
					json_name							= a_command_string[a_command_index + del_index];	del_index++;
					only_new_flag						= a_command_string[a_command_index + del_index];	del_index++;

					bOnlyNewFlag						= false;
					// Only the exact string "true" turns the only-new flag on.
					if(only_new_flag == "true")
					{
						bOnlyNewFlag					= true;
					}
					ComDrama.DramaStart(layout_name,
										bOnlyNewFlag,
										null,
										Render2DManager.eLayer.CEN_TOP
										);

					return del_index;
				}

			case "IsDramaSleep":
				// ドラマが実行休止状態になるまで待つ
				{
					// Proceeds as soon as the drama has either finished or is sleeping, so a drama
					// that ends without sleeping does not block the script.
					if((ComDrama.IsDramaPlayEnd() == false) && (ComDrama.IsDramaSleep() == false))
					{
						m_Command_FrameRequest			= true;
						return 0;
					}

					return del_index;
				}

			case "IsDramaPlayEnd":
				// ドラマが終了するまで待つ
				{
					if(ComDrama.IsDramaPlayEnd() == false)
					{
						m_Command_FrameRequest			= true;
						return 0;
					}

					return del_index;
				}	
			
			case "DramaWakeup":
				// ドラマが続きを行うためのトリガーを引く
				{
					string dummy;
					// The argument is consumed only so that the returned count skips over it.
					dummy								= a_command_string[a_command_index + del_index];	del_index++;
					ComDrama.DramaWakeup();

					return del_index;
				}

			case "DramaReset":
				// ドラマを初期化する
				m_Command_FrameRequest				= true;
				ComDrama.DramaReset();

				return del_index;

			case "SetTutoClear":
				// チュートリアルクリア条件を一気に行う	
				{
					string tutoName;
					int tutoid;

					tutoName							= a_command_string[a_command_index + del_index];	del_index++;
					tutoid								= -1;
					// Matches the argument against the enum member names; a name with no match
					// leaves tutoid at -1, and the command then does nothing.
					var tuteDefList						= Enum.GetValues(typeof(TutoData.eTutoDef)); 
					foreach( TutoData.eTutoDef tutoEnum in tuteDefList)
					{
						if(tutoEnum.ToString() == tutoName)
						{
							tutoid						= (int)tutoEnum;
						}
					}

					if(tutoid >= 0)
					{
						// IDありのみ有効に 
						if( ComTutorial.ChkTutoId(tutoid) == false ) {
							// Only reached when ChkTutoId reports false; a false result here makes
							// the command retry on the next frame.
							if( ComTutorial.ContAccessSetTutoClear(tutoid) == false )
							{
								// チュートリアルアクセス中につき、終了するのを待つ
								m_Command_FrameRequest			= true;
								return 0;
							}
						}
					}
					else
					{
						// IDなしはなにもせず
					}

					return del_index;
				}
		}
	}
}
