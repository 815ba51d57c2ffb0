/*
 * Runs the title screen's install sequence as a step machine that the owner advances by calling
 * ContMain repeatedly, presumably once per frame. Each call applies the requested step and runs
 * it, and it carries on into the next step only when that step finished on the same call. Step
 * helpers request the next step by incrementing m_StepReq, or send the machine to FAILE. Progress
 * goes out through InstallPer and through fields on the TitleMain owner. The asset-clear step runs
 * its own nested sub-step machine with a confirmation window.
 */
using System;
using UnityEngine;

public class TitleInstall
{
	/// <summary>
	/// Holds the owner so later steps can drive its sound and write its install progress fields,
	/// then arms the first step.
	/// </summary>
	public TitleInstall(TitleMain parent)
	{
		this.m_Main = parent;
		this.InitStart();
	}

	public TitleInstall.eStep Step
	{
		get
		{
			return this.m_Step;
		}
	}

	public TitleInstall.eAssetClearStep AssetClearStep
	{
		get
		{
			return this.m_AssetClearStep;
		}
	}

	public int InstallPer
	{
		get
		{
			return this.m_InstallPer;
		}
	}

	public int AssetPer
	{
		get
		{
			return this.m_AssetPer;
		}
	}

	/// <summary>
	/// Returns -1 while work remains, 0 once COMP is reached and 1 on failure. error_type is only
	/// written by the parameter-data step. Steps that finish on this call use continue, so several
	/// quick steps can run in one call.
	/// </summary>
	public int ContMain(ref TitleMain.eInstErrorType error_type)
	{
		for (;;)
		{
			// A changed request takes effect here, and m_CntStep is reset to -1. After the count
			// step below, the new step's first pass sees 0, which the helpers test to do their
			// one-time setup.
			if (this.m_Step != this.m_StepReq)
			{
				this.m_StepOld = this.m_Step;
				this.m_Step = this.m_StepReq;
				this.m_CntStep = -1;
			}
			Utility.AddCount(ref this.m_CntStep, 1);
			switch (this.m_Step)
			{
			case TitleInstall.eStep.INIT_START:
				this.m_InstallPer = 0;
				this.m_AssetCancel = false;
				this.m_StepReq += 1;
				ComUpdate.Instance.SetAutoSleep(false);
				return -1;
			case TitleInstall.eStep.LOAD_ASSETLIST:
				if (!this.ContLoadAssetList())
				{
					this.m_InstallPer = 2;
					return -1;
				}
				continue;
			case TitleInstall.eStep.LOAD_BGM:
				if (!this.ContBgmLoad())
				{
					this.m_InstallPer = 5;
					return -1;
				}
				continue;
			case TitleInstall.eStep.LOAD_PARAM_DATA:
			{
				int per = 0;
				if (!this.ContLoadParamData(ref per, ref error_type))
				{
					// Maps the loader's 0..100 onto overall 10..70; for example, per 50 gives 10 +
					// 50*60/100 = 40.
					this.m_InstallPer = 10 + per * 60 / 100;
					return -1;
				}
				continue;
			}
			case TitleInstall.eStep.CONT_ASSET_CLEAR:
				// This returns -1 even after the clear finishes, so the next step starts on the
				// following call.
				if (this.ContAssetClear())
				{
					this.m_StepReq += 1;
				}
				this.m_InstallPer = 72;
				return -1;
			case TitleInstall.eStep.LOAD_ASSET_DATA:
				// The owner gets the per-file percentage while downloads run. Values of 100 and
				// 101 both mean this call left the file loop and are shown to the owner as -1.
				this.m_Main.InstallPer = this.ContLoadAssetData();
				if (this.m_Main.InstallPer >= 100)
				{
					this.m_Main.InstallPer = -1;
				}
				this.m_InstallPer = 75;
				return -1;
			case TitleInstall.eStep.LOAD_DRAMA_DATA:
				this.m_Main.InstallPer = -1;
				if (!this.ContLoadDramaData())
				{
					this.m_InstallPer = 80;
					return -1;
				}
				continue;
			case TitleInstall.eStep.LOAD_BATTLE_CACHE:
				this.m_Main.InstallPer = -1;
				if (!this.ContLoadBattleCache())
				{
					this.m_InstallPer = 85;
					return -1;
				}
				continue;
			case TitleInstall.eStep.LOAD_BATTLE_ANIME_DATA:
				this.m_Main.InstallPer = -1;
				if (!this.ContLoadBattleAnimeData())
				{
					this.m_InstallPer = 90;
					return -1;
				}
				continue;
			case TitleInstall.eStep.INIT_EFFECT_DATA:
				this.m_InstallPer = 95;
				// Low-texture devices skip the battle effect bundle load entirely.
				if (ComUpdate.Instance.LowTextureFg)
				{
					this.m_StepReq += 1;
					continue;
				}
				if (ComLoad.ContEffectAssetBundleLoad(ParamEffectList.eLoadType.BATTLE_DEF))
				{
					ComLoad.BtlEffLoadFg = true;
					this.m_InstallPer = 97;
					this.m_StepReq += 1;
					continue;
				}
				return -1;
			case TitleInstall.eStep.COMP:
				ComUpdate.Instance.SetAutoSleep(true);
				this.m_InstallPer = 100;
				return 0;
			case TitleInstall.eStep.FAILE:
				ComUpdate.Instance.SetAutoSleep(true);
				// Re-requests the step that failed, so the next ContMain call retries it from its
				// first pass, one-time setup included.
				this.m_StepReq = this.m_StepOld;
				return 1;
			}
			return -1;
		}
	}

