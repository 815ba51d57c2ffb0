/*
 * Drives a 2D header overlay built from one base layout unit and eight sub-units: a player panel,
 * money, material and magic-stone counters, and home, close, small-close and back buttons.
 * InitStart loads the layouts, binds the text, number, button and sprite-animation views, and sets
 * the initialized flag. ContMain must then run each frame: it refreshes name, level, experience
 * bar and the three resource counts, and turns the Android back key into a press of a visible back
 * or close button. A resource gain animation runs in order PrepareGetAnime, then a value change,
 * then PlayGetAnime, and ContMain counts the shown number up while the sprite plays. SetFinish
 * clears views and callbacks; ContChangeScene and Release free the screen and textures.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns one Disp2DScreen2 and addresses its sub-units by the names in m_UnitNames, so every eUnit
/// value doubles as an index into that array.
/// </summary>
public class VillageDisp2DCommonHeader
{
	/// <summary>
	/// Receives the eUnit of the header button that was released; every registered callback gets
	/// every press.
	/// </summary>
	public delegate void ButtonEvent(VillageDisp2DCommonHeader.eUnit unit);

	/// <summary>
	/// Order must match m_UnitNames and the button label table in SetUnitGrayOut, because the enum
	/// value is used as an array index and as the button number passed to AddButtonEvent.
	/// </summary>
	public enum eUnit
	{
		PLAYER,
		MONEY,
		MATERIAL,
		MAG_STONE,
		HOME,
		CLOSE,
		CLOSE_S,
		BACK,
		/// <summary>
		/// Used as the exclusive upper bound when looping over all units, as in SetLayer.
		/// </summary>
		NUM
	}

	/// <summary>
	/// ContMain does nothing while the mode is NONE; the other values are stored but not told apart
	/// in this class.
	/// </summary>
	public enum eMode
	{
		NONE,
		SELF,
		ATTACH
	}

	/// <summary>
	/// Values start at 4 so they equal the GET_* entries of eAnime and can index m_SpriteAnime,
	/// m_SwfView, m_PrevValue and m_GetStep directly.
	/// </summary>
	public enum eGetAnime
	{
		MONEY = 4,
		MAT,
		MAG,
		NUM = 7
	}

	/// <summary>
	/// Slot layout of the seven sprite and view arrays: 0 is the player bar, 1 to 3 are looping
	/// effects on the three resource buttons, 4 to 6 are the one-shot gain animations.
	/// </summary>
	private enum eAnime
	{
		PLEXP,
		LOOP_MONEY,
		LOOP_MAT,
		LOOP_MAG,
		GET_MONEY,
		GET_MAT,
		GET_MAG,
		NUM
	}

	/// <summary>
	/// NONE shows the live value, PREPARE holds the snapshot until play starts, PLAYING
	/// interpolates and then returns to NONE.
	/// </summary>
	private enum eGetAnimeStep
	{
		NONE,
		PREPARE,
		PLAYING
	}

	private const string PATH_LAYOUT = "Layout/layout/common_hd/";

	private const string PATH_TEX = "Layout/tex/";

	private const string UNIT_BASE = "UNIT_COMMON_HEADER";

	/// <summary>
	/// Created in the constructor and released and nulled only in ContChangeScene.
	/// </summary>
	private nsComDisp2DScreen.Disp2DScreen2 m_Screen;

	/// <summary>
	/// Indexed by eAnime; the constructor fills all seven slots, so entries are non-null until
	/// SetFinish or ContChangeScene deletes them.
	/// </summary>
	private SpriteAnime[] m_SpriteAnime;

	/// <summary>
	/// Holds the views that display the matching m_SpriteAnime slots; entries stay null until
	/// InitFlashData binds them.
	/// </summary>
	private SwfView2[] m_SwfView;

	private VillageDisp2DCommonHeader.eMode m_Mode;

	/// <summary>
	/// Sub-unit names in eUnit order; the base unit is created under its own name and is not in
	/// this list, so GetUnitLayout cannot reach it.
	/// </summary>
	private string[] m_UnitNames = new string[]
	{
		"player",
		"money",
		"material",
		"magstone",
		"home",
		"close",
		"close_s",
		"back"
	};

	/// <summary>
	/// Callbacks are invoked in the order they were added; ContChangeScene sets the list to null.
	/// </summary>
	private List<VillageDisp2DCommonHeader.ButtonEvent> m_BtnEvent;

	private bool m_Initialized;

	/// <summary>
	/// Gates only the Android back key path in ContTouchBackButton, not ContTouchButtonEx or
	/// ordinary touches.
	/// </summary>
	private bool m_BackEnable = true;

	/// <summary>
	/// Snapshot of a resource taken by PrepareGetAnime, used as the start of the count-up; only
	/// slots 4 to 6 change after construction.
	/// </summary>
	private int[] m_PrevValue;

	/// <summary>
	/// Per-slot gain animation state; like m_PrevValue, only slots 4 to 6 are used.
	/// </summary>
	private VillageDisp2DCommonHeader.eGetAnimeStep[] m_GetStep;

	public bool IsInitialized
	{
		get
		{
			return this.m_Initialized;
		}
	}

	/// <summary>
	/// Allocates one slot per eAnime entry and starts every gain animation at NONE with a zero
	/// snapshot; no layout is loaded until InitStart.
	/// </summary>
	public VillageDisp2DCommonHeader(Layout2TouchManager touchMgr)
	{
		this.m_Screen = new nsComDisp2DScreen.Disp2DScreen2(touchMgr);
		this.m_SpriteAnime = new SpriteAnime[7];
		this.m_SwfView = new SwfView2[7];
		this.m_BtnEvent = new List<VillageDisp2DCommonHeader.ButtonEvent>();
		this.m_PrevValue = new int[7];
		this.m_GetStep = new VillageDisp2DCommonHeader.eGetAnimeStep[7];
		for (int i = 0; i < 7; i++)
		{
			this.m_SpriteAnime[i] = new SpriteAnime();
			this.m_PrevValue[i] = 0;
			this.m_GetStep[i] = VillageDisp2DCommonHeader.eGetAnimeStep.NONE;
		}
	}

	/// <summary>
	/// Tears down everything, including the texture unloads in Release, and leaves the instance
	/// with no screen, sprites or callback list.
	/// </summary>
	public void ContChangeScene()
	{
		this.m_BtnEvent.Clear();
		this.m_BtnEvent = null;
		for (int i = 0; i < 7; i++)
		{
			if (this.m_SpriteAnime[i] != null)
			{
				this.m_SpriteAnime[i].Delete();
			}
		}
		this.m_SpriteAnime = null;
		this.m_SwfView = null;
		this.m_Screen.Release();
		this.m_Screen = null;
		this.Release();
	}

	/// <summary>
	/// The flag is set only after InitFlashData returns, so ContMain stays idle until every view is
	/// bound.
	/// </summary>
	public void InitStart(VillageDisp2DCommonHeader.eMode mode, Render2DManager.eLayer layer = Render2DManager.eLayer.BOTTOM)
	{
		this.m_Mode = mode;
		this.InitFlashData(layer);
		this.m_Initialized = true;
	}

	/// <summary>
	/// Creates the visible base unit and the eight sub-units, which start hidden until SetUnitDisp
	/// or SetUnitPos shows them. It then wires text, number, button and sprite views for each one.
	/// All nine layouts share one texture pack and UV list.
	/// </summary>
	private void InitFlashData(Render2DManager.eLayer layer)
	{
		string path = "Layout/layout/common_hd/common_hd_layout";
		nsComDisp2DScreen.TexUVPath texUVPath = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath = new nsComDisp2DScreen.UnitLayoutPath(path, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath
		});
		string path2 = "Layout/layout/common_hd/common_hd_pl_layout";
		nsComDisp2DScreen.TexUVPath texUVPath2 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath2 = new nsComDisp2DScreen.UnitLayoutPath(path2, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath2
		});
		string path3 = "Layout/layout/common_hd/common_hd_res_gold_layout";
		nsComDisp2DScreen.TexUVPath texUVPath3 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath3 = new nsComDisp2DScreen.UnitLayoutPath(path3, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath3
		});
		string path4 = "Layout/layout/common_hd/common_hd_res_mtrl_layout";
		nsComDisp2DScreen.TexUVPath texUVPath4 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath4 = new nsComDisp2DScreen.UnitLayoutPath(path4, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath4
		});
		string path5 = "Layout/layout/common_hd/common_hd_res_ryu_layout";
		nsComDisp2DScreen.TexUVPath texUVPath5 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath5 = new nsComDisp2DScreen.UnitLayoutPath(path5, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath5
		});
		string path6 = "Layout/layout/common_hd/common_hd_bt_home_layout";
		nsComDisp2DScreen.TexUVPath texUVPath6 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath6 = new nsComDisp2DScreen.UnitLayoutPath(path6, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath6
		});
		string path7 = "Layout/layout/common_hd/common_hd_bt_close_layout";
		nsComDisp2DScreen.TexUVPath texUVPath7 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath7 = new nsComDisp2DScreen.UnitLayoutPath(path7, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath7
		});
		string path8 = "Layout/layout/common_hd/common_hd_bt_close_s_layout";
		nsComDisp2DScreen.TexUVPath texUVPath8 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath8 = new nsComDisp2DScreen.UnitLayoutPath(path8, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath8
		});
		string path9 = "Layout/layout/common_hd/common_hd_bt_back_layout";
		nsComDisp2DScreen.TexUVPath texUVPath9 = new nsComDisp2DScreen.TexUVPath("Layout/tex/common_hd_pack", "Layout/tex/common_hd_pack_uvlist");
		nsComDisp2DScreen.UnitLayoutPath unitLayoutPath9 = new nsComDisp2DScreen.UnitLayoutPath(path9, new nsComDisp2DScreen.TexUVPath[]
		{
			texUVPath9
		});
		uint num = 7u;
		this.m_Screen.SetDisp(true);
		// The base unit is the only one shown at creation.
		this.m_Screen.CreateUnit("UNIT_COMMON_HEADER", new nsComDisp2DScreen.UnitLayoutResource(unitLayoutPath), num, layer);
		this.m_Screen.GetUnit("UNIT_COMMON_HEADER", true).SetRootDisp(true);
		nsComDisp2DScreen.UnitLayoutPath[] array = new nsComDisp2DScreen.UnitLayoutPath[]
		{
			unitLayoutPath2,
			unitLayoutPath3,
			unitLayoutPath4,
			unitLayoutPath5,
			unitLayoutPath6,
			unitLayoutPath7,
			unitLayoutPath8,
			unitLayoutPath9
		};
		// Array order matches m_UnitNames, so the sub-unit at index i is created under the name
		// for eUnit i.
		for (int i = 0; i < array.Length; i++)
		{
			this.m_Screen.CreateUnit(this.m_UnitNames[i], new nsComDisp2DScreen.UnitLayoutResource(array[i]), num, layer);
			this.m_Screen.GetUnit(this.m_UnitNames[i], true).SetRootDisp(false);
		}
		// Touch checking starts off; callers turn it on through SetTouchCheck.
		this.m_Screen.SetTouchCheck(false);
		// Player name and level text views are flagged DontDestroyOnLoad; ResetText clears them
		// when the header is hidden.
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).AddTextCtrl("PLAYER_NAME", new List<string>
		{
			"tx_common_hd_pl_name"
		}.ToArray(), null);
		((TextView2)this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).GetViewBase(new string[]
		{
			"tx_common_hd_pl_name"
		}, true)).DontDestroyOnLoad();
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).AddTextCtrl("PLAYER_LEVEL", new List<string>
		{
			"tx_common_hd_pl_lv"
		}.ToArray(), null);
		((TextView2)this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).GetViewBase(new string[]
		{
			"tx_common_hd_pl_lv"
		}, true)).DontDestroyOnLoad();
		// Each button is registered with its eUnit as the button number, which OnButton casts back
		// to report the unit.
		this.RegUnitButton("BTN_PLAYER", new List<string>
		{
			"btn_common_hd_pl",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.PLAYER, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL);
		// Slot 0 drives the experience bar; ContMain sets its frame from the fractional level
		// progress each frame.
		this.m_SpriteAnime[0].SetAnime(2, nsCOMMON_HD.common_hd_anm_data.AnmList, 10);
		this.m_SpriteAnime[0].UseAnimeMatrix = true;
		this.m_SwfView[0] = (this.m_Screen.GetUnit(this.m_UnitNames[0], true).GetViewBase(new string[]
		{
			"common_hd_pl_bar"
		}, true) as SwfView2);
		this.m_SwfView[0].Sprite = this.m_SpriteAnime[0];
		this.m_SwfView[0].SetDisp(true);
		// The digit view ids are found by probing the layout, so the counter uses as many digits
		// as the layout provides.
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MONEY).AddNumberCtrl("MONEY", null, this.GetNumStringList(VillageDisp2DCommonHeader.eUnit.MONEY), nsComDisp2DScreen.DEFINE.EnTYPE_NUMBER.TYPE_A, 0L);
		this.RegUnitButton("BTN_MONEY", new List<string>
		{
			"common_hd_prop_coin",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.MONEY, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL);
		this.SetupGetAnimation(VillageDisp2DCommonHeader.eUnit.MONEY, VillageDisp2DCommonHeader.eAnime.GET_MONEY);
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MATERIAL).AddNumberCtrl("MATERIAL", null, this.GetNumStringList(VillageDisp2DCommonHeader.eUnit.MATERIAL), nsComDisp2DScreen.DEFINE.EnTYPE_NUMBER.TYPE_A, 0L);
		this.RegUnitButton("BTN_MAT", new List<string>
		{
			"common_hd_prop_mat",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.MATERIAL, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL);
		this.SetupGetAnimation(VillageDisp2DCommonHeader.eUnit.MATERIAL, VillageDisp2DCommonHeader.eAnime.GET_MAT);
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MAG_STONE).AddNumberCtrl("MAG_STONE", null, this.GetNumStringList(VillageDisp2DCommonHeader.eUnit.MAG_STONE), nsComDisp2DScreen.DEFINE.EnTYPE_NUMBER.TYPE_A, 0L);
		this.RegUnitButton("BTN_MAG", new List<string>
		{
			"common_hd_prop_dra",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.MAG_STONE, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.NORMAL);
		this.SetupGetAnimation(VillageDisp2DCommonHeader.eUnit.MAG_STONE, VillageDisp2DCommonHeader.eAnime.GET_MAG);
		// Slots 1 to 3 loop an effect on the money, material and magic-stone units and draw in the
		// Top group; SetUnitGrayOut hides these views.
		this.m_SpriteAnime[1].SetAnime(1, nsCOMMON_HD.common_hd_anm_data.AnmList, 10);
		this.m_SpriteAnime[1].UseAnimeMatrix = true;
		this.m_SwfView[1] = (this.m_Screen.GetUnit(this.m_UnitNames[1], true).GetViewBase(new string[]
		{
			"common_hd_pbtn_eff"
		}, true) as SwfView2);
		this.m_SwfView[1].Sprite = this.m_SpriteAnime[1];
		this.m_SwfView[1].SetDisp(true);
		this.m_SpriteAnime[1].PlayLoopByLabel(0, 1);
		this.m_SpriteAnime[1].SetDisp(true);
		this.m_SwfView[1].DrawGroup = Render2D.SpriteGroupType.Top;
		this.m_SpriteAnime[2].SetAnime(1, nsCOMMON_HD.common_hd_anm_data.AnmList, 10);
		this.m_SpriteAnime[2].UseAnimeMatrix = true;
		this.m_SwfView[2] = (this.m_Screen.GetUnit(this.m_UnitNames[2], true).GetViewBase(new string[]
		{
			"common_hd_pbtn_eff"
		}, true) as SwfView2);
		this.m_SwfView[2].Sprite = this.m_SpriteAnime[2];
		this.m_SwfView[2].SetDisp(true);
		this.m_SpriteAnime[2].PlayLoopByLabel(0, 1);
		this.m_SpriteAnime[2].SetDisp(true);
		this.m_SwfView[2].DrawGroup = Render2D.SpriteGroupType.Top;
		this.m_SpriteAnime[3].SetAnime(1, nsCOMMON_HD.common_hd_anm_data.AnmList, 10);
		this.m_SpriteAnime[3].UseAnimeMatrix = true;
		this.m_SwfView[3] = (this.m_Screen.GetUnit(this.m_UnitNames[3], true).GetViewBase(new string[]
		{
			"common_hd_pbtn_eff"
		}, true) as SwfView2);
		this.m_SwfView[3].Sprite = this.m_SpriteAnime[3];
		this.m_SwfView[3].SetDisp(true);
		this.m_SpriteAnime[3].PlayLoopByLabel(0, 1);
		this.m_SpriteAnime[3].SetDisp(true);
		this.m_SwfView[3].DrawGroup = Render2D.SpriteGroupType.Top;
		// The close buttons and back share the BACK sound preset, while home uses its own.
		this.RegUnitButton("BTN_HOME", new List<string>
		{
			"btn_common_hd_bt_home",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.HOME, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.HOME);
		this.RegUnitButton("BTN_CLOSE", new List<string>
		{
			"btn_common_hd_bt_close",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.CLOSE, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.BACK);
		this.RegUnitButton("BTN_CLOSE_S", new List<string>
		{
			"btn_common_hd_bt_close_s",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.CLOSE_S, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.BACK);
		this.RegUnitButton("BTN_BACK", new List<string>
		{
			"btn_common_hd_bt_back",
			"btn"
		}.ToArray(), VillageDisp2DCommonHeader.eUnit.BACK, nsComDisp2DScreen.UnitLayout2Define.ePresetSE.BACK);
	}

	/// <summary>
	/// Binds the "get_anim" view of the given unit to the eAnime slot and keeps it hidden until
	/// PlayGetAnime shows it.
	/// </summary>
	private void SetupGetAnimation(VillageDisp2DCommonHeader.eUnit unit, VillageDisp2DCommonHeader.eAnime anime)
	{
		int num = (int)unit;
		int num2 = (int)anime;
		this.m_SpriteAnime[num2].SetAnime(0, nsCOMMON_HD.common_hd_anm_data.AnmList, 10);
		this.m_SpriteAnime[num2].UseAnimeMatrix = true;
		this.m_SwfView[num2] = (this.m_Screen.GetUnit(this.m_UnitNames[num], true).GetViewBase(new string[]
		{
			"get_anim"
		}, true) as SwfView2);
		this.m_SwfView[num2].Sprite = this.m_SpriteAnime[num2];
		this.m_SwfView[num2].SetDisp(false);
		this.m_SwfView[num2].DrawGroup = Render2D.SpriteGroupType.Top;
	}

	/// <summary>
	/// Deletes sprites, clears views, screen content and callbacks, then marks the header
	/// uninitialized so ContMain stops. The callback list object is kept, so new callbacks can
	/// still be added.
	/// </summary>
	public void SetFinish(bool garbage_collect = true)
	{
		this.m_BtnEvent.Clear();
		for (int i = 0; i < 7; i++)
		{
			if (this.m_SpriteAnime[i] != null)
			{
				this.m_SpriteAnime[i].Delete();
			}
			if (this.m_SwfView[i] != null)
			{
				this.m_SwfView[i].Clear();
			}
		}
		this.m_Screen.Clear();
		this.m_Initialized = false;
		if (garbage_collect)
		{
			UnityTool.GC_Collect(base.GetType().FullName, false);
		}
	}

	/// <summary>
	/// Unloads the shared flash texture and layout texture pack.
	/// </summary>
	public void Release()
	{
		FlashResourceManager.Instance.UnloadTexture("2D/Image/common_hd_swf_pack");
		ResourceManager.Instance.UnloadAsset("Layout/tex/common_hd_pack");
		// The garbage collection pass is skipped on Android.
		if (!AppEnv.ChkAndroid())
		{
			UnityTool.GC_Collect(base.GetType().FullName, false);
		}
	}

	/// <summary>
	/// Per-frame update; reads live user values from ComUser each call, so the display follows them
	/// without explicit set calls.
	/// </summary>
	public void ContMain()
	{
		if (!this.m_Initialized)
		{
			return;
		}
		if (this.m_Mode == VillageDisp2DCommonHeader.eMode.NONE)
		{
			return;
		}
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).SetTextCtrlTextData("PLAYER_NAME", ComUser.UserName);
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).SetTextCtrlTextData("PLAYER_LEVEL", ComUser.UserLevel.ToString());
		// Only the fractional part of the level percentage drives the bar, e.g. 3.25 becomes 0.25,
		// giving a quarter-filled bar.
		float num = ComUser.GetUserLevelPer();
		num -= (float)((int)num);
		this.m_SpriteAnime[0].PlayPerFrameFromLabel(0, 1, num);
		int num2 = 0;
		// Each count comes from UpdateGetAnime, which may return an interpolated or held value
		// instead of the live one.
		num2 = this.UpdateGetAnime(VillageDisp2DCommonHeader.eGetAnime.MONEY, ComUser.MoneyRest, ComUser.MoneyMax);
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MONEY).SetNumberCtrlNum("MONEY", num2);
		num2 = this.UpdateGetAnime(VillageDisp2DCommonHeader.eGetAnime.MAT, ComUser.MaterialRest, ComUser.MaterialMax);
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MATERIAL).SetNumberCtrlNum("MATERIAL", num2);
		num2 = this.UpdateGetAnime(VillageDisp2DCommonHeader.eGetAnime.MAG, ComUser.MagStoneRest, ComUser.MagStoneMax);
		this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.MAG_STONE).SetNumberCtrlNum("MAG_STONE", num2);
		this.ContTouchBackButton();
	}

	/// <summary>
	/// Returns the number to show for one resource, following the gain animation state, and clamps
	/// it to the range 0 to max.
	/// </summary>
	private int UpdateGetAnime(VillageDisp2DCommonHeader.eGetAnime anime, int cur, int max)
	{
		int num = (int)anime;
		int num2 = this.m_PrevValue[num];
		// With no animation pending, the live value is shown as is.
		if (this.m_GetStep[num] == VillageDisp2DCommonHeader.eGetAnimeStep.NONE)
		{
			num2 = cur;
		}
		else if (this.m_SpriteAnime[num].IsPlaying())
		{
			// While the sprite plays, the value moves linearly from the snapshot to the live value
			// by frame progress, e.g. snapshot 100, live 300, frame 15 of 30 gives 100 + 200 × 0.5
			// = 200.
			float num3 = (float)this.m_SpriteAnime[num].CurrentFrame / (float)this.m_SpriteAnime[num].GetBeginToEndFrameNum();
			num2 = this.m_PrevValue[num] + (int)((float)(cur - this.m_PrevValue[num]) * num3);
			// When the value went down instead of up, the gain sprite is hidden while the count
			// still moves toward the lower value.
			if (this.m_PrevValue[num] > cur)
			{
				this.m_SpriteAnime[num].SetDisp(false);
			}
		}
		else if (this.m_GetStep[num] == VillageDisp2DCommonHeader.eGetAnimeStep.PREPARE)
		{
			// Prepared but not yet played: the old snapshot stays on screen, so the change is not
			// shown before the animation.
			num2 = this.m_PrevValue[num];
		}
		else if (this.m_GetStep[num] == VillageDisp2DCommonHeader.eGetAnimeStep.PLAYING)
		{
			// The animation has finished, so the live value is shown and the state returns to
			// NONE.
			num2 = cur;
			this.m_GetStep[num] = VillageDisp2DCommonHeader.eGetAnimeStep.NONE;
		}
		// If max is below zero, Min yields a negative number and Max lifts it to 0.
		num2 = Mathf.Max(0, Mathf.Min(num2, max));
		return num2;
	}

	/// <summary>
	/// Handles the Android back key by pressing the first of BACK, CLOSE_S, CLOSE that is shown and
	/// touch-enabled; at most one fires per frame.
	/// </summary>
	private void ContTouchBackButton()
	{
		if (this.m_BackEnable && TouchInput.GetAndroidBack() && !this.TouchBackButton(VillageDisp2DCommonHeader.eUnit.BACK, "BTN_BACK") && !this.TouchBackButton(VillageDisp2DCommonHeader.eUnit.CLOSE_S, "BTN_CLOSE_S"))
		{
			this.TouchBackButton(VillageDisp2DCommonHeader.eUnit.CLOSE, "BTN_CLOSE");
		}
	}

	/// <summary>
	/// Same priority chain as the back key path but without the key or m_BackEnable check, so it
	/// fires a button whenever one qualifies.
	/// </summary>
	public void ContTouchButtonEx()
	{
		if (!this.TouchBackButton(VillageDisp2DCommonHeader.eUnit.BACK, "BTN_BACK") && !this.TouchBackButton(VillageDisp2DCommonHeader.eUnit.CLOSE_S, "BTN_CLOSE_S"))
		{
			this.TouchBackButton(VillageDisp2DCommonHeader.eUnit.CLOSE, "BTN_CLOSE");
		}
	}

	/// <summary>
	/// Returns true only when the unit is shown and its button exists with a view that accepts
	/// touch, in which case the button callbacks run.
	/// </summary>
	private bool TouchBackButton(VillageDisp2DCommonHeader.eUnit enum_unit, string btn_name)
	{
		bool result = false;
		nsComDisp2DScreen.UnitLayout2 unitLayout = this.GetUnitLayout(enum_unit);
		if (unitLayout != null && unitLayout.IsRootDisp())
		{
			Layout2TouchInfo buttonEvent = unitLayout.GetButtonEvent(btn_name);
			if (buttonEvent != null && buttonEvent.ButtonView != null && buttonEvent.ButtonView.TouchEnable)
			{
				this.OnButton(buttonEvent);
				result = true;
			}
		}
		return result;
	}

	/// <summary>
	/// Only blocks the Android back key in ContTouchBackButton.
	/// </summary>
	public void SetBackEnable(bool enable)
	{
		this.m_BackEnable = enable;
	}

	/// <summary>
	/// Sets the BackFg flag on the BACK, CLOSE_S or CLOSE button; other units return at once, and
	/// hidden units are left unchanged.
	/// </summary>
	public void SetUnitBackEnable(VillageDisp2DCommonHeader.eUnit enum_unit, bool enable)
	{
		string btn_name;
		if (enum_unit == VillageDisp2DCommonHeader.eUnit.BACK)
		{
			btn_name = "BTN_BACK";
		}
		else if (enum_unit == VillageDisp2DCommonHeader.eUnit.CLOSE_S)
		{
			btn_name = "BTN_CLOSE_S";
		}
		else
		{
			if (enum_unit != VillageDisp2DCommonHeader.eUnit.CLOSE)
			{
				return;
			}
			btn_name = "BTN_CLOSE";
		}
		nsComDisp2DScreen.UnitLayout2 unitLayout = this.GetUnitLayout(enum_unit);
		if (unitLayout != null && unitLayout.IsRootDisp())
		{
			Layout2TouchInfo buttonEvent = unitLayout.GetButtonEvent(btn_name);
			if (buttonEvent != null && buttonEvent.ButtonView != null)
			{
				buttonEvent.ButtonView.BackFg = enable;
			}
		}
	}

	/// <summary>
	/// Returns the sub-unit name for the unit, the same key the screen uses.
	/// </summary>
	public string GetUnitIdText(VillageDisp2DCommonHeader.eUnit unit)
	{
		return this.m_UnitNames[(int)unit];
	}

	/// <summary>
	/// Collects "com_numd_1", "com_numd_2" and so on while the layout has such a view, stopping at
	/// the first gap; with no "com_numd_1" the result is empty.
	/// </summary>
	private string[] GetNumStringList(VillageDisp2DCommonHeader.eUnit unit)
	{
		nsComDisp2DScreen.UnitLayout2 unitLayout = this.GetUnitLayout(unit);
		List<string> list = new List<string>();
		int num = 1;
		while (unitLayout.GetViewBase(new string[]
		{
			"com_numd_" + num.ToString()
		}, false) != null)
		{
			list.Add("com_numd_" + num.ToString());
			num++;
		}
		return list.ToArray();
	}

	/// <summary>
	/// Registers a touch-up handler that routes to OnButton with the unit number attached.
	/// </summary>
	private void RegUnitButton(string label, string[] ids, VillageDisp2DCommonHeader.eUnit unit, nsComDisp2DScreen.UnitLayout2Define.ePresetSE se)
	{
		this.GetUnitLayout(unit).AddButtonEvent(label, (int)unit, ids, ViewBase2.eTouchState.TOUCH_UP, new Layout2TouchInfo.EventCallback(this.OnButton), nsComDisp2DScreen.UnitLayout2.eDISP.VISIBLE, se, false, true);
	}

	/// <summary>
	/// Turns the button number back into an eUnit and passes it to every registered callback.
	/// </summary>
	public void OnButton(Layout2TouchInfo info)
	{
		VillageDisp2DCommonHeader.eUnit unit = (VillageDisp2DCommonHeader.eUnit)info.No;
		for (int i = 0; i < this.m_BtnEvent.Count; i++)
		{
			this.m_BtnEvent[i](unit);
		}
	}

	/// <summary>
	/// Appends without checking for duplicates, so a callback added twice runs twice per press.
	/// </summary>
	public void SetButtonEventCallback(VillageDisp2DCommonHeader.ButtonEvent cb)
	{
		this.m_BtnEvent.Add(cb);
	}

	/// <summary>
	/// Hiding also clears the player name and level texts, which ContMain fills again on its next
	/// update.
	/// </summary>
	public void SetDisp(bool disp)
	{
		this.m_Screen.SetDisp(disp);
		if (!disp)
		{
			this.ResetText();
		}
	}

	public void SetUnitDisp(VillageDisp2DCommonHeader.eUnit unit, bool disp)
	{
		this.GetUnitLayout(unit).SetRootDisp(disp);
	}

	/// <summary>
	/// The label table follows eUnit order, so the unit value picks its own button.
	/// </summary>
	public void SetUnitGrayOut(VillageDisp2DCommonHeader.eUnit unit, bool on)
	{
		string[] array = new string[]
		{
			"BTN_PLAYER",
			"BTN_MONEY",
			"BTN_MAT",
			"BTN_MAG",
			"BTN_HOME",
			"BTN_CLOSE",
			"BTN_CLOSE_S",
			"BTN_BACK"
		};
		// Gray-out sets the button to INVISIBLE; turning it off sets DRAW_MIRROR.
		this.GetUnitLayout(unit).SetButtonEventDisp(array[(int)unit], (!on) ? nsComDisp2DScreen.UnitLayout2.eDISP.DRAW_MIRROR : nsComDisp2DScreen.UnitLayout2.eDISP.INVISIBLE);
		// For the three resource units the looping effect view is hidden while grayed out and
		// shown again afterwards.
		if (unit == VillageDisp2DCommonHeader.eUnit.MONEY)
		{
			this.m_SwfView[1].SetDisp(!on);
		}
		else if (unit == VillageDisp2DCommonHeader.eUnit.MATERIAL)
		{
			this.m_SwfView[2].SetDisp(!on);
		}
		else if (unit == VillageDisp2DCommonHeader.eUnit.MAG_STONE)
		{
			this.m_SwfView[3].SetDisp(!on);
		}
	}

	public void SetTouchCheck(bool on)
	{
		this.m_Screen.SetTouchCheck(on);
	}

	/// <summary>
	/// Moves the unit's root and, by default, makes it visible.
	/// </summary>
	public void SetUnitPos(VillageDisp2DCommonHeader.eUnit unit, float x, float y, bool disp = true)
	{
		this.GetUnitLayout(unit).SetRootPos(x, y);
		this.GetUnitLayout(unit).SetRootDisp(disp);
	}

	public nsComDisp2DScreen.UnitLayout2 GetUnitLayout(VillageDisp2DCommonHeader.eUnit unit)
	{
		return this.m_Screen.GetUnit(this.m_UnitNames[(int)unit], true);
	}

	public bool GetUnitLayoutDisp(VillageDisp2DCommonHeader.eUnit unit)
	{
		return this.GetUnitLayout(unit).IsRootDisp();
	}

	public void ResetText()
	{
		TextView2 textView = this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).GetViewBase(new string[]
		{
			"tx_common_hd_pl_name"
		}, true) as TextView2;
		textView.ResetText();
		textView = (this.GetUnitLayout(VillageDisp2DCommonHeader.eUnit.PLAYER).GetViewBase(new string[]
		{
			"tx_common_hd_pl_lv"
		}, true) as TextView2);
		textView.ResetText();
	}

	/// <summary>
	/// Tests the whole screen for a layout hit; the name argument is not used.
	/// </summary>
	public bool ChkHitRealTime(float posx, float posy, string name = null)
	{
		return this.m_Screen.IsHitLayoutImage(null, posx, posy, (ViewBase2[])null);
	}

	/// <summary>
	/// Covers every sub-unit from PLAYER to BACK; the base unit is not among them.
	/// </summary>
	public void SetLayer(Render2DManager.eLayer layer)
	{
		for (VillageDisp2DCommonHeader.eUnit eUnit = VillageDisp2DCommonHeader.eUnit.PLAYER; eUnit < VillageDisp2DCommonHeader.eUnit.NUM; eUnit++)
		{
			this.SetUnitLayer(eUnit, layer);
		}
	}

	public void SetUnitLayer(VillageDisp2DCommonHeader.eUnit unit, Render2DManager.eLayer layer)
	{
		this.GetUnitLayout(unit).SetRootLayer(layer);
	}

	/// <summary>
	/// Returns true when the live value of the resource equals its snapshot, i.e. nothing changed;
	/// with stop set, that case also stops the animation and resets it to NONE.
	/// </summary>
	private bool ChkGetValue(VillageDisp2DCommonHeader.eGetAnime anime, bool stop)
	{
		int num = 0;
		int num2 = (int)anime;
		if (anime == VillageDisp2DCommonHeader.eGetAnime.MONEY)
		{
			num = ComUser.MoneyRest;
		}
		else if (anime == VillageDisp2DCommonHeader.eGetAnime.MAT)
		{
			num = ComUser.MaterialRest;
		}
		else if (anime == VillageDisp2DCommonHeader.eGetAnime.MAG)
		{
			num = ComUser.MagStoneRest;
		}
		if (stop && num == this.m_PrevValue[num2])
		{
			this.StopGetAnime(anime);
		}
		return num == this.m_PrevValue[num2];
	}

	/// <summary>
	/// Snapshots the current value and marks the slot PREPARE, so it must be called before the
	/// value changes for the count-up to start from the old number.
	/// </summary>
	public void PrepareGetAnime(VillageDisp2DCommonHeader.eGetAnime anime)
	{
		int num = (int)anime;
		this.m_GetStep[num] = VillageDisp2DCommonHeader.eGetAnimeStep.PREPARE;
		if (anime == VillageDisp2DCommonHeader.eGetAnime.MONEY)
		{
			this.m_PrevValue[num] = ComUser.MoneyRest;
		}
		else if (anime == VillageDisp2DCommonHeader.eGetAnime.MAT)
		{
			this.m_PrevValue[num] = ComUser.MaterialRest;
		}
		else if (anime == VillageDisp2DCommonHeader.eGetAnime.MAG)
		{
			this.m_PrevValue[num] = ComUser.MagStoneRest;
		}
	}

	/// <summary>
	/// Prepares all three resources at once, with the same effect as calling the single version for
	/// each.
	/// </summary>
	public void PrepareGetAnime()
	{
		this.m_GetStep[4] = VillageDisp2DCommonHeader.eGetAnimeStep.PREPARE;
		this.m_GetStep[5] = VillageDisp2DCommonHeader.eGetAnimeStep.PREPARE;
		this.m_GetStep[6] = VillageDisp2DCommonHeader.eGetAnimeStep.PREPARE;
		this.m_PrevValue[4] = ComUser.MoneyRest;
		this.m_PrevValue[5] = ComUser.MaterialRest;
		this.m_PrevValue[6] = ComUser.MagStoneRest;
	}

	/// <summary>
	/// Starts the one-shot animation only from PREPARE and only if the value changed since the
	/// snapshot; an unchanged value resets the slot to NONE instead.
	/// </summary>
	public void PlayGetAnime(VillageDisp2DCommonHeader.eGetAnime anime)
	{
		int num = (int)anime;
		if (this.m_GetStep[num] == VillageDisp2DCommonHeader.eGetAnimeStep.PREPARE && !this.ChkGetValue(anime, true) && this.m_SpriteAnime != null && this.m_SpriteAnime[num] != null)
		{
			this.m_SpriteAnime[num].PlayOnceByLabel(0, 1);
			this.m_SpriteAnime[num].SetDisp(true);
			this.m_SwfView[num].SetDisp(true);
			this.m_GetStep[num] = VillageDisp2DCommonHeader.eGetAnimeStep.PLAYING;
		}
	}

	/// <summary>
	/// Applies the single PlayGetAnime rule to each of slots 4 to 6.
	/// </summary>
	public void PlayGetAnime()
	{
		for (int i = 4; i < 7; i++)
		{
			if (this.m_GetStep[i] == VillageDisp2DCommonHeader.eGetAnimeStep.PREPARE && !this.ChkGetValue((VillageDisp2DCommonHeader.eGetAnime)i, true) && this.m_SpriteAnime != null && this.m_SpriteAnime[i] != null)
			{
				this.m_SpriteAnime[i].PlayOnceByLabel(0, 1);
				this.m_SpriteAnime[i].SetDisp(true);
				this.m_SwfView[i].SetDisp(true);
				this.m_GetStep[i] = VillageDisp2DCommonHeader.eGetAnimeStep.PLAYING;
			}
		}
	}

	/// <summary>
	/// Stops and hides the sprite when it exists, and always resets the state to NONE so the live
	/// value shows next frame.
	/// </summary>
	public void StopGetAnime(VillageDisp2DCommonHeader.eGetAnime anime)
	{
		int num = (int)anime;
		if (this.m_SpriteAnime != null && this.m_SpriteAnime[num] != null)
		{
			this.m_SpriteAnime[num].Stop();
			this.m_SwfView[num].SetDisp(false);
		}
		this.m_GetStep[num] = VillageDisp2DCommonHeader.eGetAnimeStep.NONE;
	}

	/// <summary>
	/// Stops all three gain animations, with the same rules as the single version.
	/// </summary>
	public void StopGetAnime()
	{
		for (int i = 4; i < 7; i++)
		{
			if (this.m_SpriteAnime != null && this.m_SpriteAnime[i] != null)
			{
				this.m_SpriteAnime[i].Stop();
				this.m_SwfView[i].SetDisp(false);
			}
			this.m_GetStep[i] = VillageDisp2DCommonHeader.eGetAnimeStep.NONE;
		}
	}

	/// <summary>
	/// True only while the slot is PLAYING and its sprite still runs; after the sprite ends it
	/// reads false even before ContMain resets the state.
	/// </summary>
	public bool IsPlayGetAnime(VillageDisp2DCommonHeader.eGetAnime anime)
	{
		int num = (int)anime;
		return this.m_GetStep[num] == VillageDisp2DCommonHeader.eGetAnimeStep.PLAYING && this.m_SpriteAnime[num].IsPlaying();
	}

	/// <summary>
	/// True if any of the three gain animations is still running.
	/// </summary>
	public bool IsPlayGetAnime()
	{
		for (int i = 4; i < 7; i++)
		{
			if (this.m_GetStep[i] == VillageDisp2DCommonHeader.eGetAnimeStep.PLAYING && this.m_SpriteAnime[i].IsPlaying())
			{
				return true;
			}
		}
		return false;
	}
}
