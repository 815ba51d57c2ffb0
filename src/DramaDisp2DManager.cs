/*
 * Runs the 2D presentation of a drama scene. It owns the talk, text, info, skip and log windows,
 * plus backgrounds and sprites keyed by script label, and all of them share one
 * Layout2TouchManager. A step machine drives the lifecycle: InitStart loads the bundles registered
 * by SetDataReferenceItem and then moves to MAIN, SetReset clears scene content but stays enabled,
 * and SetFinish tears everything down and releases the bundle references. ContMain must be called
 * once per frame. It first applies a pending step request, runs the current step, then updates and
 * draws backgrounds, sprites and windows, and finally updates touch. Talk messages go into a
 * capped log, newest first, which the LOG_WINDOW step shows after loading the log window's own
 * bundle.
 */
using System.Collections.Generic;
using UnityEngine;

public class DramaDisp2DManager
{
	/// <summary>
	/// Cap on message log entries; SetLogData enforces the same limit of 50.
	/// </summary>
	private const int MESSGE_LOG_MAX = 50;

	/// <summary>
	/// Targets for PlayShake. ALL covers every background, every sprite and the talk window.
	/// BG_CHARA shakes backgrounds like BG but passes true as the last SetShake argument.
	/// </summary>
	public enum eSHAKE_TYPE
	{
		ALL = 0,
		BG = 1,
		BG_CHARA = 2,
		CHARA = 3,
		TALK = 4
	}

	/// <summary>
	/// Steps run by ContMain. NONE means not initialized or already finished, and nothing runs for
	/// it; NUM is a count and is never run.
	/// </summary>
	private enum eSTEP
	{
		NONE = 0,
		INIT = 1,
		EXIT = 2,
		RESET = 3,
		MAIN = 4,
		LOG_WINDOW = 5,
		NUM = 6
	}

	/// <summary>
	/// Flash texture bundles registered for this manager by SetDataReferenceItem, before each
	/// window adds its own.
	/// </summary>
	private static string[] m_FlashTexList = new string[1] { "kaiwa_p1_swf_pack" };

	private Render2DManager.eLayer m_DrawLayer;

	private Layout2TouchManager m_TouchManager;

	private DramaDisp2DInfoWindow m_InfoWindow;

	private DramaDisp2DTalkWindow m_TalkWindow;

	private DramaDisp2DTextWindow m_TextWindow;

	private DramaDisp2DSkipWindow m_SkipWindow;

	private DramaDisp2DLogWindow m_LogWindow;

	/// <summary>
	/// Backgrounds keyed by script label; each entry added by LoadBG is also placed in
	/// m_UpdateBgList, which sets the per-frame update order.
	/// </summary>
	private Dictionary<string, DramaDisp2DBG> m_BgList;

	/// <summary>
	/// Sprites keyed by label; each entry is also in m_RefSpriteList, which ContMain walks every
	/// frame.
	/// </summary>
	private Dictionary<string, DramaDisp2DSprite> m_SpriteList;

	/// <summary>
	/// Colors recorded by SetColorChara2D and reapplied every MAIN frame by StepMain. Its keys also
	/// decide which sprites the null-label forms of SetColorChara2D and SetDispChara2D touch.
	/// </summary>
	private Dictionary<string, Color> m_SprColList;

	private List<DramaDisp2DBG> m_UpdateBgList;

	private List<DramaDisp2DSprite> m_RefSpriteList;

	/// <summary>
	/// Reference unit for the main bundles, alive from INIT until exit.
	/// </summary>
	private ComReferenceItemUnitLayout2 m_RefItemData;

	/// <summary>
	/// Reference unit for the log window bundles; it exists only while the log window step has them
	/// loaded.
	/// </summary>
	private ComReferenceItemUnitLayout2 m_RefItemData4Log;

	private bool m_Enable;

	/// <summary>
	/// Step currently running; ContMain replaces it with m_StepReq when they differ, so a request
	/// made during a frame takes effect on the next ContMain.
	/// </summary>
	private eSTEP m_Step;

	private eSTEP m_StepReq;

	/// <summary>
	/// Frames spent in the current step. It starts at -1 so the increment at the top of ContMain
	/// gives 0 on the first frame, which IsFirstStep detects.
	/// </summary>
	private int m_StepCnt = -1;

	/// <summary>
	/// Sub-state inside INIT and LOG_WINDOW, reset to 0 on their first frame.
	/// </summary>
	private int m_StepSub;

	private bool m_ReqInitFlg;

	private bool m_ReqFinishFlg;

	private bool m_ReqResetFlg;

	/// <summary>
	/// Passed unchanged to the windows each frame and negated to backgrounds and sprites.
	/// </summary>
	private bool m_Visible;

	private List<string> m_MessageLog;

	public bool Enable
	{
		get
		{
			return m_Enable;
		}
	}

	private bool IsFirstStep
	{
		get
		{
			return m_StepCnt == 0;
		}
	}