	/// <summary>
	/// Resets only the two step fields. The asset indices, counters and cancel flag keep their
	/// values.
	/// </summary>
	public void InitStart()
	{
		this.m_Step = TitleInstall.eStep.INIT_START;
		this.m_StepReq = TitleInstall.eStep.INIT_START;
	}

	private bool ContLoadAssetList()
	{
		AssetBundleData.eDownloadStat stat = AssetBundleData.ContDownloadList(false);
		// Both the plain and the new-list completion results advance. Any other result than FAILE
		// just keeps waiting.
		if (stat == AssetBundleData.eDownloadStat.COMP || stat == AssetBundleData.eDownloadStat.COMP_NEW)
		{
			this.m_StepReq += 1;
			return true;
		}
		if (stat == AssetBundleData.eDownloadStat.FAILE)
		{
			this.m_StepReq = TitleInstall.eStep.FAILE;
		}
		return false;
	}

	private bool ContBgmLoad()
	{
		// BGM start is requested only on the step's first pass. The step advances right away
		// without waiting for playback.
		if (this.m_CntStep == 0)
		{
			this.m_Main.Sound.InitBgmStart();
		}
		this.m_StepReq += 1;
		return true;
	}

	private bool ContLoadParamData(ref int per, ref TitleMain.eInstErrorType error_type)
	{
		per = ComLoad.ContParamDataLoad();
		if (per != -1)
		{
			if (per == 100)
			{
				this.m_StepReq += 1;
				return true;
			}
		}
		else
		{
			// A message containing one of the known missing-file texts marks the error as
			// FILE_NONE. Any other failure leaves error_type as the caller passed it.
			if (ComLoad.WwwErrorMessage != null)
			{
				for (int i = 0; i < this.m_WwwErrorMessageB.Length; i++)
				{
					int index = ComLoad.WwwErrorMessage.IndexOf(this.m_WwwErrorMessageB[i]);
					if (index >= 0)
					{
						error_type = TitleMain.eInstErrorType.FILE_NONE;
						break;
					}
				}
			}
			this.m_StepReq = TitleInstall.eStep.FAILE;
		}
		return false;
	}

