/*
 * Maps each script command name to a fresh processor instance. The scenario manager looks names up
 * here both to check that a line is valid and to dispatch it. Names absent from this table are
 * reported by GetCmdID as "ERROR", which has no processor, so they fall through RunCmd as SYNC.
 */
using UnityEngine;

namespace nsDRAMA {
public class ScriptCmdCallbackList : ScriptCmdCallbackListBase
{
	public ScriptCmdCallbackList()
	{
		Regist( "VER",				new ScriptCmdProc_VERSION() );
		Regist( "START",				new ScriptCmdProc_START() );
		Regist( "END",				new ScriptCmdProc_END() );

		Regist( "WAIT",				new ScriptCmdProc_WAIT() );
		Regist( "TERM",				new ScriptCmdProc_TERM() );
		Regist( "SLEEP",				new ScriptCmdProc_SLEEP() );

		Regist( "VAR",				new ScriptCmdProc_VAR() );

		Regist( "TAG",				new ScriptCmdProc_TAG() );
		Regist( "JUMP",				new ScriptCmdProc_JUMP() );
		Regist( "IF",				new ScriptCmdProc_IF() );

		Regist( "FADE_IN",			new ScriptCmdProc_FADE_IN() );
		Regist( "FADE_OUT",			new ScriptCmdProc_FADE_OUT() );

		Regist( "LOAD_BG",				new ScriptCmdProc_LOAD_BG() );
		Regist( "SET_BG",				new ScriptCmdProc_SET_BG() );

		Regist( "ATTACH_2D",			new ScriptCmdProc_ATTACH_2D() );
		Regist( "DETACH_2D",			new ScriptCmdProc_DETACH_2D() );
		Regist( "LOAD_2D",				new ScriptCmdProc_LOAD_2D() );
		Regist( "SET_2D",				new ScriptCmdProc_SET_2D() );

		Regist( "POS_2D",				new ScriptCmdProc_POS_2D() );
		Regist( "ANIM_2D",				new ScriptCmdProc_ANIM_2D() );
		Regist( "ARROW_2D",				new ScriptCmdProc_ARROW_2D() );

		Regist( "LOAD_2D_CHARA",		new ScriptCmdProc_LOAD_2D_CHARA() );
		Regist( "SET_2D_CHARA",			new ScriptCmdProc_SET_2D_CHARA() );
		Regist( "CHANGE_2D_CHARA",		new ScriptCmdProc_CHANGE_2D_CHARA() );
		Regist( "ANIM_2D_CHARA",		new ScriptCmdProc_ANIM_2D_CHARA() );
		Regist( "DISP_2D_CHARA",		new ScriptCmdProc_DISP_2D_CHARA() );

		Regist( "LOAD_MSG",			new ScriptCmdProc_LOAD_MSG() );

		// TALK_MSG, INFO_MSG and TEXT_MSG reuse the OPEN processor classes, each as a separate
		// instance.
		Regist( "TALK_OPEN",			new ScriptCmdProc_TALK_OPEN() );
		Regist( "TALK_CLOSE",			new ScriptCmdProc_TALK_CLOSE() );
		Regist( "TALK_MSG",			new ScriptCmdProc_TALK_OPEN() );
		Regist( "TALK_OFF",			new ScriptCmdProc_TALK_OFF() );
		Regist( "TALK_CHARA",			new ScriptCmdProc_TALK_CHARA() );

		Regist( "INFO_OPEN",			new ScriptCmdProc_INFO_OPEN() );
		Regist( "INFO_OPEN_NOT_ICON",	new ScriptCmdProc_INFO_OPEN_NOT_ICON() );
		Regist( "INFO_CLOSE",			new ScriptCmdProc_INFO_CLOSE() );
		Regist( "INFO_MSG",			new ScriptCmdProc_INFO_OPEN() );

		Regist( "TEXT_OPEN",			new ScriptCmdProc_TEXT_OPEN() );
		Regist( "TEXT_CLOSE",			new ScriptCmdProc_TEXT_CLOSE() );
		Regist( "TEXT_MSG",			new ScriptCmdProc_TEXT_OPEN() );
		Regist( "TEXT_OFF",			new ScriptCmdProc_TEXT_OFF() );

		// The three window commands share one processor class, and each receives the full line,
		// including its command name.
		Regist( "COM_WIN_01",			new ScriptCmdProc_COM_WINDOW() );
		Regist( "COM_WIN_02",			new ScriptCmdProc_COM_WINDOW() );
		Regist( "COM_WIN_03",			new ScriptCmdProc_COM_WINDOW() );
	
		Regist( "BGM",				new ScriptCmdProc_BGM() );
		Regist( "BGM_STOP",			new ScriptCmdProc_BGM_STOP() );
		Regist( "BGM_RETURN",			new ScriptCmdProc_BGM_RETURN() );
		Regist( "SE",					new ScriptCmdProc_SE() );
		Regist( "SE_STOP",				new ScriptCmdProc_SE_STOP() );
		Regist( "PART_VOICE",			new ScriptCmdProc_PART_VOICE() );

		Regist( "SHAKE_START",			new ScriptCmdProc_SHAKE_START() );
		Regist( "SHAKE_STOP",			new ScriptCmdProc_SHAKE_STOP() );
		Regist( "SHAKE_COUNT",			new ScriptCmdProc_SHAKE_COUNT() );

		// GetCmdID returns "COMMENT" for blank and "#" lines, so this entry lets those lines
		// dispatch normally.
		Regist( "COMMENT",			new ScriptCmdProc_COMMENT() );
	}
}
}