	public bool Visible
	{
		get
		{
			return m_Visible;
		}
	}

	/// <summary>
	/// Copy of the log, newest first, or null when the log is empty; the log window receives this
	/// value, so callers must accept null.
	/// </summary>
	public string[] MessageLogList
	{
		get
		{
			if (m_MessageLog.Count > 0)
			{
				return m_MessageLog.ToArray();
			}
			return null;
		}
	}

	/// <summary>
	/// The log and skip windows use the layer two above m_DrawLayer; everything else uses
	/// m_DrawLayer itself.
	/// </summary>
	public DramaDisp2DManager(Render2DManager.eLayer layer)
	{
		m_DrawLayer = layer;
		m_TouchManager = new Layout2TouchManager();
		m_TouchManager.Enable = true;
		m_TalkWindow = new DramaDisp2DTalkWindow(m_TouchManager, m_DrawLayer);
		m_TextWindow = new DramaDisp2DTextWindow(m_TouchManager, m_DrawLayer);
		m_InfoWindow = new DramaDisp2DInfoWindow(m_TouchManager, m_DrawLayer);
		m_LogWindow = new DramaDisp2DLogWindow(m_TouchManager, m_DrawLayer + 2);
		m_SkipWindow = new DramaDisp2DSkipWindow(m_TouchManager, m_DrawLayer + 2);
		m_BgList = new Dictionary<string, DramaDisp2DBG>();
		m_SpriteList = new Dictionary<string, DramaDisp2DSprite>();
		m_SprColList = new Dictionary<string, Color>();
		m_UpdateBgList = new List<DramaDisp2DBG>();
		m_RefSpriteList = new List<DramaDisp2DSprite>();
		m_MessageLog = new List<string>();
	}

	/// <summary>
	/// Static, so a caller can register this manager's bundles into any reference unit. The log
	/// window's bundles are left out; StepLogWindow loads them separately.
	/// </summary>
	public static void SetDataReferenceItem(ComReferenceItemUnitLayout2 data)
	{
		for (int i = 0; i < m_FlashTexList.Length; i++)
		{
			data.Add(m_FlashTexList[i], DataReferenceItem.Type.AssetBundle_FlashTexture);
		}
		DramaDisp2DTalkWindow.SetDataReferenceItem(data);
		DramaDisp2DTextWindow.SetDataReferenceItem(data);
		DramaDisp2DInfoWindow.SetDataReferenceItem(data);
		DramaDisp2DSkipWindow.SetDataReferenceItem(data);
	}

	/// <summary>
	/// Releases touch and the windows, then nulls every field. ContMain and most other members
	/// dereference these fields, so this must be the last call made on the instance. LogListClear
	/// is the one member that rebuilds its list.
	/// </summary>
	public void ContChangeScene()
	{
		m_TouchManager.Release();
		m_InfoWindow.ContChangeScene();
		m_TalkWindow.ContChangeScene();
		m_TextWindow.ContChangeScene();
		m_SkipWindow.ContChangeScene();
		m_LogWindow.ContChangeScene();
		m_RefItemData = null;
		m_RefItemData4Log = null;
		m_MessageLog = null;
		m_TouchManager = null;
		m_InfoWindow = null;
		m_TalkWindow = null;
		m_TextWindow = null;
		m_LogWindow = null;
		m_SkipWindow = null;
		m_BgList = null;
		m_SpriteList = null;
		m_SprColList = null;
		m_UpdateBgList = null;
		m_RefSpriteList = null;
	}

	/// <summary>
	/// Per-frame driver; the step runs before the parts, so setup done in a step is seen by them in
	/// the same frame.
	/// </summary>
	public void ContMain()
	{
		if (m_Step != m_StepReq)
		{
			m_Step = m_StepReq;
			m_StepCnt = -1;
		}
		// After a change the counter goes from -1 to 0 here, so the new step sees IsFirstStep on
		// its first frame.
		Utility.AddCount(ref m_StepCnt, 1);
		switch (m_Step)
		{
		case eSTEP.INIT:
			StepInit();
			break;
		case eSTEP.EXIT:
			StepExit();
			break;
		case eSTEP.RESET:
			StepReset();
			break;
		case eSTEP.MAIN:
			StepMain();
			break;
		case eSTEP.LOG_WINDOW:
			StepLogWindow();
			break;
		}
		// The touch check list is cleared before every part runs; m_TouchManager.Update then runs
		// last, after all of them.
		m_TouchManager.TouchCheckListClear();
		for (int i = 0; i < m_UpdateBgList.Count; i++)
		{
			// Backgrounds and sprites receive the negation of m_Visible, unlike the windows below.
			m_UpdateBgList[i].ContMain(!m_Visible);
			m_UpdateBgList[i].ContDraw(!m_Visible);
		}
		for (int j = 0; j < m_RefSpriteList.Count; j++)
		{
			m_RefSpriteList[j].ContMain(!m_Visible);
		}
		m_InfoWindow.ContMain(m_Visible);
		m_InfoWindow.ContDraw(m_Visible);
		m_TextWindow.ContMain(m_Visible);
		m_TextWindow.ContDraw(m_Visible);
		m_TalkWindow.ContMain(m_Visible);
		m_TalkWindow.ContDraw(m_Visible);
		m_LogWindow.ContMain(m_Visible);
		m_LogWindow.ContDraw(m_Visible);
		m_SkipWindow.ContMain(m_Visible);
		m_SkipWindow.ContDraw(m_Visible);
		m_TouchManager.Update();
	}