	private bool ContAssetClear()
	{
		long occupied = 0L;
		int occupiedMb = 0;
		int thresholdMb = OtherSettingsData.m_SettingParams[3][1];
		// Occupied cache size is measured only on the first frame of this step, so the threshold
		// check below applies only on that frame and no longer returns early on later frames.
		if (this.m_CntStep == 0)
		{
			this.m_AssetClearStartFg = false;
			if (thresholdMb > 0)
			{
				occupied = UnityEngine.Caching.spaceOccupied;
				occupiedMb = (int)(occupied / 1048576L);
			}
			this.m_AssetClearStep = TitleInstall.eAssetClearStep.INIT_BEFORE;
			this.m_AssetClearStepReq = TitleInstall.eAssetClearStep.INIT_START;
		}
		// A zero in the first setting value turns the cache-clear check off completely.
		if (OtherSettingsData.m_SettingParams[3][0] == 0)
		{
			return true;
		}
		if (this.m_CntStep == 0 && thresholdMb > 0 && occupiedMb < thresholdMb)
		{
			return true;
		}
		// Once the stored clear version has caught up with the list version, the step is skipped.
		// m_AssetClearStartFg keeps this from ending a prompt that is already in progress after
		// the version is saved.
		if (ComOption.AssetsAllClearVerNo >= AssetBundleData.ListAssetAllVerNo && !this.m_AssetClearStartFg)
		{
			return true;
		}
		// On a newly made save, the current version is recorded as already cleared and nothing is
		// prompted.
		if (ComOption.NewSaveMakeFg)
		{
			ComOption.AssetsAllClearVerNo = AssetBundleData.ListAssetAllVerNo;
			ComOption.ContSave();
			return true;
		}
		if (this.m_AssetClearStep != this.m_AssetClearStepReq)
		{
			this.m_AssetClearStep = this.m_AssetClearStepReq;
			this.m_CntAssetClearStep = -1;
		}
		Utility.AddCount(ref this.m_CntAssetClearStep, 1);
		// The switch reads the requested sub-step, so each branch acts in the same call that
		// requested it.
		switch (this.m_AssetClearStepReq)
		{
		case TitleInstall.eAssetClearStep.INIT_START:
			this.m_AssetClearStartFg = true;
			this.m_AssetClearStepReq += 1;
			break;
		case TitleInstall.eAssetClearStep.INIT_OPEN_WINDOW:
			ComAlart.SetNormalSWindowYesNo(0x23, new object[0]);
			this.m_AssetClearStepReq += 1;
			break;
		case TitleInstall.eAssetClearStep.WAIT_OPEN_WINDOW:
		{
			ComAlart.eButton inputButton = ComAlart.GetInputButton();
			if (inputButton != ComAlart.eButton.DECIDE)
			{
				if (inputButton == ComAlart.eButton.CANCEL)
				{
					this.m_AssetClearStepReq = TitleInstall.eAssetClearStep.COMP;
				}
			}
			else
			{
				this.m_AssetClearStepReq += 1;
			}
			// Both answers record the current list version and save, so the prompt is not shown
			// again for this version.
			if (this.m_AssetClearStepReq != TitleInstall.eAssetClearStep.WAIT_OPEN_WINDOW)
			{
				ComOption.AssetsAllClearVerNo = AssetBundleData.ListAssetAllVerNo;
				ComOption.ContSave();
			}
			break;
		}
		case TitleInstall.eAssetClearStep.WAIT_CLEAR:
			// Reached only after DECIDE. CANCEL goes straight to COMP.
			UnityEngine.Caching.CleanCache();
			this.m_AssetClearStepReq += 1;
			break;
		case TitleInstall.eAssetClearStep.COMP:
			// Zeroing the stored download version lets ContLoadAssetData's version comparison pass
			// whenever LastAssetsVer is above zero. The sub-step is rearmed for a later run.
			ComOption.TitleDownloadAssetVer = 0;
			this.m_AssetClearStepReq = TitleInstall.eAssetClearStep.INIT_START;
			return true;
		}
		return false;
	}

	private bool ContLoadDramaData()
	{
		// Drama resources are initialised once, and their load state is polled on each later call.
		if (this.m_CntStep == 0)
		{
			nsDRAMA.ComResource.Init();
		}
		nsDRAMA.ComLoadBase.EnLOAD_STATE loadState = nsDRAMA.ComResource.GetLoadState();
		if (loadState != nsDRAMA.ComLoadBase.EnLOAD_STATE.COMP)
		{
			if (loadState == nsDRAMA.ComLoadBase.EnLOAD_STATE.INIT_ERR || loadState == nsDRAMA.ComLoadBase.EnLOAD_STATE.LOAD_ERR)
			{
				this.m_StepReq = TitleInstall.eStep.FAILE;
			}
		}
		else
		{
			this.m_StepReq += 1;
			return true;
		}
		return false;
	}

