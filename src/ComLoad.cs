/*
 * Loads the game's parameter tables as a state machine that advances one step per call.
 * ContParamDataLoad is called repeatedly, runs the loader for the current step and returns a
 * progress percentage, 100 when finished or -1 after repeated failure. Each loader returns WAIT
 * until its data is ready, then parses bytes or text into static tables on ParamCommon,
 * VillageDefine and other holders, and returns COMP or FAILE. Binary files are polled through
 * ResLoad.ContWwwBinaryLoad, while the text loaders share the single m_Www handle, so only one
 * text download can be in flight and the steps must run one after another. The effect helpers near
 * the end load and release effect prefabs by load type, using the list that the EFFECT_LIST step
 * parses.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// All state is static, so the whole program shares one step counter, one retry state, one error
/// string and one WWW handle.
/// </summary>
static internal class ComLoad
{

	//===================================================================================
	// 䐔`
	//===================================================================================
	// ົXe[^X
	public enum eDownloadStat
	{
	  /// <summary>
	  /// Result of every step loader: WAIT keeps ContParamDataLoad on the same step, COMP moves it
	  /// to the next step, and FAILE sends it into the shared retry code.
	  /// </summary>
	  WAIT   = 0,
	  COMP,
	  FAILE,
	  /// <summary>
	  /// NUM counts the states and no loader here returns it.
	  /// </summary>
	  NUM,// GXp[^[
	};

	/// <summary>
	/// ContParamDataLoad advances by adding one to the current value, so the declaration order here
	/// is the load order, whatever order the cases appear in its switch. SPIRIT_TEX_UV_DATA must
	/// stay after SPIRIT_PARAM, because it searches the Spirit array that SPIRIT_PARAM builds.
	/// </summary>
	public enum eParamDataStep
	{
		/// <summary>
		/// INIT only clears the map resources and the retry count, and reports progress 0.
		/// </summary>
		INIT = 0,
		MESSAGE_DATA,
		NGWORD_DATA,
		QUESTNOTICE_DATA,
		TIPS_TEXT_DATA,
		ERRORCODE_TEXT_DATA,
		WEAPON_PARAM,
		WEAPON_NAME,
		LEVEL_UP_PARAM,
		LEVEL_UP_RARE_PARAM1,
		LEVEL_UP_RARE_PARAM2,
		LEVEL_UP_AJUST,
		RANK_UP_PARAM,
		SKILL_LEVEL_UP_DATA,
		SKILL_PARAM,
		SKILL_NAME,
		CHARA_PARAM,
		CHARA_NAME,
		CHARA_LEVEL_UP_PARAM,
		ITEM_PARAM,
		ITEM_NAME,
		CORPSE_PARAM,
		CHARA_MODEL,
		EFFECT_LIST,
		SPIRIT_PARAM,
		MAP_DEF_DATA,
		FAC_MAP_DEF_DATA,
		FAC_SKILL_DATA,
		FAC_INN_DATA,
		FAC_SCALE_DATA,
		FAC_CHARGE_DATA,
		FAC_STRENGTH_DATA,
		FAC_LEVEL_DATA,
		FAC_BUILD_NUM_DATA,
		DEV_LEVEL_PARAM_DATA,
		DEV_LEVEL_EFF_PARAM_DATA,
		BOMB_CHARGE_DATA,
		SKILL_ADD_DATA,
		IMAGE_ID_PAUSER_DATA,
		SPIRIT_TEX_UV_DATA,
		OTHER_SETTINGS_DATA,
		WEAPON_SALE_DATA,
		BATTLE_PARAM1,
		BATTLE_CAM_ANIME,
		/// <summary>
		/// COMPLETE has no case of its own and reaches the default branch, which ends the sequence.
		/// Its value also sets the progress scale: it is 44 here, so each step is worth 100 / 88
		/// per half step.
		/// </summary>
		COMPLETE,
		NUM
	};

	/// <summary>
	/// Attempts per step. The first and second failures schedule a retry, and the third makes
	/// ContParamDataLoad return -1.
	/// </summary>
	const int LOAD_RETRY_MAX = 3;
	/// <summary>
	/// Number of ContParamDataLoad calls that skip all loading after a failure before the failed
	/// step runs again.
	/// </summary>
	const int LOAD_RETRY_INTERVAL_FRM = 60;	// UŐZbg墶T

	/// <summary>
	/// Shared request handle for the text loaders. Each loader starts a new request only while this
	/// is null. It stays set while the request is pending and is cleared once the text is parsed or
	/// the request reports an error.
	/// </summary>
	private static UnityTool.WWWEx m_Www;	// WWWNX
	/// <summary>
	/// Built once in the static constructor. Its encoded data is passed as the body argument of
	/// every WWWEx that SetBinaryLoad creates.
	/// </summary>
	private static WWWForm m_WwwForm;				// POSTӖfB
	/// <summary>
	/// Receives the map definition resource through ContWwwBinaryLoad's ref argument and keeps it
	/// after MAP_DEF_DATA completes, so ResMapDef can hand it out.
	/// </summary>
	private static ResourceInfo m_ResMapDef;
	private static ResourceInfo m_ResFacMapDef;
	
	/// <summary>
	/// The static constructor runs before the class is first used, so the form already exists when
	/// SetBinaryLoad reads its data.
	/// </summary>
	static ComLoad()
	{
		m_WwwForm = new WWWForm();
		m_WwwForm.AddField( string.Empty, 0 );
	}

	/// <summary>
	/// Null until MAP_DEF_DATA completes. It becomes null again when the sequence passes through
	/// INIT.
	/// </summary>
	public static ResourceInfo ResMapDef
	{
		get {return m_ResMapDef;}
	}

	/// <summary>
	/// Current step. It starts at INIT because the default value of the enum field is 0.
	/// </summary>
	private static eParamDataStep	m_ParamDataStep;
	public static bool m_InitFg = false;
	/// <summary>
	/// Becomes true when the sequence reaches its end. Nothing in this class sets it back to false,
	/// so during a later rerun it still reads true.
	/// </summary>
	private static bool m_ParamDataLoadFg = false;

	//---------------------------------------------------------------------------------
	//! @brief  bZ[W[hGIĘ擊
	static public string WwwErrorMessage
	{
		get{ return m_WwwErrorMessage; }
	}
	/// <summary>
	/// Written through the out argument of every loader call, so it reflects the most recent step
	/// call. The text loaders assign it only when their request reports an error.
	/// </summary>
	private static string	m_WwwErrorMessage = null;

	/// <summary>
	/// Number of failures of the current step in a row. It is reset to zero whenever a step
	/// completes and when the retry limit is reached.
	/// </summary>
	private static int m_LoadRetryNum;	// ČOAJײŋĐ
	/// <summary>
	/// Calls left to skip before a retry. While it is above zero, ContParamDataLoad only counts it
	/// down and returns the current step's progress.
	/// </summary>
	private static int m_LoadRetryIntFrm;

	public static bool ParamDataLoadFg
	{
		get{ return m_ParamDataLoadFg; }
	}

	
	private static bool m_BtlEffLoadFg;
	
	public static bool BtlEffLoadFg
	{
		get{ return m_BtlEffLoadFg; }
		set{ m_BtlEffLoadFg = value; }
	}

	//---------------------------------------------------------------------------------
	//! @brief	є݂̃p^[f[^̓XV
	static public int ContParamDataLoad()
	{
		eDownloadStat state;
		// Each step is given two progress units of 100 / (COMPLETE * 2). With COMPLETE at 44 that
		// is about 1.136, so a whole step is about 2.27 percent.
		float fsec = 100.0f / ( ( int )eParamDataStep.COMPLETE * 2.0f );
		
		// Base progress of the current step, truncated to an int. For example, step 10 gives
		// (int)(1.136 * 10 * 2) = 22, and step 43 gives 97.
		int pro = ( int )( fsec * ( int )ComLoad.m_ParamDataStep * 2.0f );
		// One progress unit, which truncates to 1 with 44 steps. A waiting step reports base minus
		// this, e.g. 21 at step 10, so the figure rises by one when the step completes.
		int each = ( int )( fsec );

		// During the pause no loader runs and the current step does not change.
		if ( m_LoadRetryIntFrm > 0 )
		{
			// e[Ԗڂɂč đ̊Ԋu
			m_LoadRetryIntFrm--;
			return pro;
		} 

		
		// Each case calls its loader. WAIT returns early. COMP moves to the next enum value and
		// clears the retry count. FAILE leaves the switch through break and reaches the retry code
		// below.
		switch( m_ParamDataStep )
		{
			case eParamDataStep.INIT:
			// Clearing the map resources here means ResMapDef reads null until MAP_DEF_DATA
			// completes again.
			if ( m_ResMapDef != null )
			{
				m_ResMapDef = null;
			}
			if ( m_ResFacMapDef != null )
			{
				m_ResFacMapDef = null;
			}
			m_ParamDataStep = m_ParamDataStep + 1;
			m_LoadRetryNum = 0;
			// INIT reports 0 even though the step has already advanced. MESSAGE_DATA starts on the
			// next call.
			return 0;

			// bZ[WǂݍĬ
			case eParamDataStep.MESSAGE_DATA:
			// ComMessage.ContLoadData is polled with the COMMON set and the current
			// ComOption.Language. The language is read again on each call.
			state = ContMessageDataLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				// Returning pro - each keeps the reported value just under this step's base while
				// the load waits.
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				// Adding one moves to the next enum member, and clearing the retry count gives
				// that step its own three attempts.
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			// NGǂݍĬ
			case eParamDataStep.NGWORD_DATA:
			state = ContNgWordDataLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			// NGǂݍĬ
			case eParamDataStep.QUESTNOTICE_DATA:
			state = ContQuestNoticeDataLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			//クefLXgǂݍ
			case eParamDataStep.TIPS_TEXT_DATA:
			state = ContTipsDataLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else

			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			// G[充ǂݍ
			case eParamDataStep.ERRORCODE_TEXT_DATA:
			state = ContErrorCodeDataLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			//soߎɊColɕKvȃp[^
			case eParamDataStep.WEAPON_PARAM:
			// Weapon parameters are stored by the data number found in each record. The
			// WEAPON_NAME step that follows writes names by position.
			state = ContWeaponParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ꍇɕq̂Ƃ
			case eParamDataStep.WEAPON_NAME:
			state = ContWeaponNameLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			//so[ǂݍ
			case eParamDataStep.LEVEL_UP_PARAM:
			state = ContLevelUpParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//so
			case eParamDataStep.LEVEL_UP_RARE_PARAM1:
			state = ContLevelUpRareParam1Load();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			//so-
			case eParamDataStep.LEVEL_UP_RARE_PARAM2:
			state = ContLevelUpRareParam2Load();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//so
			case eParamDataStep.LEVEL_UP_AJUST:
			state = ContLevelUpAjustLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//soN饷ں݉
			case eParamDataStep.RANK_UP_PARAM:
			state = ContRankUpParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//soXLŶ߯
			case eParamDataStep.SKILL_LEVEL_UP_DATA:
			state = ContSkillLevelUpLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//soXLp[^[
			case eParamDataStep.SKILL_PARAM:
			state = ContSkillParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ꍇɕXLעƂ݂
			case eParamDataStep.SKILL_NAME:
			state = ContSkillNameLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//LN^[̗pp[^
			case eParamDataStep.CHARA_PARAM:
			state = ContCharaParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ꍇɕ̃oO
			case eParamDataStep.CHARA_NAME:
			state = ContCharaNameLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//LN^[̃oV݂p̃p[^
			case eParamDataStep.CHARA_LEVEL_UP_PARAM:
			state = ContCharaLevelUpParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			//ACeOp[^[
			case eParamDataStep.ITEM_PARAM:
			state = ContItemParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ANeOvPŶ߯
			case eParamDataStep.ITEM_NAME:
			state = ContItemNameLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//倌꡼p[^
			case eParamDataStep.CORPSE_PARAM:
			state = ContCorpseParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//Ű׼Ӱق̗pAZbg
			case eParamDataStep.CHARA_MODEL:
			state = ContCharaModelParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			//GtFNgXg
			case eParamDataStep.EFFECT_LIST:
			state = ContEffectListLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//XsbĝpvXgǂݍ
			case eParamDataStep.SPIRIT_PARAM:
			// SPIRIT_PARAM rebuilds ParamCommon.Spirit, which SPIRIT_TEX_UV_DATA later searches by
			// id.
			state = ContSpiritParamLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//rbg޸}bvǂݍ
			case eParamDataStep.MAP_DEF_DATA:
			// Only downloads and keeps the map resource; no table is parsed here.
			state = ContMapDefDataLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//݉Ɖbgrbꗦǂݍ
			case eParamDataStep.FAC_MAP_DEF_DATA:
			state = ContFacMapDefDataLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;


			
			//ݔX^X
			case eParamDataStep.FAC_SKILL_DATA:
			state = ContLoadFacSkillParam();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ݔݒz􎞊Ԏ_[ǂݍ
			case eParamDataStep.FAC_INN_DATA:
			state = ContLoadFacInnParam();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ݔT[rXlǂݍ
			case eParamDataStep.FAC_SCALE_DATA:
			state = ContLoadFacScaleParam();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ݔ[_ǂݍ
			case eParamDataStep.FAC_CHARGE_DATA:
			state = ContLoadFacChargeParam();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ݔÖA
			case eParamDataStep.FAC_STRENGTH_DATA:
			state = ContLoadFacStrengthData();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ݔqp\̃ǂݍ݁
			case eParamDataStep.FAC_LEVEL_DATA:
			state = ContLoadFacLevelData();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ݔ݉Ɣzuǂݍ
			case eParamDataStep.FAC_BUILD_NUM_DATA:
			state = ContLoadFacBuildNumData();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//o
			case eParamDataStep.DEV_LEVEL_PARAM_DATA:
			state = ContLoadDevLevelParamData();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//o
			case eParamDataStep.DEV_LEVEL_EFF_PARAM_DATA:
			state = ContLoadDevLevelEffParamData();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ꔭӎF[`O][hŕt
			case eParamDataStep.BOMB_CHARGE_DATA:
			state = ContLoadBombChargeParam();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//XLA_ɕtO
			case eParamDataStep.SKILL_ADD_DATA:
			state = ContLoadSkillAddParam();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//ꔭ̔pO
			case eParamDataStep.WEAPON_SALE_DATA:
			state = ContLoadWeaponSaleParam();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			//rbg̗p[^}{
			case eParamDataStep.BATTLE_PARAM1:
			state = ContLoadBattleParam1();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;
			
			//~J
			case eParamDataStep.BATTLE_CAM_ANIME:
			// The camera clip load has no wait or failure result, so this step always advances on
			// its first call, whatever clips it found.
			ContLoadBattleCamAnime();
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}

		// This case appears out of enum order in the switch, but it still runs right after
		// SKILL_ADD_DATA, because steps advance by enum value.
		case eParamDataStep.IMAGE_ID_PAUSER_DATA:
			state = ContImageIdPauserLoad();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

		
		//Xsbĝpp[^
		case eParamDataStep.SPIRIT_TEX_UV_DATA:
			// By enum order this runs long after SPIRIT_PARAM, so ParamCommon.Spirit is already
			// built when the texture UV records are matched.
			state = ContLoadSpiritTexUvData();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

		//ݒl
		case eParamDataStep.OTHER_SETTINGS_DATA:
			state = ContLoadOtherSettingsData();
			if ( state == ComLoad.eDownloadStat.WAIT )
			{
				return pro - each;
			}
			else if ( state == ComLoad.eDownloadStat.FAILE )
			{
				// Ď
			}
			else
			{
				m_ParamDataStep = m_ParamDataStep + 1;
				m_LoadRetryNum = 0;
				return pro;
			}
			break;

			//SďIK
			default:
			// Reached at COMPLETE. The step goes back to INIT, so a later call starts the whole
			// sequence again.
			m_ParamDataStep = eParamDataStep.INIT;
			m_LoadRetryNum = 0;
			m_ParamDataLoadFg = true;	// ̎ɂčpɂ
			// 100 is returned on this call only; the next call runs INIT and reports 0.
			return 100;
		}

		// ĘcȂĂύXĽȂł

		m_LoadRetryNum++;
		if ( m_LoadRetryNum < LOAD_RETRY_MAX ) {
			// The step is unchanged, so after the pause the same loader runs again. A text loader
			// that failed has already set m_Www to null, so it starts a new request.
			m_LoadRetryIntFrm = LOAD_RETRY_INTERVAL_FRM;
			// đJn
			return pro;
		} else {
			// ŌA
			if ( m_Www != null ) {
				// Releases any text request still held, so the next attempt at this step starts
				// from a new request.
				m_Www.Dispose();
				m_Www = null;
			}
			m_LoadRetryNum = 0;
			// -1 tells the caller that this step gave up. m_WwwErrorMessage still holds the text
			// from the last attempt.
			return - 1;
		}
	}


	//---------------------------------------------------------------------------------
	//! @brief  WWWo[̃Zbg
	static public void SetBinaryLoad( string path )
	{
		//--------------------
		//! WWWZbg
		m_Www = new UnityTool.WWWEx ( path, m_WwwForm.data );
	}

	//---------------------------------------------------------------------------------
	//! @brief	bZ[W֌WXV
	static public eDownloadStat ContMessageDataLoad()
	{
		// FAILE and COMP are passed through. Any other load step, including ones not listed here,
		// counts as WAIT.
		switch( ComMessage.ContLoadData( ComMessage.eMesData.COMMON, ComOption.Language, out m_WwwErrorMessage ) )
		{
			case ComMessage.eLoadStep.FAILE:	return eDownloadStat.FAILE;
			case ComMessage.eLoadStep.COMP:		return eDownloadStat.COMP;
		}

		return eDownloadStat.WAIT;
	}

	//---------------------------------------------------------------------------------
	//! @brief	NGXV
	static public eDownloadStat ContNgWordDataLoad()
	{
		switch( ComMessage.ContLoadData( ComMessage.eMesData.NGWORD, ComOption.Language, out m_WwwErrorMessage ) )
		{
			case ComMessage.eLoadStep.FAILE:	return eDownloadStat.FAILE;
			case ComMessage.eLoadStep.COMP:		
			{
				// NG word setup starts only once the NGWORD text is complete. It runs once per
				// pass, because the step advances on COMP.
				ComNgWord.InitStart();
				return eDownloadStat.COMP;
			}
		}

		return eDownloadStat.WAIT;
	}

	//---------------------------------------------------------------------------------
	//! @brief	Nғm悤XV
	static public eDownloadStat ContQuestNoticeDataLoad()
	{
		switch( ComMessage.ContLoadData( ComMessage.eMesData.QUEST, ComOption.Language, out m_WwwErrorMessage ) )
		{
			case ComMessage.eLoadStep.FAILE:	return eDownloadStat.FAILE;
			case ComMessage.eLoadStep.COMP:		return eDownloadStat.COMP;
		}

		return eDownloadStat.WAIT;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ԂǂݍXV
	static public eDownloadStat ContTipsDataLoad()
	{
		switch( ComMessage.ContLoadData( ComMessage.eMesData.TIPS, ComOption.Language, out m_WwwErrorMessage ) )
		{
			case ComMessage.eLoadStep.FAILE:	return eDownloadStat.FAILE;
			case ComMessage.eLoadStep.COMP:		return eDownloadStat.COMP;
		}

		return eDownloadStat.WAIT;
	}

	//---------------------------------------------------------------------------------
	//! @brief	G[XV
	static public eDownloadStat ContErrorCodeDataLoad()
	{
		switch( ComMessage.ContLoadData( ComMessage.eMesData.ERRORCODE, ComOption.Language, out m_WwwErrorMessage ) )
		{
			case ComMessage.eLoadStep.FAILE:	return eDownloadStat.FAILE;
			case ComMessage.eLoadStep.COMP:		
			{
				// Error code data is prepared from the finished ERRORCODE text before the step
				// reports COMP.
				ComMessage.InitErrorCodeData();
				return eDownloadStat.COMP;
			}
		}

		return eDownloadStat.WAIT;
	}

	//---------------------------------------------------------------------------------
	//! @brief	soߐݒ̓XV
	static public eDownloadStat ContWeaponParamLoad()
	{
		ResourceInfo res = null;
		// res is filled through the ref argument. It is read only after the state is neither WAIT
		// nor FAILE.
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponParam1.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		// soߐݒ
		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		// Layout: an int count at offset 0, then that many records of 65 ints each. BitConverter
		// reads in the platform's byte order. Two records need 4 + 2 * 260 = 524 bytes.
		ParamCommon.WeaponNum = res.m_Count;
		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			// The record's first int is its data number. It is read without advancing counter, so
			// parameter slot 0 receives the data number itself and slots 1 to 64 receive the ints
			// that follow.
			int data_no = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			for ( int slash = 0; slash < 65; slash++ )
			{
				ParamCommon.GetWeapon( data_no ).SetParam( slash, BitConverter.ToInt32( res.m_Bytes, counter ) );
				counter += 4;
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	soߐݒ̓XV
	static public eDownloadStat ContWeaponNameLoad()
	{
		// The first call builds the URL from the asset bundle base and starts the request. Later
		// calls find m_Www set and only poll it.
		if ( m_Www == null )
		{
			bool demo_flg = false;

			string file_path = HttpAdrData.GetAssetBundleUrl( -1, demo_flg );
			file_path += "Param/WeaponParam2.bytes";
			SetBinaryLoad( file_path );
		}

		// ؎XʐMG[ɂ
		if ( m_Www == null ) {
			return eDownloadStat.FAILE;
		}
		
		// While the request is pending, m_Www stays set, so the next call polls the same request
		// instead of starting another.
		if( m_Www.IsDone() == false )
		{
			// ܂[hĂ
			return eDownloadStat.WAIT;
		}


        // On error the handle is dropped, so a retry from ContParamDataLoad builds a new request.
        if ( m_Www.Error() != null )
        {
            UnityTool.Forced_Log( "er : " + m_Www.Error() );
            m_WwwErrorMessage = m_Www.Error();
            // G[bZ[W
            m_Www = null;
            return eDownloadStat.FAILE;
        }

        // XɍLqꂽGftHgX̓ǂݍ
        StringReader string_reader = new StringReader( m_Www.Text() );

		string line_str;

		// soߐݒ
		int num;
		// The first line is a header and is thrown away. The second holds the record count, and
		// int.Parse throws if that line is missing or not a number.
		line_str = string_reader.ReadLine();
		line_str = string_reader.ReadLine();
		int weapon_num = ( int )int.Parse( line_str );
		// Each weapon takes two lines, a name then a short name. They are applied by position num,
		// not by data number.
		for ( num = 0; num < weapon_num; num++ )
		{
			// O
			line_str = string_reader.ReadLine();
			// A missing line means the text ended early. Parsing stops there and the names already
			// read are kept.
			if ( line_str == null )
			{
				line_str = string_reader.ReadLine();	// Ń[ŏIŃʂɗĎ
				break;
			}
			// An empty line leaves the name that is already stored unchanged.
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetWeapon( num ).SetName( line_str );
			}

			// Z̓ClXgAreturn
			line_str = string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetWeapon( num ).SetShortName( line_str );
			}
		}

        // j
        m_Www.Dispose();
        // Clearing the handle lets the next text loader start its own request.
        m_Www = null;

        return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	soߐݒ̓XV
	static public eDownloadStat ContLevelUpRareParam1Load()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponLevelUpRareParam1.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		// Layout: 7 pairs of ints and no header, 56 bytes in all.
		int counter = 0;
		// Only the first int of each pair is stored, in column 0. The double advance skips the
		// second int.
		for ( int i = 0; i < 7; i++ ) {
			int data;
			data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			ParamCommon.WeaponRareLevelMax[i, 0] = data;
			counter += 4;
			counter += 4;
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	soŎ̓XV
	static public eDownloadStat ContLevelUpParamLoad()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponLevelUpParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		int counter = 0;
		// Fixed layout with no count header: 7 types, each with 3 steps of 200 levels, 4200 ints
		// or 16800 bytes. For type 1, step 2, level 5 the value is int (1 * 3 + 2) * 200 + 5 =
		// 1005, at byte offset 4020.
		for ( int type = 0; type < 7; type++ ) {
			for ( int step = 0; step < 3; step++ ) {
				for ( int level = 0; level < 200; level++ ) {
					int data;
					data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
					ParamCommon.WeaponLevelUpParamTbl[type, step, level] = data;
					counter += 4;
				}
			}
		}

		return eDownloadStat.COMP;
	}
	
	//---------------------------------------------------------------------------------
	//! @brief	soí[hւKv
	static public eDownloadStat ContLevelUpRareParam2Load()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponLevelUpRareParam2.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		int counter = 0;
		// Fixed layout of 19 * 7 * 40 = 5320 ints with no header, read with head as the outer
		// index into WeaponRareParamUpTbl.
		for( int head = 0; head < 19; head++ ) {
			for( int type = 0; type < 7; type++ ) {
				for( int level = 0; level < 40; level++ ) {
					int data;
					data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
					ParamCommon.WeaponRareParamUpTbl[head, type, level] = data;
					counter += 4;
				}
			}
		}

		return eDownloadStat.COMP;
	}
	
	//---------------------------------------------------------------------------------
	//! @brief	soŽx
	static public eDownloadStat ContLevelUpAjustLoad()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponLevelUpAjust.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		// Skips the first 8 bytes, then reads one int per element of the already sized
		// WeaponLevelUpAjustTbl, so the table's length decides how much of the file is read.
		int counter = 8;
		for ( int i = 0; i < ParamCommon.WeaponLevelUpAjustTbl.Length; i++ ) {
			int data;
			data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			ParamCommon.WeaponLevelUpAjustTbl[i] = data;
			counter += 4;
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	soN饷ں݉̓XV
	static public eDownloadStat ContRankUpParamLoad()
    {
        ResourceInfo res = null;
        ResLoad.eDownloadStat state;

        // res is local, so nothing of the file is kept after parsing except the ParamCommon table.
        state = ResLoad.ContWwwBinaryLoad(ref res, "Param/WeaponRankData.bytes", out m_WwwErrorMessage);
        if (state == ResLoad.eDownloadStat.WAIT)
        {
            return eDownloadStat.WAIT;
        }
        else if (state == ResLoad.eDownloadStat.FAILE)
        {
            return eDownloadStat.FAILE;
        }

        int counter = 0;
        {
            counter = 0;
            // ܂̓oChajֈ菬L͕z[0`v̑o
            int max = (int)BitConverter.ToInt32(res.m_Bytes, counter);
            counter += 4;

            // The table is rebuilt on each load. Every row has max + 1 slots: slot 0 holds the
            // step's value from the second block, and slots 1 to max hold the values from the
            // third block.
            ParamCommon.WeaponRankUpParam = new int[7][][];
            for (int step = 0; step < 7; step++)
            {
                ParamCommon.WeaponRankUpParam[step] = new int[4][];
                for (int type = 0; type < 4; type++)
                {
                    ParamCommon.WeaponRankUpParam[step][type] = new int[max + 1];
                }
            }

            // Ɍ̃oCKvȃJEgv擾
            for (int step = 0; step < 7; step++)
            {
                int get_num = (int)BitConverter.ToInt32(res.m_Bytes, counter);
                counter += 4;
                for (int type = 0; type < 4; type++) {
                    // The same per-step value is copied into slot 0 of all four type rows.
                    ParamCommon.WeaponRankUpParam[step][type][0] = get_num;
                }
            }

            // step, type, levelȂ̂ŁAtype, levelȂ2d5x
            for (int step = 0; step < 7; step++) {
                for (int type = 0; type < 4; type++) {
                    // no starts at 1, so slot 0 keeps the value written above.
                    for (int no = 1; no <= max; no++) {
                        int data;
                        data = (int)BitConverter.ToInt32(res.m_Bytes, counter);
                        ParamCommon.WeaponRankUpParam[step][type][no] = data;
                        counter += 4;
                    }
                }
            }
        }

        return eDownloadStat.COMP;
    }

	//---------------------------------------------------------------------------------
	//! @brief	soXLŶ߯̓XV
	static public eDownloadStat ContSkillLevelUpLoad()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponSkillLevelUpData.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}


		int counter = 0;
		{	// rbg
			// ܂̓oChajֈ菬L͕z[0`v̑o
			counter = 0;
			
			// Header of three ints: max (levels per row), then num_i and num_j (the row counts of
			// the two tables that follow).
			int max = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			int num_i = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			int num_j = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			if ( SkillLevelUpData.m_ChargeTimePerTbl != null ) {
				SkillLevelUpData.m_ChargeTimePerTbl = null;
			}	
			// Both tables are replaced. Their sizes are published on ComUser so other code can
			// keep its indexes within range.
			SkillLevelUpData.m_ChargeTimePerTbl = new int[num_i, max];
			ComUser.m_SkillLevelUpData_Length_Item = num_i;
			ComUser.m_SkillLevelUpData_Length_Level = max;

			for ( int i = 0; i < num_i; i++ ) {
				for ( int level = 0; level < max; level++ ) {
					int data;
					data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );

					SkillLevelUpData.m_ChargeTimePerTbl[i, level] = data;
					counter += 4;
				}
			}
			
			if ( SkillLevelUpData.m_CostPerTbl != null ) {
				SkillLevelUpData.m_CostPerTbl = null;
			}
			// The cost table follows the charge-time table directly in the file, num_i * max ints
			// later.
			SkillLevelUpData.m_CostPerTbl = new int[num_j, max];

			for ( int j = 0; j < num_j; j++ ) {
				for ( int level = 0; level < max; level++ ) {
					int data;
					data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
					
					SkillLevelUpData.m_CostPerTbl[j, level] = data;
					counter += 4;
				}
			}
		}
		return eDownloadStat.COMP;
	}


	//---------------------------------------------------------------------------------
	//! @brief	soXLp[^̓XV
	static public eDownloadStat ContSkillParamLoad()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponSkillParam1.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		// soXLݒ
		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		// Layout: a count, then per skill its data number followed by a variable number of ints.
		// Slot 0 of each skill receives its data number.
		ParamCommon.SkillNum = res.m_Count;
		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			int data_no = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;
			ParamCommon.GetSkill( data_no ).SetParam( 0, data_no );

			int data;
			// RAN_NUM counts entries of the current variable-length run, and -1 means no run is
			// active. RAN_NUM_MAX is taken from slot 10, before either run begins.
			int RAN_NUM = -1;
			int RAN_NUM_MAX = 0;
			// Slots from 11 and from 112 each start a run of RAN_NUM_MAX values; when a run ends,
			// slash jumps past the slots that follow. Trace with RAN_NUM_MAX = 3: slots 1 to 13
			// are read, then 111, then 112 to 114, then 212 to 222. One record is then 1 + 10 + 3
			// + 1 + 3 + 11 = 29 ints. The slots jumped over are not written.
			for ( int slash = 1; slash < 223; slash++ ) 
			{
				data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				if ( slash == 10 )
				{
					RAN_NUM_MAX = data;
				}
				if ( slash == 11 ||
					slash == 112 ) {
					RAN_NUM = 1;	// slash++Ȃ̂0ɂ͂Ȃ
				}
				ParamCommon.GetSkill( data_no ).SetParam( slash, data );
				counter += 4;
				if ( RAN_NUM >= 0 ) {
					RAN_NUM++;
					// The check runs after the value is stored, so a run length of 0 or less still
					// reads one value before the jump.
					if ( RAN_NUM > RAN_NUM_MAX ) {
						if ( slash < 112 ) {
							// slash becomes 110, and the loop's increment makes 111 the next slot
							// read.
							slash = 110;
						} else {
							slash = 211;	// slash++Ȃ̂1̃`FbNIQɂ
						}
						RAN_NUM = -1;
					}
				}
			}
		}
		
		return eDownloadStat.COMP;

	}

	//---------------------------------------------------------------------------------
	//! @brief	soXLעƲ݂̓XV
	static public eDownloadStat ContSkillNameLoad()
	{
		// Same request pattern as the weapon names, with its own file, sharing m_Www.
		if ( m_Www == null )
		{
			bool demo_flg = false;

			string file_path = HttpAdrData.GetAssetBundleUrl( -1, demo_flg );
			file_path += "Param/WeaponSkillParam2.bytes";
			SetBinaryLoad( file_path );
		}

		// ؎XʐMG[ɂ
		if ( m_Www == null ) {
			return eDownloadStat.FAILE;
		}
		
		// ܂[hĂ
		if( m_Www.IsDone() == false ) {
			return eDownloadStat.WAIT;
		}

		if ( m_Www.Error() != null ) {
			UnityTool.Forced_Log( "er : " + m_Www.Error() );
			m_WwwErrorMessage = m_Www.Error();
			// G[bZ[W
			m_Www = null;
			return eDownloadStat.FAILE;
		}

		// XɍLqꂽGftHgX̓ǂݍ
		StringReader string_reader = new StringReader( m_Www.Text() );

		string line_str;

		// soXLݒ
		int num;
		line_str = string_reader.ReadLine();
		line_str = string_reader.ReadLine();
		int skill_num = ( int )int.Parse( line_str );
		// Each skill takes five lines: a name, three info lines joined with newlines, and a data
		// name. They are applied to the skill at position num.
		for ( num = 0; num < skill_num; num++ )
		{
			// O
			line_str = string_reader.ReadLine();
			if ( line_str == null ) {
				break;
			}
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetSkill( num ).SetName( line_str );
			}

			// Z̓ClXgAߐAߐ
			line_str = string_reader.ReadLine() + "\n";
			// String concatenation treats a null line as empty. If the text ends here, the info
			// text is whatever was read plus the newlines.
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str += string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetSkill( num ).SetInfoText( line_str );
			}
			// eXg݂Ɏgpɂ邽߂̖OݒύX
			line_str = string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetSkill( num ).SetDataName( line_str );
			}
		}

		// j
		m_Www.Dispose();
		m_Www = null;
		
		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	LN^[̗pp[^Ȃ̓XV
	static public eDownloadStat ContCharaParamLoad()
	{
		ResourceInfo res = null;
        ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad(ref res, "Param/CharaParam1.bytes", out m_WwwErrorMessage);
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		// LN^[̗p
		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		ParamCommon.CharaNum = res.m_Count;
		int counter = 4;
        // Layout: a count, then per character its data number and 28 ints, 29 ints per record.
        // Records are stored by data number through GetCharaFromDataNo.
        for (int num = 0; num < res.m_Count; num++)
		{
			int data_no = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;
			ParamCommon.GetCharaFromDataNo( data_no ).SetParam( 0, data_no );

			int data;
			// return586m[h}Nėĉ
			for ( int slash = 1; slash < 29; slash++ ) 
			{
				data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				ParamCommon.GetCharaFromDataNo( data_no ).SetParam( slash, data );
				counter += 4;
			}
		}
		
		return eDownloadStat.COMP;

	}

	//---------------------------------------------------------------------------------
	//! @brief	LN^[̗pp[^Ȃ̓XV
	static public eDownloadStat ContCharaNameLoad()
	{
		if ( m_Www == null )
		{
			bool demo_flg = false;

			string file_path = HttpAdrData.GetAssetBundleUrl( -1, demo_flg );
			file_path += "Param/CharaParam2.bytes";
			SetBinaryLoad( file_path );
		}

		// ؎XʐMG[ɂ
		if ( m_Www == null ) {
			return eDownloadStat.FAILE;
		}
		
		// ܂[hĂ
		if( m_Www.IsDone() == false ) {
			return eDownloadStat.WAIT;
		}

		if ( m_Www.Error() != null ) {
			UnityTool.Forced_Log( "er : " + m_Www.Error() );
			m_WwwErrorMessage = m_Www.Error();
			// G[bZ[W
			m_Www = null;
			return eDownloadStat.FAILE;
		}

		// XɍLqꂽGftHgX̓ǂݍ
		StringReader string_reader = new StringReader( m_Www.Text() );

		string line_str;

		// LN^[̗p
		int num;
		line_str = string_reader.ReadLine();
		line_str = string_reader.ReadLine();
		int chara_num = ( int )int.Parse( line_str );
		// Each character takes five lines: a data name, a display name and three info lines. num
		// is passed as the data number, so the line order has to follow data numbers from 0.
		for ( num = 0; num < chara_num; num++ )
		{
			// oO
			line_str = string_reader.ReadLine();
			if ( line_str == null ) {
				break;
			}
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetCharaFromDataNo( num ).SetDataName( line_str );
			}

			// Ƃ
			line_str = string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetCharaFromDataNo( num ).SetName( line_str );
			}

			// Z̓ClXgAߐAߐ
			line_str = string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str += string_reader.ReadLine();
			ParamCommon.GetCharaFromDataNo( num ).SetInfoText( line_str );
		}

		// j
		m_Www.Dispose();
		m_Www = null;

		return eDownloadStat.COMP;

	}

	//---------------------------------------------------------------------------------
	//! @brief	LN^[̃oV݂̓XV
	static public eDownloadStat ContCharaLevelUpParamLoad()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

        state = ResLoad.ContWwwBinaryLoad(ref res, "Param/CharaLevelUpParam.bytes", out m_WwwErrorMessage);
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		int counter = 0;
		// Fixed 7 * 99 ints with no header, 2772 bytes.
		for ( int proper = 0; proper < 7; proper++ ) {
			for ( int slash = 0; slash < 99; slash++ ) {
				int data;
				data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				ParamCommon.CharaLevelUpParamTbl[proper, slash] = data;
				counter += 4;
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ACeͲ߯̓XV
	static public eDownloadStat ContItemParamLoad()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/ItemParam1.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		ParamCommon.ItemNum = res.m_Count;
		int counter = 4;
		// Layout: a count, then 10 ints per item, stored by position through GetItem2.
		for ( int num = 0; num < res.m_Count; num++ )
		{
			for ( int slash = 0; slash < 10; slash++ ) 
			{
				ParamCommon.GetItem2( num ).SetParam( slash, BitConverter.ToInt32( res.m_Bytes, counter ) );
				counter += 4;
			}
		}
		
		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ANeOㆳݒ̓XV
	static public eDownloadStat ContItemNameLoad()
	{
		// Same request pattern as the other text loaders; a pending request is polled, not
		// restarted.
		if ( m_Www == null )
		{
			bool demo_flg = false;

			string file_path = HttpAdrData.GetAssetBundleUrl( -1, demo_flg );
			file_path += "Param/ItemParam2.bytes";
			SetBinaryLoad( file_path );
		}

		// ؎XʐMG[ɂ
		if ( m_Www == null ) {
			return eDownloadStat.FAILE;
		}
		
		// ܂[hĂ
		if( m_Www.IsDone() == false ) {
			return eDownloadStat.WAIT;
		}

		if ( m_Www.Error() != null )
		{
			// :MG[
			UnityTool.Forced_Log( "er : " + m_Www.Error() );
			m_WwwErrorMessage = m_Www.Error();			
			m_Www = null;
			return eDownloadStat.FAILE;
		}

		// XɍLqꂽGftHgX̓ǂݍ
		StringReader string_reader = new StringReader( m_Www.Text() );

		string line_str;

		// ANeôݒ
		int num;
		line_str = string_reader.ReadLine();
		line_str = string_reader.ReadLine();
		int item_num = ( int )int.Parse( line_str );
		// Each item takes four lines: a name, then three explanation lines joined with newlines.
		for ( num = 0; num < item_num; num++ )
		{
			// O
			line_str = string_reader.ReadLine();
			if ( line_str == null ) {
				break;
			}
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetItem2( num ).SetName( line_str );
			}

			// mFpmbZ[W
			line_str = string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str += string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetItem2( num ).SetExplane( line_str );
			}
		}

		// j
		m_Www.Dispose();
		m_Www = null;
		
		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	倌꡼̓XV
	static public eDownloadStat ContCorpseParamLoad()
	{
		// The corpse data comes only from this text file; the sequence has no binary corpse step.
		if ( m_Www == null )
		{
			bool demo_flg = false;

			string file_path = HttpAdrData.GetAssetBundleUrl( -1, demo_flg );
			file_path += "Param/CorpseParam2.bytes";
			SetBinaryLoad( file_path );
		}

		// ؎XʐMG[ɂ
		if ( m_Www == null ) {
			return eDownloadStat.FAILE;
		}
		
		// ܂[hĂ
		if( m_Www.IsDone() == false ) {
			return eDownloadStat.WAIT;
		}

		if ( m_Www.Error() != null ) {
			UnityTool.Forced_Log( "er : " + m_Www.Error() );
			m_WwwErrorMessage = m_Www.Error();
			// G[bZ[W
			m_Www = null;
			return eDownloadStat.FAILE;
		}

		// XɍLqꂽGftHgX̓ǂݍ
		StringReader string_reader = new StringReader( m_Www.Text() );

		string line_str;

		// 倌꡼ݒ
		int num;
		line_str = string_reader.ReadLine();
		line_str = string_reader.ReadLine();
		int corpse_num = ( int )int.Parse( line_str );
		// Each record takes nine lines: an id stored in slot 0, a name, four info lines joined
		// with newlines, then three integers stored in slots 1 to 3.
		for ( num = 0; num < corpse_num; num++ )
		{
			// ID
			line_str = string_reader.ReadLine();
			if ( line_str == null ) {
				break;
			}
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{	
				// The id line is parsed with int.Parse, so any line that is not empty must hold a
				// number.
				ParamCommon.GetCorpse( num ).SetParam( 0, int.Parse( line_str ) );
			}

			// Oyє|else̓XɎgpȂ
			line_str = string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetCorpse( num ).SetName( line_str );
			}

			// Z̓׍ċLqȂď΂B

			// Z̓ClXgAߐAߐAؕKol
			line_str = string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str += string_reader.ReadLine();
			ParamCommon.GetCorpse( num ).SetInfo( line_str );


			// DROP_RATE,HP,STM,ATN
			// _Ƃ鐮l͑SĐĺꂸgp
			line_str = string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetCorpse( num ).SetParam( 1, int.Parse( line_str ) );
			}
            
			// DROP_RATE,HP,STM,ATN
			// _Ƃ鐮l͑SĐĺꂸgp
			line_str = string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetCorpse( num ).SetParam( 2, int.Parse( line_str ) );
			}

			// DROP_RATE,HP,STM,ATN
			// _Ƃ鐮l͑SĐĺꂸgp
			line_str = string_reader.ReadLine();
			if ( line_str != string.Empty ) // null͕ۂ悤ɂȂ
			{
				ParamCommon.GetCorpse( num ).SetParam( 3, int.Parse( line_str ) );
			}
			
		}
		
        // j
        m_Www.Dispose();
        m_Www = null;
		
		return eDownloadStat.COMP;

	}

	//---------------------------------------------------------------------------------
	//! @brief	LN^[̃W̗p̓XV
	static public eDownloadStat ContCharaModelParamLoad()
	{
		//------------------------------
		// oC[W1
		//------------------------------
		ResourceInfo res = null;
        ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad(ref res, "Param/CharaBody1.bytes", out m_WwwErrorMessage);
		if ( state == ResLoad.eDownloadStat.WAIT )
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}


		// Layout: a count, then 7 ints per entry. The table is replaced by a new [count, 7] array
		// on every completed load.
		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( ParamCommon.CharaBodyAssetsList != null ) {
			ParamCommon.CharaBodyAssetsList = null;
		}
		ParamCommon.CharaBodyAssetsList = new int[res.m_Count, 7];

		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
            for (int job = 0; job < 7; job++)
            {
                int data = (int)BitConverter.ToInt32(res.m_Bytes, counter);
                counter += 4;
                ParamCommon.CharaBodyAssetsList[num, job] = data;
			}

		}

		return eDownloadStat.COMP;

	}

	//---------------------------------------------------------------------------------
	//! @brief	GtFNg̓XV
	static public eDownloadStat ContEffectListLoad() {
		// Same request pattern as the other text loaders, for the effect list.
		if ( m_Www == null ) {
			bool demo_flg = false;

			string file_path = HttpAdrData.GetAssetBundleUrl( -1, demo_flg );
			file_path += "Param/EffectParamList.bytes";
			SetBinaryLoad( file_path );
		}

		// ؎XʐMG[ɂ
		if ( m_Www == null ) {
			return eDownloadStat.FAILE;
		}
		
		// ܂[hĂ
		if( m_Www.IsDone() == false ) {
			return eDownloadStat.WAIT;
		}

		if ( m_Www.Error() != null ) {
			UnityTool.Forced_Log( "er : " + m_Www.Error() );
			m_WwwErrorMessage = m_Www.Error();
			// G[bZ[W
			m_Www = null;
			return eDownloadStat.FAILE;
		}

		// XɍLqꂽGftHgX̓ǂݍ
		StringReader string_reader = new StringReader( m_Www.Text() );

		string line_str;

		// 17_1_
		int i;
		line_str = string_reader.ReadLine();
		line_str = string_reader.ReadLine();
		// Each effect takes 17 lines, so the loop runs count * 17 times and i % 17 picks the
		// field. With a count of 2, i runs from 0 to 33, and i = 17 starts the second effect.
		int param_num = ( int )int.Parse( line_str ) * 17;
		int index = 0;
		for ( i = 0; i < param_num; i++ ) {
			// Number
			line_str = string_reader.ReadLine();
			if ( line_str == null ) {
				break;
			}
			// Empty lines are skipped and leave that field as it was. An empty number line keeps
			// the previous index, so that record's fields go to the previous effect.
			if ( line_str != string.Empty ) {// null͕ۂ悤ɂȂ
				switch ( i % 17 ) {
					// Numberǂݍ
					case 0:
					// The number field selects which effect the next 16 fields fill.
					index = int.Parse( line_str ); 
					break;
					
					// Folder
					case 1:
					ParamCommon.GetEffect( index ).folderName = line_str; 
					break;

					// Effect
					case 2:
					// A line of "0" means no name. The field then stays as it was, and
					// ContEffectLoad skips the prefab whenever the name is null.
					if ( line_str != "0" ) {
						ParamCommon.GetEffect( index ).effectName = line_str; 
					}
					break;

					// Warp
					case 3:
					if ( line_str != "0" ) {
						ParamCommon.GetEffect( index ).warpName = line_str; 
					}
					break;

					// Auto Destruct
					case 4:
					// Any nonzero number turns the flag on; only 0 turns it off. The tracking
					// flags below follow the same rule.
					if ( int.Parse(line_str) == 0 ) {
						ParamCommon.GetEffect( index ).autoDestruct = false;
					} else {
						ParamCommon.GetEffect( index ).autoDestruct = true;
					}
					break;

					// XełԍӏĬ
					case 5:
					ParamCommon.GetEffect( index ).nodeNo = int.Parse(line_str);
					break;

					// YełԍӏĬ
					case 6:
					ParamCommon.GetEffect( index ).rangeNo = int.Parse(line_str);
					break;

					// XełԍӏĬ
					case 7:
					// Invariant culture makes '.' the decimal point whatever the device locale.
					ParamCommon.GetEffect( index ).offset = float.Parse(line_str, System.Globalization.CultureInfo.InvariantCulture);
					break;

					// ǐՁH
					case 8:
					if ( int.Parse(line_str) == 0 ) {
						ParamCommon.GetEffect( index ).tracking = false;
					} else {
						ParamCommon.GetEffect( index ).tracking = true;
					}
					break;

					// ]ǐՁH
					case 9:
					if ( int.Parse(line_str) == 0 ) {
						ParamCommon.GetEffect( index ).trackingRot = false;
					} else {
						ParamCommon.GetEffect( index ).trackingRot = true;
					}
					break;

					case 10:
					ParamCommon.GetEffect( index ).makeNum = int.Parse(line_str);
					break;

					case 11:
					ParamCommon.GetEffect( index ).makeDelay = int.Parse(line_str);
					break;


					// ݾӕ
					case 12:
					ParamCommon.GetEffect( index ).makeZ = float.Parse(line_str, System.Globalization.CultureInfo.InvariantCulture);
					break;

					// ٲӕ
					case 13:
					ParamCommon.GetEffect( index ).makeY = float.Parse(line_str, System.Globalization.CultureInfo.InvariantCulture);
					break;

					// 锭͈
					case 14:
					if ( int.Parse(line_str) == 0 ) {
						ParamCommon.GetEffect( index ).makeRandom = false;
					} else {
						ParamCommon.GetEffect( index ).makeRandom = true;
					}
					break;
					
					// Load Type1
					case 15:
					// The two load-type slots decide which calls of ContEffectLoad and
					// ContEffectRelease include this effect.
					ParamCommon.GetEffect( index ).loadType[0] = (ParamEffectList.eLoadType)( int.Parse(line_str) );
					break;
	
					// Load Type2
					case 16:
					ParamCommon.GetEffect( index ).loadType[1] = (ParamEffectList.eLoadType)( int.Parse(line_str) );
					break;
				}
			}
		}

		// j
		m_Www.Dispose();
		m_Www = null;

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief		GtFNg̓ǂݍ݁iAZbgxji
	//! @param[in]	_type	ǂݍ݃^Cv
	//---------------------------------------------------------------------------------
	static public bool ContEffectAssetBundleLoad( ParamEffectList.eLoadType type ) {

		// A result of 1 lets the bundle contents be loaded below. 2 or 3 return true without
		// loading anything, and any other value returns false.
		switch ( AssetBundleData.ContReadReq( AssetBundleDef.eKind.EFFECT, 0, false ) ) {
			// ؂̂ł
			case 1:
			break;

			// ܂AvSgvAv
			case 2:
			case 3:
			return true;

			// AbvfʐMG[
			default:
			return false;
		}

		//GtFNg̓ǂݍ
		ContEffectLoad( type, AssetBundleData.GetAssetDataNo( AssetBundleDef.eKind.EFFECT, 0 ) );

		// Once the prefabs have been taken from the bundle, the bundle entry is passed to
		// SetDeleteData.
		AssetBundleData.SetDeleteData( AssetBundleData.GetAssetDataNo( AssetBundleDef.eKind.EFFECT, 0 ), false, true );

		return true;
	}

	//---------------------------------------------------------------------------------
	//! @brief		GtFNg̓ǂݍ
	//! @param[in]	_type	ǂݍ݃^Cv
	//! @param[in]	_step	ǂݍݒlIf̏ꍇ_stepԖڂ̃GtFNgǂݍ
	//! return		̎̃GtFNgԍl
	//---------------------------------------------------------------------------------
	static public int ContEffectLoad( ParamEffectList.eLoadType type, int asset_no = -1, int step = -1 ) {
		UnityEngine.Object obj;
		string filename;
		// num starts at 0, or at step when a step is given, so a caller can spread the loading
		// over several calls.
		int num = 0;

		int MAX = ParamCommon.effect.Length;

		if ( step >= 0 ) {
			num = step;
		}

		// Without a step the loop loads every matching effect, always ends at MAX and returns -1.
		// With a step it stops after the first effect that tried a load. For example, step 5 with
		// effect 5 matching returns 6, the value to pass on the next call.
		for ( ; num < MAX; num++ ) {
			bool success = false;

			// Load Type1 Load Type2\if
			if ( ( ParamCommon.GetEffect( num ).loadType[0] == type ) || 
				 ( ParamCommon.GetEffect( num ).loadType[1] == type ) || 
				 ( type == ParamEffectList.eLoadType.FULL ) ) {
		
				// `gリ̏ꍇ͌utgƂ݂ȂAژH
				if ( ParamCommon.GetEffect( num ).effectName != null ) {
					// The bundle is tried first. If no bundle was given, or the prefab is still
					// null afterwards, the Resources path 3D/Effect/<folder>/<name> is used.
					if ( asset_no >= 0 ) {
						// AZbgǂݍ
						filename = ParamCommon.GetEffect( num ).effectName;
						obj = AssetBundleData.InitData( filename, asset_no );
						ParamCommon.GetEffect( num ).effectPrefab = (GameObject)obj;
						success = true;
					}
					// An effect that already holds a prefab, for example from an earlier call
					// without a bundle, is not loaded again.
					if ( ParamCommon.GetEffect( num ).effectPrefab == null ) {
						filename = "3D/Effect/" + ParamCommon.GetEffect( num ).folderName + "/" + ParamCommon.GetEffect( num ).effectName;
						ParamCommon.GetEffect( num ).effectPrefab = (GameObject)UnityTool.Resources_Load( filename );
						success = true;
					}
				}
		
				// 敂[vȂ
				if ( ParamCommon.GetEffect( num ).warpName != null ) {
					// Warp prefabs come either from the bundle or from Resources; there is no
					// fallback between the two.
					if ( asset_no >= 0 ) {
						// AZbgǂݍ
						filename = ParamCommon.GetEffect( num ).warpName;
						ParamCommon.GetEffect( num ).warpPrefab = (GameObject)AssetBundleData.InitData( filename, asset_no );
					} else {
						filename = "3D/Effect/" + ParamCommon.GetEffect( num ).folderName + "/" + ParamCommon.GetEffect( num ).warpName;
						ParamCommon.GetEffect( num ).warpPrefab = (GameObject)UnityTool.Resources_Load( filename );
					}
					success = true;
				}
			}

			// success only records that a load was tried, not that it returned a prefab.
			if ( ( step >= 0 ) && ( success ) ) {
				break;
			}
		}
		// num equals MAX only when the list was run to its end without a break.
		if ( num >= MAX ) {
			return -1;
		} else {
			return num + 1;
		}
	}

	//---------------------------------------------------------------------------------
	//! @brief		GtFNg̉
	//! @param[in]	_type	xxx_EffectXe[gptObgHEhђn
	//! @param[in]	_compcheck	true:^CvȂA
	//! @param[in]	_compcheck	false:^Câ
	//---------------------------------------------------------------------------------
	static public void ContEffectRelease( ParamEffectList.eLoadType type, bool compcheck ) {
		int num;

		int MAX = ParamCommon.effect.Length;

		// With compcheck true, only effects tied to this type alone, with the other slot NONE, are
		// released. With false, any effect that lists the type in either slot is released. FULL
		// releases every effect in both modes.
		for ( num = 0; num < MAX; num++ ) {
			bool list = false;

			// ^Cvۏ؃`FbNFiᓙڑ݂̂AڑݒȂАʂ֌WȂj			
			if ( compcheck ) {
				if ( type == ParamEffectList.eLoadType.FULL ) {
					list = true;
				} else if ( ( ParamCommon.GetEffect( num ).loadType[0] == type ) && ( ParamCommon.GetEffect( num ).loadType[1] == ParamEffectList.eLoadType.NONE ) ) {
					list = true;
				} else if ( ( ParamCommon.GetEffect( num ).loadType[0] == ParamEffectList.eLoadType.NONE ) && ( ParamCommon.GetEffect( num ).loadType[1] == type ) ) {
					list = true;
				}

			// ^Cvُ؁i_,eӂɉj
			} else {
				if ( type == ParamEffectList.eLoadType.FULL ) {
					list = true;
				} else if ( ParamCommon.GetEffect( num ).loadType[0] == type ) {
					list = true;
				} else if ( ParamCommon.GetEffect( num ).loadType[1] == type ) {
					list = true;
				}
			}

			// Clearing both references lets Resources.UnloadUnusedAssets free the prefabs if
			// nothing else holds them.
			if ( list ) {
				if ( ParamCommon.GetEffect( num ).effectPrefab != null ) {
					ParamCommon.GetEffect( num ).effectPrefab = null;
				}
				if ( ParamCommon.GetEffect( num ).warpPrefab != null ) {
					ParamCommon.GetEffect( num ).warpPrefab = null;
				}
			}
		}

		// Unloading and collection run once after the whole list, not once per effect.
		Resources.UnloadUnusedAssets();
		UnityTool.GC_Collect( "ContEffectRelease", false );
	}
	
	//---------------------------------------------------------------------------------
	//! @brief	Xsbĝpvxg̓ǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContSpiritParamLoad()
	{
		// Same request pattern as the other text loaders, for the spirit list.
		if ( m_Www == null )
		{
			bool demo_flg = false;

			string file_path = HttpAdrData.GetAssetBundleUrl( -1, demo_flg );
			file_path += "Param/SpiritParam2.bytes";
			SetBinaryLoad( file_path );
		}

		// ؎XʐMG[ɂ
		if ( m_Www == null ) {
			return eDownloadStat.FAILE;
		}
		
		// ܂[hĂ
		if( m_Www.IsDone() == false ) {
			return eDownloadStat.WAIT;
		}

		if ( m_Www.Error() != null ) {
			UnityTool.Forced_Log( "er : " + m_Www.Error() );
			m_WwwErrorMessage = m_Www.Error();
			// G[bZ[W
			m_Www = null;
			return eDownloadStat.FAILE;
		}

		// XɍLqꂽGftHgX̓ǂݍ
		StringReader string_reader = new StringReader( m_Www.Text() );

		string line_str;

		// Xsbĝpp[^
		int num;
		line_str = string_reader.ReadLine();
		line_str = string_reader.ReadLine();
		// Layout: a header line, the count, then nine lines per spirit. These are an id, a name,
		// six info lines joined with newlines, and one integer stored in slot 2.
		int spirit_param_num = ( int )int.Parse( line_str );

		ParamCommon.SpiritDataNum = spirit_param_num;

		if ( ParamCommon.Spirit != null ) {
			ParamCommon.Spirit = null;
		}
		// The array is replaced by a new one of count entries, so texture UV values set earlier
		// are gone until SPIRIT_TEX_UV_DATA loads them again.
		ParamCommon.Spirit = new ParamSpirit[spirit_param_num];

		for ( num = 0; num < spirit_param_num; num++ )
		{
			// XsbʔԍǂݍB
			ParamCommon.Spirit[num] = new ParamSpirit( num );

			// XsbIDǂݍ
			line_str = string_reader.ReadLine();
			// The spirit id goes to slot 1; SPIRIT_TEX_UV_DATA matches its records against this
			// slot.
			ParamCommon.Spirit[num].SetParam( 1, int.Parse( line_str ) );

			// XsbO
			line_str = string_reader.ReadLine();
			ParamCommon.Spirit[num].SetName( line_str );

			// Z̓BXsbe
			line_str = string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str = line_str + string_reader.ReadLine() + "\n";
			line_str += string_reader.ReadLine();
			ParamCommon.Spirit[num].SetInfoText( line_str );
			
			// {FIڐݒ
			line_str = string_reader.ReadLine();
			ParamCommon.Spirit[num].SetParam( 2, int.Parse( line_str ) );

		}

		// j
		m_Www.Dispose();
		m_Www = null;
		
		return eDownloadStat.COMP;

	}

	//---------------------------------------------------------------------------------
	//! @brief	soXLŶ߯̓XV
	//! @return	CN[h(ROMɂ݂)
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContWeaponSkillUpDataLoad()
	{
		// cache
		if ( ParamCommon.WeaponSkillAddMoney != null ) {
			// Once the money table exists, the whole file counts as loaded, so this download runs
			// at most once per process. ContParamDataLoad has no step that calls it.
			return eDownloadStat.COMP;
		}

		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponSkillUpData.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}


		int counter = 0;
		{	// SORC
			// First block: a count followed by that many ints.
			int max = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			ParamCommon.WeaponSkillAddMoney = new int[max];

			for ( int i = 0; i < max; i++ ) {
				int data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				ParamCommon.WeaponSkillAddMoney[i] = data;
			}
		}

		{	// AbvzƐltOX
			int num_i = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			int num_j = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			// Second block: num_i, num_j, then num_i * num_j ints. The third dimension is always
			// 1.
			ParamCommon.WeaponSkillUpPerAndMoney = new int[num_i, num_j, 1];

			for ( int level = 0; level < num_i; level++ ) {
				for ( int i = 0; i < num_j; i++ ) {
					for ( int j = 0; j < 1; j++ ) {
						int data;
						data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
						counter += 4;

						ParamCommon.WeaponSkillUpPerAndMoney[level, i, j] = data;
					}
				}
			}
		}

		{	// xČŶ߯ݒ
			int num_i = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			int num_j = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			// Third block: num_i, num_j, then a num_i * num_j table read row by row.
			ParamCommon.WeaponSkillLevelAjust = new int[num_i, num_j];

			for ( int type = 0; type < num_i; type++ ) {
				for ( int i = 0; i < num_j; i++ ) {
					int data;
					data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
					counter += 4;

					ParamCommon.WeaponSkillLevelAjust[type, i] = data;
				}
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	rbg޸}bvǂݍXV
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContMapDefDataLoad()
	{
		ResLoad.eDownloadStat state;

		// The resource is kept in m_ResMapDef rather than parsed here; ResMapDef exposes it to
		// other code.
		state = ResLoad.ContWwwBinaryLoad( ref m_ResMapDef, "Param/MapDefData.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		return eDownloadStat.COMP;
	}


	//---------------------------------------------------------------------------------
	//! @brief	݉ƉbgrbꗦǂݍXV
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContFacMapDefDataLoad()
	{
		// Read from local binary data rather than downloaded, so there is no WAIT state. A missing
		// file still counts as COMP.
		TextAsset byte_txt = ResLoad.ContBinaryLoad( "Param/FacMapDefData" );
		if ( byte_txt == null ) {	// ݒ\ł
			return eDownloadStat.COMP;
		}

		// Data that already exists is kept, so the table is built at most once per process.
		if ( VillageDefine.m_FacMapDefData != null ) {
			return eDownloadStat.COMP;
		}


		int counter = 0;
		int i;
		int j;
		int k;
		// Every value is a single byte, 0 to 255. Layout: one byte for the map count, then per map
		// two skipped bytes and 15 * 15 bytes read row by row, y outer and x inner. Two maps need
		// 1 + 2 * (2 + 225) = 455 bytes.
		int map_num = byte_txt.bytes[counter];
		counter++;

		VillageDefine.m_FacMapDefData = new int[map_num, 15, 15];

		for ( i = 0; i < map_num; i++ ) {
			counter++;
			counter++;
			for ( k = 0; k < 15; k++ ) {	// y
				for ( j = 0; j < 15; j++ ) {	// x
					int data = byte_txt.bytes[counter];
					counter ++;
					VillageDefine.m_FacMapDefData[i, k, j] = data;
				}
			}
		}

		return eDownloadStat.COMP;
	}


	//---------------------------------------------------------------------------------
	//! @brief	ݔX^Xǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadFacSkillParam()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/FacSkillParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( VillageDefine.m_FacSkillParam != null ) {
			VillageDefine.m_FacSkillParam = null;
		}

		// The number of columns comes from eFacSkillItem.NUM, so the file holds NUM - 1 ints per
		// row after the count.
		VillageDefine.m_FacSkillParam = new int[res.m_Count, (int)VillageDefine.eFacSkillItem.NUM];


		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			// The LEVEL column is not in the file. It is set to the one-based row number, and the
			// file fills columns 1 onward.
			VillageDefine.m_FacSkillParam[num,(int)VillageDefine.eFacSkillItem.LEVEL] = num + 1;
			int datano;
			for ( int slash = 1; slash < (int)VillageDefine.eFacSkillItem.NUM; slash++ ) 
			{
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				VillageDefine.m_FacSkillParam[num, slash] = datano;
			}
		}
		
		return eDownloadStat.COMP;

	}

	//---------------------------------------------------------------------------------
	//! @brief	ݔz􎞊Ԏ_[ǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadFacInnParam()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/FacInnParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( VillageDefine.m_FacInnParam != null ) {
			VillageDefine.m_FacInnParam = null;
		}

		// Layout: a count, then 4 ints per row.
		VillageDefine.m_FacInnParam = new int[res.m_Count, 4];

		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			for ( int slash = 0; slash < 4; slash++ ) 
			{
				int datano;
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				VillageDefine.m_FacInnParam[num, slash] = datano;
			}
		}
		
		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ݔT[rXlǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadFacScaleParam()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/FacScaleParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		if ( VillageDefine.m_FacScaleParam != null ) {
			VillageDefine.m_FacScaleParam = null;
		}
		// Same layout as the inn table: a count, then 4 ints per row.
		VillageDefine.m_FacScaleParam = new int[res.m_Count, 4];

		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			for ( int slash = 0; slash < 4; slash++ ) 
			{
				int datano;
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				VillageDefine.m_FacScaleParam[num, slash] = datano;
			}
		}
		
		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ݔ[_ǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadFacChargeParam()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/FacChargeParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( VillageDefine.m_FacChargeParam != null ) {
			VillageDefine.m_FacChargeParam = null;
		}
		// Layout: a count, then 2 ints per row.
		VillageDefine.m_FacChargeParam = new int[res.m_Count, 2];

		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			for ( int slash = 0; slash < 2; slash++ ) 
			{
				int datano;
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				VillageDefine.m_FacChargeParam[num, slash] = datano;
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ݔÖAǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadFacStrengthData()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/FacStrengthWeapon.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( VillageDefine.m_FacLevelStrengthParam != null ) {
			VillageDefine.m_FacLevelStrengthParam = null;
		}

		// Seven slots, indexed by the position found in m_ConvWeaponToFacStrength. Slots with no
		// block in the file stay null.
		VillageDefine.m_FacLevelStrengthParam = new int[7][,];

		int counter = 0;
		int i;
		int j;
		int k;

		// The file is a run of blocks with no overall count: a key, a row count, then row count *
		// 4 ints. Reading stops once counter reaches the file length.
		while( counter < res.m_Bytes.Length ) {
			// Ԃ
			int datano;
			datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			// Ԃgݔԍ0ŏ
			for ( i = 0; i < VillageDefine.m_ConvWeaponToFacStrength.Length; i++ ) {
				if ( datano == VillageDefine.m_ConvWeaponToFacStrength[i] ) {
					break;
				}
			}

			int member_num;
			member_num = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			// A block is stored only when i is below 7.
			if ( i < 7 ) { //ȏ͓ݒ͕RĂ
				//13l[ݒς݂̑zɂȩ
				VillageDefine.m_FacLevelStrengthParam[i] = new int[member_num, 4];

				for ( j = 0; j < member_num; j++ ) {
					for ( k = 0; k < 4; k++ ) {
						datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
						counter += 4;
						VillageDefine.m_FacLevelStrengthParam[i][j, k] = datano;
					}
				}
			}
		}

		return eDownloadStat.COMP;
	}


	//---------------------------------------------------------------------------------
	//! @brief	ݔqp\̃ǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadFacLevelData()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/FacLevelParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		// The outer arrays are created once and reused on later loads; only the level counts are
		// cleared.
		if ( VillageDefine.m_FacLevelParam == null ) {
			VillageDefine.m_FacLevelParam = new int[256][][];
		}

		if ( VillageDefine.m_FacLevelMax == null ) {
			VillageDefine.m_FacLevelMax = new int[256];
		}

		int i;
		for ( i = 0; i < VillageDefine.m_FacLevelMax.Length; i++ ) {
			VillageDefine.m_FacLevelMax[i] = 0;
		}
		
		int counter = 0;
		int j;
		int k;
		// ID numbers every level row across all facilities in file order, starting at 1.
		int count = 1;
		// Blocks of facility index i, level count j, then j rows of values. Like the other level
		// tables, there is no overall count, so the loop runs to the end of the bytes.
		while( counter < res.m_Bytes.Length ) {
			i = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			j = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			// Indices at or beyond 256 are not stored.
			if ( i < VillageDefine.m_FacLevelParam.Length ) {
				if ( VillageDefine.m_FacLevelParam[i] == null ) {
					VillageDefine.m_FacLevelParam[i] = new int[j][];
				}
				// Level count of this facility. Facilities not in the file keep 0 after the
				// clearing above.
				VillageDefine.m_FacLevelMax[i] = j;
				for ( k = 0; k < j; k++ ) {
					if ( VillageDefine.m_FacLevelParam[i][k] == null ) {
						VillageDefine.m_FacLevelParam[i][k] = new int[(int)VillageDefine.eFacLevelItem.NUM_ALL];
					}
					// For example, a first facility with 3 levels gets IDs 1 to 3, and the next
					// facility's first level gets 4.
					VillageDefine.m_FacLevelParam[i][k][(int)VillageDefine.eFacLevelItem.ID] = count;
					// Every level is set locked (0) again on each load.
					VillageDefine.m_FacLevelParam[i][k][(int)VillageDefine.eFacLevelItem.UNLOCK_FLAG] = 0;
					// LEVEL is one-based: row k holds level k + 1.
					VillageDefine.m_FacLevelParam[i][k][(int)VillageDefine.eFacLevelItem.LEVEL] = k + 1;
					count ++;
					// The file supplies slots 1 to NUM_ALL-3. ID, UNLOCK_FLAG and LEVEL are filled
					// here instead.
					for ( int slash = 1; slash < (int)VillageDefine.eFacLevelItem.NUM_ALL-2; slash++ ) {
						VillageDefine.m_FacLevelParam[i][k][slash] = BitConverter.ToInt32( res.m_Bytes, counter );
						counter += 4;
					}
				}
			}
		}
		
		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ݔ݉Ɣzuǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadFacBuildNumData()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/FacBuildNum.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		int group_num;
		// Header: group_num at offset 0 and member_num at offset 4. Rows of member_num ints follow
		// from offset 8.
		group_num = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		int member_num;
		member_num = ( int )BitConverter.ToInt32( res.m_Bytes, 4 );

		if ( MapFacBuildNum.m_FacBuildMax != null ) {
			MapFacBuildNum.m_FacBuildMax = null;
		}
		// Two extra rows are added. Row 0 holds member_num in column 0 and zeros after it, and the
		// last row is all -1. With 3 groups of 5 members the table is 5 * 5, and rows 1 to 3 come
		// from the file.
		MapFacBuildNum.m_FacBuildMax = new int[group_num + 2, member_num];	//͉ݒaȂ[ݒŎcAz̍ŌZbg
		int counter = 8;

		int i;
		int j;
		//s̍ŏ͗ p悻ɍ
		for ( i = 1; i < member_num; i++ ) {
			MapFacBuildNum.m_FacBuildMax[0, i] = 0;
		}
		//̗pz0ԖڂɍĂ
		MapFacBuildNum.m_FacBuildMax[0, 0] = member_num;
		//݌angroup_num镪܂Ă
		for ( i = 0; i < group_num; i++ ) {
			//͒ግő_v
			for ( j = 0; j < member_num; j++ ) {
				int datano;
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				MapFacBuildNum.m_FacBuildMax[i+1, j] = datano;
			}
		}
		//ŌɌpg[ĝ-1Z bghB
		for ( i = 0; i < member_num; i++ ) {
			MapFacBuildNum.m_FacBuildMax[group_num+1, i] = -1;	//̍s͒ })
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	o
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadDevLevelParamData()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/DevLevelParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );


		if ( VillageDefine.m_DevLevelParam != null ) {
			VillageDefine.m_DevLevelParam = null;
		}

		// A new table with room for indices 0 to 511 is built on every load.
		VillageDefine.m_DevLevelParam = new int[512][][];

		if ( VillageDefine.m_DevLevelMax != null ) {
			VillageDefine.m_DevLevelMax = null;
		}
		VillageDefine.m_DevLevelMax = new int[512];

		int i;
		for ( i = 0; i < 512; i++ ) {
			VillageDefine.m_DevLevelMax[i] = 0;
		}
		
		int counter = 0;
		int j;
		int k;

		// Blocks of index i, level count j, then j * 5 ints, read until the end of the bytes.
		while( counter < res.m_Bytes.Length ) {
			i = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			j = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			if ( VillageDefine.m_DevLevelParam[i] == null ) {
				VillageDefine.m_DevLevelParam[i] = new int[j][];
			}
			VillageDefine.m_DevLevelMax[i] = j;
			for ( k = 0; k < j; k++ ) {
				if ( VillageDefine.m_DevLevelParam[i][k] == null ) {
					VillageDefine.m_DevLevelParam[i][k] = new int[5];	//5͌
				}
				for ( int slash = 0; slash < 5; slash++ ) {
					VillageDefine.m_DevLevelParam[i][k][slash] = BitConverter.ToInt32( res.m_Bytes, counter );
					counter += 4;
				}
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	o
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadDevLevelEffParamData()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/DevLevelEff.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( VillageDefine.m_DevLevelEffParam1 != null ) {
			VillageDefine.m_DevLevelEffParam1 = null;
		}

		// 36 groups (12 * 3). Each group gets one row per level, plus a row 0 that is allocated
		// but never filled.
		VillageDefine.m_DevLevelEffParam1 = new int[12*3][][];

		if ( VillageDefine.m_DevLevelEffParam2 != null ) {
			VillageDefine.m_DevLevelEffParam2 = null;
		}
		VillageDefine.m_DevLevelEffParam2 = new int[12*3];

		int i;
		for ( i = 0; i < VillageDefine.m_DevLevelEffParam2.Length; i++ ) {
			VillageDefine.m_DevLevelEffParam2[i] = 0;
		}
		
		int counter = 0;
		int j;
		int k;

		int thr = res.m_Bytes.Length;
		int data;

		// count the levels of each group, one record is 48 bytes
		i = 0;
		k = 0;
		// First pass. Each 48-byte record (12 ints) starts with a sequence number. While the
		// numbers increase, they belong to group k, whose entry ends as the last number seen. A
		// number not larger than the current one starts group k + 1. For example, first ints 1, 2,
		// 3, 1, 2 give groups of 3 and 2 levels.
		for ( ; i < thr; i += 48 ) {
			data = BitConverter.ToInt32( res.m_Bytes, i );
			if ( VillageDefine.m_DevLevelEffParam2[k] < data ) {
				VillageDefine.m_DevLevelEffParam2[k] = data;
			} else {
				k++;
				VillageDefine.m_DevLevelEffParam2[k] = data;
			}
		}

		for ( i = 0; i < VillageDefine.m_DevLevelEffParam2.Length; i++ ) {
			// Rows are count + 1 long so levels can be addressed from 1, and row 0 stays all
			// zeros. A group with count 0 gets only that row.
			VillageDefine.m_DevLevelEffParam1[i] = new int[VillageDefine.m_DevLevelEffParam2[i] + 1][];
			for ( k = 0; k < VillageDefine.m_DevLevelEffParam2[i] + 1; k++ ) {
				VillageDefine.m_DevLevelEffParam1[i][k] = new int[11];
			}
		}

		counter = 0;
		// Second pass over the same records in the same order. For each record it skips the
		// sequence number, stores the next int in the LEVEL slot and the following ten ints in
		// slots 1 to 10: 4 + 4 + 40 = 48 bytes.
		for ( i = 0; i < VillageDefine.m_DevLevelEffParam1.Length; i++ ) {
			for ( k = 1; k <= VillageDefine.m_DevLevelEffParam2[i]; k++ ) {
				counter += 4; //o̗ 
				data =  BitConverter.ToInt32( res.m_Bytes, counter );	//x
				counter += 4;
				VillageDefine.m_DevLevelEffParam1[i][k][(int)VillageDefine.eDevLevelItem.LEVEL] = data;
				for ( j = 1; j <= 10; j++ ) {
					data =  BitConverter.ToInt32( res.m_Bytes, counter );
					counter += 4;
					VillageDefine.m_DevLevelEffParam1[i][k][j] = data;
				}
			}
		}
		return eDownloadStat.COMP;
	}
	//---------------------------------------------------------------------------------
	//! @brief	ꔭӎF[`Oݒ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadBombChargeParam()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/BombChargeParam.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( VillageDefine.m_BombChargeParam != null ) {
			VillageDefine.m_BombChargeParam = null;
		}
		// Layout: a count, then 2 ints per row.
		VillageDefine.m_BombChargeParam = new int[res.m_Count, 2];

		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			for ( int slash = 0; slash < 2; slash++ ) 
			{
				int datano;
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				VillageDefine.m_BombChargeParam[num, slash] = datano;
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	XLA_ɕtOݒǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadSkillAddParam()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponSkillAddPrice.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );

		if ( VillageDefine.m_SkillAddParam != null ) {
			VillageDefine.m_SkillAddParam = null;
		}
		// Layout: a count, then 3 ints per row.
		VillageDefine.m_SkillAddParam = new int[res.m_Count, 3];

		int counter = 4;
		for ( int num = 0; num < res.m_Count; num++ )
		{
			for ( int slash = 0; slash < 3; slash++ ) 
			{
				int datano;
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				VillageDefine.m_SkillAddParam[num, slash] = datano;
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ꔭ̔pOݒǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadWeaponSaleParam()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/WeaponSaleData.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		if ( VillageDefine.m_WeaponSaleParam != null ) {
			VillageDefine.m_WeaponSaleParam = null;
		}
		// Fixed 7 * 2 ints from offset 0, 56 bytes with no count.
		VillageDefine.m_WeaponSaleParam = new int[7, 2];

		int counter = 0;
		for ( int i = 0; i < 7; i++ )
		{
			for ( int j = 0; j < 2; j++ ) 
			{
				int datano;
				datano = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
				VillageDefine.m_WeaponSaleParam[i, j] = datano;
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	rbg̗p[^}{ǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadBattleParam1()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state = ResLoad.ContWwwBinaryLoad( ref res, "Param/BattleParam1.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		int counter = 0;
		{	// _֌WݒǂݍB
			// max is both the published TORCH_LEVEL_MAX and the last level index, so the table
			// holds levels 0 to max with 3 ints each. For example, max 10 gives 11 rows and a file
			// of 4 + 132 = 136 bytes.
			int max = (int)BitConverter.ToInt32( res.m_Bytes, counter );
			TorchLevelData.TORCH_LEVEL_MAX = max;
			counter += 4;

			if ( TorchLevelData.m_ListTbl != null ) {
				TorchLevelData.m_ListTbl = null;
			}
			TorchLevelData.m_ListTbl = new int[max + 1, 3];

			for ( int level = 0; level < max + 1; level++ ) {
				for ( int i = 0; i < 3; i++ ) {
					int data;
					data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
					TorchLevelData.m_ListTbl[level, i] = data;
					counter += 4;
				}
			}
		}
		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	rbg̗pJAj[V
	//---------------------------------------------------------------------------------
	static public void ContLoadBattleCamAnime()
	{
		string file_path;
		file_path = "3D/Animation/anim/cam/";
		//--------------------
		//J
		if ( ComBattle.CamAnimClipList != null ) {
			return;
		}

	    // 擾邩炲擾鞚陦颱pҖ
		int num;
	    int num_max = BattleCamera.m_camAnimTbl.Length;
	    // The list matches m_camAnimTbl in length and index. A null name leaves a null clip, and
	    // so does a loaded object that is not an AnimationClip, through the as cast.
	    ComBattle.CamAnimClipList = new AnimationClip[num_max];
		
	    // 뾗炰鴨韲鼎B{\[XŤܳB
	    for ( num = 0; num < num_max; num++ )
	    {
	        if ( BattleCamera.m_camAnimTbl[num] == null )
			{
				continue;
			}
			ComBattle.CamAnimClipList[num] = ResourceManager.Instance.Load(
				file_path + BattleCamera.m_camAnimTbl[num] ) as AnimationClip;
	    }
	}

	//---------------------------------------------------------------------------------
	//! @brief	xSsb̗pp[^ǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadSpiritTexUvData()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		int counter = 0;
		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/SpiritTexUvData.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		// m_Count reads the first int, but the loop also starts at offset 0, so the file is just a
		// run of records: an id and 10 ints, 44 bytes each.
		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		// 40RڂXs: λ񑩼
		while( counter < res.m_Bytes.Length ) {
			// oCgQ[^
			int id = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
			counter += 4;

			int i;
			// A linear search on slot 1, the spirit id written by SPIRIT_PARAM. The 10 ints go to
			// slots 3 to 12 of the first match.
			for ( i = 0; i < ParamCommon.Spirit.Length; i++ ) {
				// SpiritIDƂݍ킹
				if ( ParamCommon.Spirit[i].GetParam( 1 ) == id ) {
					// tgRIDTUj擾
					int j;
					int data;
					for ( j = 0; j < 10; j++ ) {
						data = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
						ParamCommon.Spirit[i].SetParam( 3 + j, data );
						counter += 4;
					}
					break;
				}
			}
			// An id with no matching spirit still has its 40 bytes of values skipped, so the next
			// record stays aligned.
			if ( i >= ParamCommon.Spirit.Length ) {	// v鈌Xs̃lǂݗ
				counter += 40;
			}
		}

		return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ݒlǂݍ
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContLoadOtherSettingsData()
	{
		ResourceInfo res = null;
		ResLoad.eDownloadStat state;

		int counter = 0;
		state = ResLoad.ContWwwBinaryLoad( ref res, "Param/OtherSettings.bytes", out m_WwwErrorMessage );
		if ( state == ResLoad.eDownloadStat.WAIT ) 
		{
			return eDownloadStat.WAIT;
		}
		else if ( state == ResLoad.eDownloadStat.FAILE )
		{
			return eDownloadStat.FAILE;
		}

		res.m_Count = ( int )BitConverter.ToInt32( res.m_Bytes, 0 );
		counter = 0;
		// Fixed 20 rows of 3 ints from offset 0, 240 bytes in all.
		OtherSettingsData.m_SettingParams = null;
		OtherSettingsData.m_SettingParams = new int[20][];
		for ( int i = 0; i < 20; i++ ) {
			OtherSettingsData.m_SettingParams[i] = new int[3];
			for ( int j = 0; j < 3; j++ ) {
				OtherSettingsData.m_SettingParams[i][j] = ( int )BitConverter.ToInt32( res.m_Bytes, counter );
				counter += 4;
			}
		}
		return eDownloadStat.COMP;
	}




	//---------------------------------------------------------------------------------
	//! @brief	ؕKȃwpêpfbNXôǂݍ
	//!     UserOrgListTutorial.bytes 6 
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContTutoUserOrgListLoad()
	{

	    int counter = 0;
	    TextAsset byte_txt;
	    
	    //------------ UserOrgListTutorial.bytes ---
	    byte_txt = ResLoad.ContBinaryLoad( "Param/UserOrgListTutorial");
	    // Local binary data. A missing file returns COMP without touching the tutorial tables.
	    if ( byte_txt == null ) {	// ݒ肪\ł
	        return eDownloadStat.COMP;
	    }

	    // byt擾
	    int num, num_max;

	    // Both tables get 6 rows, but only rows 0 to 3 are read, so rows 4 and 5 stay zero.
	    num_max = 6;
	    ParamCommon.UserOrgTutorial = new int[num_max, ( int )ParamCommon.UserOrgData.NUM];

	    // First table: 4 * UserOrgData.NUM ints. The skill table follows directly after it in the
	    // same bytes.
	    for ( num = 0; num < 4; num++ ) {

	        for ( int param = 0; param < ( int )ParamCommon.UserOrgData.NUM; param++ ) {

	            int data;
	            data =  ( int )BitConverter.ToInt32( byte_txt.bytes, counter );
	            counter += 4;

	            ParamCommon.UserOrgTutorial[num, param] = data;
	        }
	    }

	    ParamCommon.UserOrgTutoSkill = new int[num_max, ( int )ParamCommon.UserOrgData.NUM];
	    for ( num = 0; num < 4; num ++ ) {   
   	        for ( int param = 0; param < ( int )ParamCommon.UserOrgData.NUM; param++ ) {

	            int data;
	            data =  ( int )BitConverter.ToInt32( byte_txt.bytes, counter );
	            counter += 4;

	            ParamCommon.UserOrgTutoSkill[num, param] = data;
	        }
	    }

	    return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	ؕKȃwpȡpfbNXôǂݍ
	//!     CpuOrgListTutorial.bytes  2 
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContTutoCpuOrgListLoad()
	{
	    int counter = 0;
	    TextAsset byte_txt;
	    
	    //------------ CpuOrgListTutorial.bytes ---
	    byte_txt = ResLoad.ContBinaryLoad( "Param/CpuOrgListTutorial");
	    if ( byte_txt == null ) {	// ݒ肪\ł
	        return eDownloadStat.COMP;
	    }

	    //maxp
	    int num;
	    // Block count at offset 0. Each block is PARAM_ITEM_NUM ints, followed by 20 units of
	    // CpuOrgUnitParam.PARAM_ITEM_NUM ints each.
	    num =  ( int )BitConverter.ToInt32( byte_txt.bytes, counter );
	    counter += 4;

	    // A single object receives every block, so with more than one block the last block's
	    // values are what remain.
	    ParamCommon.CpuOrgTutorial = new CpuOrgListParam();
	    
	    // vf[^ǂݍ
	    for ( int i = 0; i < num; i++ ) {
	        for ( int param = 0; param < CpuOrgListParam.PARAM_ITEM_NUM; param++ ) {

	            int data;
	            data =  ( int )BitConverter.ToInt32( byte_txt.bytes, counter );
	            counter += 4;

	            ParamCommon.CpuOrgTutorial.SetParam( param, data );
	        }
	        
	        // ɒ݂̃f[^
	        for ( int j = 0; j < 20; j++ ) { //q20l
	            for ( int param = 0; param < CpuOrgUnitParam.PARAM_ITEM_NUM; param++ ) {
	            
                    int data;
	                data =  ( int )BitConverter.ToInt32( byte_txt.bytes, counter );
	                counter += 4;
	    
	                ParamCommon.CpuOrgTutorial.GetUnit( j ).SetParam( param, data );
	            }
	        }
	    }
	    
	    return eDownloadStat.COMP;
	}

	//---------------------------------------------------------------------------------
	//! @brief	eNX`ID̓XV
	//! @return	CN[h(ROMɂ݂)
	//---------------------------------------------------------------------------------
	static public eDownloadStat ContImageIdPauserLoad()
	{
		// Returns FAILE while the parser instance does not exist, which sends the step into the
		// retry path.
		if ( ImageIdPurser.Instance == null ) {
			return eDownloadStat.FAILE;
		}

		// InitUpdate returning true counts as still working, and false counts as finished.
		if ( ImageIdPurser.Instance.InitUpdate() == true )
		{
			return eDownloadStat.WAIT;
		}

		return eDownloadStat.COMP;
	}
}