	public void ContGuiMain()
	{
	}

	/// <summary>
	/// Runs the first INIT frame right away; loading then continues through ContMain until
	/// IsInitEnd turns true. Calls made while already enabled are ignored.
	/// </summary>
	public void InitStart()
	{
		if (!Enable)
		{
			m_Step = eSTEP.INIT;
			m_StepReq = eSTEP.INIT;
			m_StepCnt = 0;
			StepInit();
		}
	}

	public bool IsInitEnd()
	{
		return Enable;
	}

	/// <summary>
	/// Teardown finishes within this call, so IsFinishEnd is true as soon as it returns. Does
	/// nothing when not enabled.
	/// </summary>
	public void SetFinish()
	{
		if (Enable)
		{
			m_Step = eSTEP.EXIT;
			m_StepReq = eSTEP.EXIT;
			m_StepCnt = 0;
			StepExit();
		}
	}

	public bool IsFinishEnd()
	{
		return !Enable;
	}

	/// <summary>
	/// Reset also finishes within this call and leaves the manager enabled in MAIN.
	/// </summary>
	public void SetReset()
	{
		if (Enable)
		{
			m_Step = eSTEP.RESET;
			m_StepReq = eSTEP.RESET;
			m_StepCnt = 0;
			StepReset();
		}
	}

	/// <summary>
	/// Also true when the manager was never initialized or has already finished, because the step
	/// is then NONE.
	/// </summary>
	public bool IsResetEnd()
	{
		if (m_Step == eSTEP.NONE)
		{
			return true;
		}
		return Enable;
	}

	/// <summary>
	/// On sub-step 0 it builds the reference unit and starts the bundle load. On sub-step 1 it
	/// polls every frame until the load completes, then starts every window except the log window,
	/// sets Enable and requests MAIN.
	/// </summary>
	private void StepInit()
	{
		if (IsFirstStep)
		{
			m_StepSub = 0;
		}
		if (m_StepSub == 0)
		{
			// The unit is labelled with ToString(), which gives the type name because the class
			// does not override it.
			m_RefItemData = new ComReferenceItemUnitLayout2(ToString());
			SetDataReferenceItem(m_RefItemData);
			m_RefItemData.AddRefItem();
			DataReferenceCounter.StartReference(m_RefItemData.DataReferenceItem);
			m_RefItemData.DataReferenceItem.LoadAssetBundle_Start();
			m_StepSub++;
		}
		else if (m_StepSub == 1 && m_RefItemData.DataReferenceItem.LoadAssetBundle_Update())
		{
			m_InfoWindow.InitStart();
			m_TextWindow.InitStart();
			m_TalkWindow.InitStart();
			m_SkipWindow.InitStart();
			m_ReqResetFlg = false;
			m_ReqFinishFlg = false;
			m_Enable = true;
			m_StepReq = eSTEP.MAIN;
		}
	}

	/// <summary>
	/// Finishes sprites, then backgrounds, then every window before clearing the collections. The
	/// log bundle reference is ended without an unload. The main reference is ended and followed by
	/// one unload of unreferenced VillageDefault data. Leaves the step at NONE with Enable false.
	/// </summary>
	private void StepExit()
	{
		foreach (DramaDisp2DSprite value in m_SpriteList.Values)
		{
			value.SetFinish();
		}
		foreach (DramaDisp2DBG value2 in m_BgList.Values)
		{
			value2.SetFinish();
		}
		m_InfoWindow.SetFinish();
		m_TalkWindow.SetFinish();
		m_TextWindow.SetFinish();
		m_SkipWindow.SetFinish();
		m_LogWindow.SetFinish();
		m_RefSpriteList.Clear();
		m_UpdateBgList.Clear();
		m_SprColList.Clear();
		m_SpriteList.Clear();
		m_BgList.Clear();
		if (m_RefItemData4Log != null)
		{
			if (m_RefItemData4Log.DataReferenceItem != null)
			{
				DataReferenceCounter.EndReference(m_RefItemData4Log.DataReferenceItem);
			}
			m_RefItemData4Log.DataReferenceItem = null;
		}
		if (m_RefItemData != null)
		{
			if (m_RefItemData.DataReferenceItem != null)
			{
				DataReferenceCounter.EndReference(m_RefItemData.DataReferenceItem);
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
			}
			m_RefItemData = null;
		}
		m_Step = eSTEP.NONE;
		m_StepReq = eSTEP.NONE;
		m_StepSub = 0;
		m_StepCnt = -1;
		m_ReqInitFlg = false;
		m_ReqResetFlg = false;
		m_Enable = false;
	}