	private bool ContLoadBattleCache()
	{
		// The first pass loads the listed layouts and objects into their caches and skips any
		// entry that fails to load. The second pass only requests the next step, so the step spans
		// at least two calls.
		if (this.m_CntStep == 0)
		{
			string[] layoutPaths = new string[]
			{
				"Layout/layout/battle/battle_base_layout",
				"Layout/layout/battle/battle_arena_layout",
				"Layout/layout/battle/total_dm_0_layout",
				"Layout/layout/battle/total_dm_1_layout",
				"Layout/layout/battle/total_dm_2_layout",
				"Layout/layout/battle/battle_skil_cut_off_layout",
				"Layout/layout/battle/battle_skil_cut_on_layout",
				"Layout/layout/battle/battle_skil_pnl_off_layout",
				"Layout/layout/battle/battle_skil_pnl_on_layout",
				"Layout/layout/battle/battle_sub_skil_btn_esc_layout",
				"Layout/layout/battle/battle_sub_skil_btn_close_layout",
				"Layout/layout/battle/battle_sub_panel1_layout",
				"Layout/layout/battle/battle_sub_panel2_layout",
				"Layout/layout/battle/battle_sub_panel3_layout",
				"Layout/layout/battle/battle_sub_panel4_layout",
				"Layout/layout/battle/battle_sub_panel_aigis_layout",
				"Layout/layout/battle/battle_sub_panel_chr_layout",
				"Layout/layout/battle/battle_sub_corps_time_layout",
				"Layout/layout/battle/battle_box_achieve_on_layout",
				"Layout/layout/battle/battle_box_achieve_off_layout",
				"Layout/layout/battle/battle_sub_panel_sub_layout",
				"Layout/layout/battle/battle_notice_off_layout",
				"Layout/layout/battle/battle_notice_on_layout"
			};
			for (int i = 0; i < layoutPaths.Length; i++)
			{
				TextAsset textAsset = UnityTool.Resources_Load(layoutPaths[i]) as TextAsset;
				if (textAsset != null && textAsset.text != null)
				{
					Layout.AddXmlDataCache(layoutPaths[i], textAsset.text);
				}
			}
			string[] objectPaths = new string[]
			{
				"3D/Effect/shadow/ef_shadow_01",
				"3D/RenderTexture/rt_hp/rt_hp",
				"3D/RenderTexture/rt_hp/rt_hp_e",
				"3D/RenderTexture/rt_select/rt_select",
				"3D/RenderTexture/rt_select/rt_select_e"
			};
			for (int j = 0; j < objectPaths.Length; j++)
			{
				UnityEngine.Object obj = UnityTool.Resources_Load(objectPaths[j]);
				if (obj != null)
				{
					BattleDefine.AddBattleObjectCache(objectPaths[j], obj);
				}
			}
		}
		else
		{
			this.m_StepReq += 1;
		}
		return false;
	}

	private bool ContLoadBattleAnimeData()
	{
		// If motions were already loaded earlier, the read is skipped.
		if (ComBattle.MotionLoadFg)
		{
			this.m_StepReq += 1;
			return true;
		}
		int deviceMode = 0;
		if (ComUpdate.Instance.LowTextureFg)
		{
			// A device mode of 1 selects the low-texture variant of the animation bundle.
			deviceMode = 1;
		}
		int state = AssetBundleData.ContReadReq(AssetBundleDef.eKind.MOD_ANIME, deviceMode, true);
		if (state != 1)
		{
			// States 2 and 3 count as failure. Any other state than 1 keeps waiting.
			if (state == 2 || state == 3)
			{
				this.m_StepReq = TitleInstall.eStep.FAILE;
			}
		}
		else
		{
			this.m_StepReq += 1;
			ComBattle.MotionLoadFg = true;
			return true;
		}
		return false;
	}

	private int ContLoadAssetData()
	{
		int per = 0;
		this.m_Main.InstallFileNum = this.m_AssetFileNum;
		this.m_Main.InstallFileMax = AssetBundleData.InstallFileNum;
		// The file loop runs only when the latest asset version is newer than the stored one and
		// no earlier error cancelled it.
		if (!this.m_AssetCancel && ComOption.LastAssetsVer > ComOption.TitleDownloadAssetVer)
		{
			for (;;)
			{
				// A negative m_AssetNo2 means no file is in progress. The scan then moves on from
				// the last list index to the next entry that GetInstallFgFromDataNo reports as
				// needing install.
				if (this.m_AssetNo2 < 0)
				{
					this.m_AssetNo1++;
					while (this.m_AssetNo1 < AssetBundleData.ListAssetFileNum)
					{
						int installFgFromDataNo = AssetBundleData.GetInstallFgFromDataNo(this.m_AssetNo1);
						if (installFgFromDataNo >= 0)
						{
							this.m_AssetNo2 = installFgFromDataNo;
							this.m_AssetFileNum++;
							break;
						}
						this.m_AssetNo1++;
					}
				}
				// The +1 keeps the divisor above zero. For example, 3 files reached of 9 gives
				// 300/10 = 30.
				per = this.m_AssetFileNum * 100 / (AssetBundleData.InstallFileNum + 1);
				if (this.m_AssetNo2 < 0)
				{
					break;
				}
				int state = AssetBundleData.ContReadReq(this.m_AssetNo2, false, true);
				this.m_AssetPer = AssetBundleData.GetReadAssetPer();
				switch (state)
				{
				case 1:
					// When a file is read, its data is marked and the scan resumes. State 2
					// resumes the scan without marking.
					AssetBundleData.SetDeleteData(this.m_AssetNo2, false, false);
					this.m_AssetNo2 = -2;
					this.m_AssetPer = 100;
					continue;
				case 2:
					this.m_AssetNo2 = -2;
					continue;
				case 3:
					// A read error within the first two files shows the download error page. Later
					// errors cancel the rest of the downloads but still let the flash data
					// initialise.
					if (this.m_AssetFileNum <= 2)
					{
						SceneGame.SetErrorPage(eErrorType.DOWNLOAD_ERROR, 0, string.Empty, true);
						return per;
					}
					this.m_AssetCancel = true;
					break;
				default:
					return per;
				}
				break;
			}
		}
		// Returns 100 and stays in this step until the 2D flash data reports it is ready.
		if (!ComDisp2DMain.Instance.InitFlashData2())
		{
			return 100;
		}
		// The stored version is updated only when every file was attempted, so a cancelled run is
		// retried on a later start.
		if (!this.m_AssetCancel)
		{
			ComOption.SetTitleDownloadAssetVersion(ComOption.LastAssetsVer);
		}
		this.m_StepReq += 1;
		return 101;
	}

	private TitleMain m_Main;

	private TitleInstall.eStep m_Step;

	/// <summary>
	/// The requested step, which ContMain copies into m_Step at the start of its next loop pass.
	/// </summary>
	private TitleInstall.eStep m_StepReq;

	/// <summary>
	/// The step that ran before the last change. After a switch to FAILE, this is the step that
	/// failed.
	/// </summary>
	private TitleInstall.eStep m_StepOld;

	private TitleInstall.eAssetClearStep m_AssetClearStep;

	private TitleInstall.eAssetClearStep m_AssetClearStepReq = TitleInstall.eAssetClearStep.INIT_START;

	/// <summary>
	/// The number of passes made in the current step, starting at 0 on the first pass.
	/// </summary>
	private int m_CntStep;

	private int m_InstallPer;

	private int m_AssetFileNum;

	private int m_AssetPer;

	private int m_CntAssetClearStep;

	/// <summary>
	/// The last asset-list index scanned. It starts at -1 so the first scan begins at index 0.
	/// </summary>
	private int m_AssetNo1 = -1;

	/// <summary>
	/// The install entry now being read. Negative values mean none is in progress and the next one
	/// must be looked up.
	/// </summary>
	private int m_AssetNo2 = -2;

	private bool m_AssetCancel;

	private bool m_AssetClearStartFg;

	/// <summary>
	/// Substrings of loader error text that identify a missing file rather than some other network
	/// failure.
	/// </summary>
	private string[] m_WwwErrorMessageB = new string[]
	{
		"404 Not Found",
		"Couldn't open file"
	};

	public enum eStep
	{
		INIT_START,
		LOAD_ASSETLIST,
		LOAD_BGM,
		LOAD_PARAM_DATA,
		CONT_ASSET_CLEAR,
		LOAD_ASSET_DATA,
		LOAD_DRAMA_DATA,
		LOAD_BATTLE_CACHE,
		LOAD_BATTLE_ANIME_DATA,
		INIT_EFFECT_DATA,
		COMP,
		FAILE,
		NUM
	}

	public enum eAssetClearStep
	{
		INIT_BEFORE,
		INIT_START,
		INIT_OPEN_WINDOW,
		WAIT_OPEN_WINDOW,
		WAIT_CLEAR,
		COMP,
		NUM
	}

	private const int ASSET_FILE_NEED_NUM = 2;
}