	/// <summary>
	/// Hides the windows instantly with time 0, finishes all scene content and releases the log
	/// bundle. It keeps the main bundle, the windows and the message log, and returns to MAIN with
	/// Enable true.
	/// </summary>
	private void StepReset()
	{
		// Stops shakes on all backgrounds, sprites and the talk window before they are finished.
		StopShake(eSHAKE_TYPE.ALL);
		m_TalkWindow.SetWindowOff(0f);
		m_TextWindow.SetWindowOff(0f);
		m_InfoWindow.SetWindowClose(0f);
		m_LogWindow.SetWindowClose(0f);
		m_SkipWindow.SetButtonDisp(DramaDisp2DSkipWindow.eBUTTON.SKIP, nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		foreach (DramaDisp2DSprite value in m_SpriteList.Values)
		{
			value.SetFinish();
		}
		foreach (DramaDisp2DBG value2 in m_BgList.Values)
		{
			value2.SetFinish();
		}
		m_RefSpriteList.Clear();
		m_UpdateBgList.Clear();
		m_SprColList.Clear();
		m_SpriteList.Clear();
		m_BgList.Clear();
		if (m_RefItemData4Log != null)
		{
			if (m_RefItemData4Log.DataReferenceItem != null)
			{
				DataReferenceCounter.EndReference(m_RefItemData4Log.DataReferenceItem);
				DataReferenceCounter.UnloadUnReferenceData(DataReferenceCounter.UnReferenceType.VillageDefault, false);
			}
			m_RefItemData4Log = null;
		}
		m_Step = eSTEP.MAIN;
		m_StepReq = eSTEP.MAIN;
		m_StepSub = 0;
		m_StepCnt = -1;
		m_ReqResetFlg = false;
		m_ReqFinishFlg = false;
		m_Enable = true;
	}

	/// <summary>
	/// Reapplies recorded colors every frame, but only to labels that still have a sprite.
	/// </summary>
	private void StepMain()
	{
		foreach (string key in m_SprColList.Keys)
		{
			if (m_SprColList.ContainsKey(key) && m_SpriteList.ContainsKey(key))
			{
				m_SpriteList[key].SetColor(m_SprColList[key]);
			}
		}
	}

	/// <summary>
	/// Sub-steps: 0 starts loading the log bundle, and 1 waits for it before opening the window
	/// over 0.1 with MessageLogList. Step 2 waits until the window is open and enables touch. Step
	/// 3 waits for the CLOSE button and starts closing, and 4 waits until it is closed. It then
	/// releases the bundle and returns to MAIN, re-enabling talk touch and the skip window display.
	/// </summary>
	private void StepLogWindow()
	{
		if (IsFirstStep)
		{
			m_StepSub = 0;
		}
		if (m_StepSub == 0)
		{
			// The label differs from the main unit's by a trailing "2".
			m_RefItemData4Log = new ComReferenceItemUnitLayout2(ToString() + "2");
			DramaDisp2DLogWindow.SetDataReferenceItem(m_RefItemData4Log);
			m_RefItemData4Log.AddRefItem();
			DataReferenceCounter.StartReference(m_RefItemData4Log.DataReferenceItem);
			m_RefItemData4Log.DataReferenceItem.LoadAssetBundle_Start();
			m_StepSub++;
		}
		else if (m_StepSub == 1)
		{
			if (m_RefItemData4Log.DataReferenceItem.LoadAssetBundle_Update())
			{
				m_LogWindow.InitStart();
				m_LogWindow.SetWindowOpen(MessageLogList, 0.1f);
				m_StepSub++;
			}
		}
		else if (m_StepSub == 2)
		{
			if (m_LogWindow.IsOpen)
			{
				m_LogWindow.TouchEnable = true;
				m_StepSub++;
			}
		}
		else if (m_StepSub == 3)
		{
			if (m_LogWindow.SelectButtonId == DramaDisp2DLogWindow.eBUTTON.CLOSE)
			{
				m_LogWindow.ResetButtonInfo();
				m_LogWindow.SetWindowClose(0.1f);
				m_StepSub++;
			}
		}
		else if (m_StepSub == 4 && !m_LogWindow.IsOpen)
		{
			m_LogWindow.SetFinish();
			if (m_RefItemData4Log != null)
			{
				if (m_RefItemData4Log.DataReferenceItem != null)
				{
					DataReferenceCounter.EndReference(m_RefItemData4Log.DataReferenceItem);
				}
				m_RefItemData4Log = null;
			}
			m_TalkWindow.TouchEnable = true;
			m_SkipWindow.DispEnable = true;
			m_StepReq = eSTEP.MAIN;
		}
	}

	public void SetLayer(Render2DManager.eLayer layer)
	{
	}

	public void SetDisp(bool visible)
	{
		m_Visible = visible;
	}

	/// <summary>
	/// Snapshot of the current backgrounds, or null when there are none.
	/// </summary>
	public DramaDisp2DBG[] GetBGList()
	{
		List<DramaDisp2DBG> list = new List<DramaDisp2DBG>();
		foreach (DramaDisp2DBG value in m_BgList.Values)
		{
			list.Add(value);
		}
		if (list.Count > 0)
		{
			return list.ToArray();
		}
		return null;
	}

	/// <summary>
	/// Returns null for an unknown label.
	/// </summary>
	public DramaDisp2DBG GetBG(string label, bool log = true)
	{
		DramaDisp2DBG value = null;
		if (!m_BgList.TryGetValue(label, out value) && log)
		{
		}
		return value;
	}

	/// <summary>
	/// An existing label is not reloaded, and labelResource is ignored. The background is only
	/// moved to the end of the update list, so it updates and draws after the others. For example,
	/// [A, B] becomes [B, A] after LoadBG("A").
	/// </summary>
	public void LoadBG(string label, string labelResource)
	{
		DramaDisp2DBG bG = GetBG(label, false);
		if (bG != null)
		{
			m_UpdateBgList.Remove(bG);
			m_UpdateBgList.Add(bG);
			return;
		}
		bG = new DramaDisp2DBG(m_TouchManager, m_DrawLayer);
		m_BgList[label] = bG;
		m_BgList[label].InitStart(labelResource);
		m_UpdateBgList.Add(bG);
	}

	public void SetDispBG(string label, bool visible)
	{
		DramaDisp2DBG bG = GetBG(label);
		if (bG != null)
		{
			bG.DispEnable = visible;
		}
	}

	/// <summary>
	/// Attaches only when the background, the sprite and the background's attach point labelAttach
	/// all exist; otherwise nothing changes.
	/// </summary>
	public void Attach2D(string labelBg, string labelAttach, string labelSpr, bool log = true)
	{
		DramaDisp2DBG bG = GetBG(labelBg);
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(labelSpr);
		if (bG == null)
		{
			if (log)
			{
			}
		}
		else if (dramaDisp2DSprite == null)
		{
			if (log)
			{
			}
		}
		else if (bG.GetDramaSwfView(labelAttach) == null)
		{
			if (log)
			{
			}
		}
		else
		{
			bG.AttachSprite(labelAttach, dramaDisp2DSprite);
		}
	}

	public void Detach2D(string labelBg, string labelAttach)
	{
		DramaDisp2DBG bG = GetBG(labelBg);
		if (bG != null)
		{
			bG.DetachSprite(labelAttach);
		}
	}

	public DramaDisp2DSprite Get2D(string label, bool log = true)
	{
		DramaDisp2DSprite value = null;
		if (!m_SpriteList.TryGetValue(label, out value) && log)
		{
		}
		return value;
	}

	/// <summary>
	/// Does nothing for a label already loaded. Unlike LoadChara2D, it passes the resource first
	/// and null second to InitStart.
	/// </summary>
	public void Load2D(string label, string labelResource)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label, false);
		if (dramaDisp2DSprite == null)
		{
			dramaDisp2DSprite = new DramaDisp2DSprite(m_DrawLayer);
			m_SpriteList[label] = dramaDisp2DSprite;
			m_SpriteList[label].InitStart(labelResource, null);
			m_RefSpriteList.Add(dramaDisp2DSprite);
		}
	}

	public void SetDisp2D(string label, bool visible)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label);
		if (dramaDisp2DSprite != null)
		{
			dramaDisp2DSprite.SetDisp(visible);
		}
	}

	public void SetAnim2D(string label, int start_no, int end_no = -1)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label);
		if (dramaDisp2DSprite != null)
		{
			dramaDisp2DSprite.SetAnimeNo(start_no, end_no);
		}
	}

	public void SetAnim2D(string label, DramaResourceAnime.AnimeList list1, DramaResourceAnime.AnimeList list2 = null)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label);
		if (dramaDisp2DSprite != null)
		{
			dramaDisp2DSprite.SetAnimeList(list1, list2);
		}
	}

	public void SetAnim2D(string label, string animLabel1, string animLabel2 = null)
	{
		DramaResourceAnime.AnimeList animeList = DramaResourceAnime.GetAnimeList(animLabel1);
		DramaResourceAnime.AnimeList animeList2 = DramaResourceAnime.GetAnimeList(animLabel2);
		SetAnim2D(label, animeList, animeList2);
	}

	public void SetColor2D(string label, Color col)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label);
		if (dramaDisp2DSprite != null)
		{
			dramaDisp2DSprite.SetColor(col);
		}
	}

	public void SetPos2D(string label, int x, int y)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label);
		if (dramaDisp2DSprite != null)
		{
			dramaDisp2DSprite.SetPos(x, y);
		}
	}

	/// <summary>
	/// Passes the label and the resource to InitStart, where Load2D passes the resource and null.
	/// </summary>
	public void LoadChara2D(string label, string labelResource)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label, false);
		if (dramaDisp2DSprite == null)
		{
			dramaDisp2DSprite = new DramaDisp2DSprite(m_DrawLayer);
			m_SpriteList[label] = dramaDisp2DSprite;
			m_SpriteList[label].InitStart(label, labelResource);
			m_RefSpriteList.Add(dramaDisp2DSprite);
		}
	}

	/// <summary>
	/// Swaps the character at an attach point. Returns early if the background, the sprite or the
	/// attach point is missing. Only the first sprite in the view's list is handled. It gets
	/// oldCharaAnim and stays shown, or it is hidden when oldCharaAnim is null, and in both cases
	/// it is removed from the view. The new sprite is then attached, typed, given the NORMAL color,
	/// animated and shown.
	/// </summary>
	public void SetChara2D(string labelSpr, string labelBg, string labelAttach, string labelType, string newCharaAnim, string oldCharaAnim = null)
	{
		DramaDisp2DBG bG = GetBG(labelBg);
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(labelSpr);
		DramaSwfView dramaSwfView = null;
		DramaDisp2DSprite[] array = null;
		if (bG == null)
		{
			return;
		}
		if (dramaDisp2DSprite == null)
		{
			return;
		}
		dramaSwfView = bG.GetDramaSwfView(labelAttach);
		if (dramaSwfView == null)
		{
			return;
		}
		array = dramaSwfView.SprList;
		if (array != null && array.Length > 0 && array[0] != null)
		{
			if (oldCharaAnim != null)
			{
				SetAnim2D(array[0].Label, oldCharaAnim);
				SetDisp2D(array[0].Label, true);
			}
			else
			{
				SetDisp2D(array[0].Label, false);
			}
			dramaSwfView.RemoveSprite(array[0]);
		}
		if (dramaDisp2DSprite != null)
		{
			AttachChara2D(labelBg, labelAttach, labelSpr);
			SetCharaType(labelSpr, labelType);
			// Going through SetColorChara2D records the color, so StepMain keeps reapplying it.
			SetColorChara2D(labelSpr, DramaDefine.GetColor(DramaDefine.eCOLOR.NORMAL));
			SetAnim2D(labelSpr, newCharaAnim);
			SetDisp2D(labelSpr, true);
		}
	}

	/// <summary>
	/// Keeps the current attachment and sets the new and old animations as the two lists.
	/// </summary>
	public void SetChara2D(string labelSpr, string labelType, string newCharaAnim, string oldCharaAnim)
	{
		SetCharaType(labelSpr, labelType);
		SetAnim2D(labelSpr, newCharaAnim, oldCharaAnim);
		SetDisp2D(labelSpr, true);
	}

	/// <summary>
	/// Uses the same animation label for both lists.
	/// </summary>
	public void SetChara2D(string label, string anim)
	{
		SetAnim2D(label, anim, anim);
		SetDisp2D(label, true);
	}

	/// <summary>
	/// Attaches by calling the sprite's AttachBG with the view, whereas Attach2D calls the
	/// background's AttachSprite.
	/// </summary>
	public string AttachChara2D(string labelBg, string labelAttach, string labelSpr)
	{
		DramaDisp2DBG bG = GetBG(labelBg);
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(labelSpr);
		string result = null;
		if (bG != null && dramaDisp2DSprite != null)
		{
			DramaSwfView dramaSwfView = bG.GetDramaSwfView(labelAttach);
			if (dramaSwfView != null)
			{
				dramaDisp2DSprite.AttachBG(dramaSwfView);
			}
		}
		return result;
	}

	public void SetCharaType(string label, string type)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label);
		if (dramaDisp2DSprite != null)
		{
			dramaDisp2DSprite.SetType(type);
		}
	}

	/// <summary>
	/// A null label applies the color to every sprite that already has a recorded color. It loops
	/// over a copy of the keys because it writes the dictionary inside the loop. A non-null label
	/// records the color only if the sprite exists.
	/// </summary>
	public void SetColorChara2D(string label, Color col)
	{
		if (label == null)
		{
			string[] array = new string[m_SprColList.Count];
			m_SprColList.Keys.CopyTo(array, 0);
			for (int i = 0; i < array.Length; i++)
			{
				DramaDisp2DSprite dramaDisp2DSprite = Get2D(array[i]);
				if (dramaDisp2DSprite != null)
				{
					dramaDisp2DSprite.SetColor(col);
					m_SprColList[array[i]] = col;
				}
			}
			return;
		}
		DramaDisp2DSprite dramaDisp2DSprite2 = Get2D(label);
		if (dramaDisp2DSprite2 != null)
		{
			dramaDisp2DSprite2.SetColor(col);
			m_SprColList[label] = col;
		}
	}

	/// <summary>
	/// A null label affects only sprites with a color recorded by SetColorChara2D; sprites never
	/// colored that way are left alone.
	/// </summary>
	public void SetDispChara2D(string label, bool visible)
	{
		if (label == null)
		{
			string[] array = new string[m_SprColList.Count];
			m_SprColList.Keys.CopyTo(array, 0);
			for (int i = 0; i < array.Length; i++)
			{
				DramaDisp2DSprite dramaDisp2DSprite = Get2D(array[i]);
				if (dramaDisp2DSprite != null)
				{
					dramaDisp2DSprite.SetDisp(visible);
				}
			}
			return;
		}
		DramaDisp2DSprite dramaDisp2DSprite2 = Get2D(label);
		if (dramaDisp2DSprite2 != null)
		{
			dramaDisp2DSprite2.SetDisp(visible);
		}
	}

	/// <summary>
	/// A non-null list moves the sprite to CEN_TOP, applies the list and position, and shows it. A
	/// null list clears the animation with -1, -1 and hides the sprite.
	/// </summary>
	public void SetArrow2D(string label, DramaResourceAnime.AnimeList list = null, int x = 0, int y = 0)
	{
		DramaDisp2DSprite dramaDisp2DSprite = Get2D(label);
		if (dramaDisp2DSprite != null)
		{
			if (list != null)
			{
				dramaDisp2DSprite.SetLayer(Render2DManager.eLayer.CEN_TOP);
				dramaDisp2DSprite.SetAnimeList(list, null);
				dramaDisp2DSprite.SetPos(x, y);
				dramaDisp2DSprite.SetDisp(true);
			}
			else
			{
				dramaDisp2DSprite.SetAnimeNo(-1, -1);
				dramaDisp2DSprite.SetDisp(false);
			}
		}
	}

	/// <summary>
	/// For BG, BG_CHARA and CHARA, a null label applies to every background or sprite of that kind.
	/// ALL and TALK ignore the label.
	/// </summary>
	public void PlayShake(eSHAKE_TYPE type, string label, bool randFg, Vector4 pow, Vector4 dmp, int count = 0)
	{
		switch (type)
		{
		case eSHAKE_TYPE.ALL:
			foreach (DramaDisp2DBG value2 in m_BgList.Values)
			{
				value2.SetShake(randFg, pow, dmp, count, false);
			}
			foreach (DramaDisp2DSprite value3 in m_SpriteList.Values)
			{
				value3.SetShake(randFg, pow, dmp, count);
			}
			m_TalkWindow.SetShake(pow, dmp, count);
			break;
		case eSHAKE_TYPE.BG:
			if (label != null)
			{
				DramaDisp2DBG bG2 = GetBG(label);
				if (bG2 != null)
				{
					bG2.SetShake(randFg, pow, dmp, count, false);
				}
			}
			else
			{
				foreach (DramaDisp2DBG value4 in m_BgList.Values)
				{
					value4.SetShake(randFg, pow, dmp, count, false);
				}
			}
			break;
		case eSHAKE_TYPE.BG_CHARA:
			if (label != null)
			{
				DramaDisp2DBG bG = GetBG(label);
				if (bG != null)
				{
					bG.SetShake(randFg, pow, dmp, count, true);
				}
			}
			else
			{
				foreach (DramaDisp2DBG value in m_BgList.Values)
				{
					value.SetShake(randFg, pow, dmp, count, true);
				}
			}
			break;
		case eSHAKE_TYPE.CHARA:
			if (label != null)
			{
				DramaDisp2DSprite dramaDisp2DSprite2 = Get2D(label);
				if (dramaDisp2DSprite2 != null)
				{
					dramaDisp2DSprite2.SetShake(randFg, pow, dmp, count);
				}
			}
			else
			{
				foreach (DramaDisp2DSprite value5 in m_SpriteList.Values)
				{
					value5.SetShake(randFg, pow, dmp, count);
				}
			}
			break;
		case eSHAKE_TYPE.TALK:
			m_TalkWindow.SetShake(pow, dmp, count);
			break;
		}
	}

	public void StopShake(eSHAKE_TYPE type, string label = null)
	{
		// Stopping is a shake with zero power and damping, no randomness and the default count of
		// 0.
		PlayShake(type, label, false, Vector4.zero, Vector4.zero);
	}

	public bool IsTalkWindowOpen()
	{
		return m_TalkWindow.IsOpen;
	}

	/// <summary>
	/// The message is logged as "name,msg" before the window opens.
	/// </summary>
	public void TalkWindowOpen(DramaDisp2DTalkWindow.eNAME_TYPE type, string msg, string name, float time)
	{
		SetLogData(name, msg);
		m_TalkWindow.SetMessage(msg, name);
		m_TalkWindow.SetWindowOpen(type, time);
		m_TalkWindow.ResetButtonInfo();
		m_TalkWindow.DispEnable = true;
		m_TalkWindow.TouchEnable = true;
	}

	public void TalkWindowClose(float time)
	{
		m_TalkWindow.SetWindowClose(time);
		m_TalkWindow.ResetButtonInfo();
		m_TalkWindow.TouchEnable = false;
	}

	public void TalkWindowOff(float time)
	{
		m_TalkWindow.SetWindowOff(time);
		m_TalkWindow.ResetButtonInfo();
		m_TalkWindow.TouchEnable = false;
	}

	/// <summary>
	/// Meant to be polled. NEXT clears the selection, re-enables touch and returns SetMessageEnd's
	/// result. LOG hides the skip window and requests the log step unless the log window is already
	/// open, and returns false. Any other selection returns false.
	/// </summary>
	public bool IsTalkMessageEnd()
	{
		switch (m_TalkWindow.SelectButtonId)
		{
		case DramaDisp2DTalkWindow.eBUTTON.NEXT:
			m_TalkWindow.ResetButtonInfo();
			m_TalkWindow.TouchEnable = true;
			return m_TalkWindow.SetMessageEnd();
		case DramaDisp2DTalkWindow.eBUTTON.LOG:
			if (!IsLogWindowOpen())
			{
				m_TalkWindow.ResetButtonInfo();
				m_SkipWindow.DispEnable = false;
				LogWindowOpen();
			}
			break;
		}
		return false;
	}

	public void TalkWindowStop()
	{
		m_TalkWindow.TouchEnable = false;
	}

	public void TextWindowOpen(string msg, float time)
	{
		m_TextWindow.SetMessage(msg);
		m_TextWindow.SetWindowOpen(time);
		m_TextWindow.DispEnable = true;
		m_TextWindow.TouchEnable = true;
	}

	public void TextWindowClose(float time)
	{
		m_TextWindow.SetWindowClose(time);
		m_TextWindow.TouchEnable = false;
	}

	public void TextWindowOff(float time)
	{
		m_TextWindow.SetWindowOff(time);
		m_TextWindow.TouchEnable = false;
	}

	public void InfoWindowOpen(int x, int y, string msg, float time, bool iconDispFg)
	{
		m_InfoWindow.SetMessage(msg);
		m_InfoWindow.SetWindowOpen(x, y, time, iconDispFg);
		m_InfoWindow.DispEnable = true;
	}

	public void InfoWindowClose(float time)
	{
		m_InfoWindow.SetWindowClose(time);
	}

	public void InfoWindowIconDisp(bool dispFg)
	{
		m_InfoWindow.IconDispFg = dispFg;
	}

	/// <summary>
	/// Stays true until ResetSkipButtonEnable clears the selection.
	/// </summary>
	public bool IsSkipButtonEnable()
	{
		return m_SkipWindow.SelectButtonId == DramaDisp2DSkipWindow.eBUTTON.SKIP;
	}

	public void ResetSkipButtonEnable()
	{
		m_SkipWindow.ResetButtonInfo();
		m_SkipWindow.TouchEnable = true;
	}

	public void SetSkipButtonDisp(nsComDisp2DScreen.UnitLayout2.eDISP disp)
	{
		m_SkipWindow.SetButtonDisp(DramaDisp2DSkipWindow.eBUTTON.SKIP, disp);
	}

	/// <summary>
	/// Recreates the list when it is null.
	/// </summary>
	public void LogListClear()
	{
		if (m_MessageLog == null)
		{
			m_MessageLog = new List<string>();
		}
		else
		{
			m_MessageLog.Clear();
		}
	}

	/// <summary>
	/// Inserts newest at index 0 and drops the last entry once the count passes 50. For example, 50
	/// entries plus one gives 51, the oldest is removed, and 50 remain.
	/// </summary>
	public void SetLogData(string name, string msg)
	{
		m_MessageLog.Insert(0, name + "," + msg);
		if (m_MessageLog.Count > 50)
		{
			m_MessageLog.RemoveAt(m_MessageLog.Count - 1);
		}
	}

	public bool IsLogWindowOpen()
	{
		return m_LogWindow.IsOpen;
	}

	/// <summary>
	/// Only a request; the LOG_WINDOW step starts on the next ContMain.
	/// </summary>
	public void LogWindowOpen()
	{
		m_StepReq = eSTEP.LOG_WINDOW;
	}

	/// <summary>
	/// Starts closing only the window; the log bundle stays loaded until StepLogWindow releases it.
	/// </summary>
	public void LogWindowClose()
	{
		m_LogWindow.SetWindowClose(0.1f);
	}

	public Rect GetBgAttachRect(string label_bg, string label_point)
	{
		return default(Rect);
	}

	public string GetLabel2D(SwfView2 view)
	{
		return null;
	}
}
