using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The battle as BattleMain joins it. BattleScene.InitStart makes the BattleMain; the start reply goes
// through NetBase.DidSuccess into BattleParameterSetting; the load pass makes the units' models (BattleLoad's
// CONT_DATA_INIT and model steps); BattleMain.ContBattleMain then runs BattleCalc.DoUpdate once a frame.
public class BattleTests
{
	static readonly List<GameObject> s_Made = new List<GameObject>();

	// A model as its art holds it: a root with an Animation and the named bones.
	static GameObject Art(string name, params string[] bones)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<Animation>();
		foreach (string b in bones) new GameObject(b).transform.parent = go.transform;
		go.SetActive(false);
		s_Made.Add(go);
		return go;
	}

	// Master rows as ComLoad writes them: weapons (life, attack, speed), characters, one skill, the skill level-up and
	// torch tables and the other settings.
	static void Master(int allyAtk, int enemyAtk)
	{
		int[,,] up = ParamCommon.WeaponRareParamUpTbl;
		for (int stat = 0; stat < 5; stat++) { up[0, 0, stat * 8 + 1] = 100; up[0, 0, stat * 8 + 3] = 100; }
		Weapon(1, 101, allyAtk);
		Weapon(2, 102, enemyAtk);
		Weapon(3, TutorialFriendWeapon, allyAtk);
		foreach (int id in new[] { 1, 2, 43 })
		{
			ParamChara c = ParamCommon.GetCharaFromDataNo(id);
			for (int i = 0; i < ParamChara.PARAM_ITEM_NUM; i++) c.SetParam(i, 0);
			c.SetParam(ParamChara.CHARA_ID, id);
			c.SetParam(ParamChara.LEVEL_MAX, 99);
		}
		// Skill 7: when its unit's HP is at or below half, heal that unit by 100.
		ParamSkill heal = ParamCommon.GetSkill(7);
		heal.SetParam(ParamSkill.DATA_NO, 7);
		heal.SetParam(ParamSkill.CON_TYPE, 3);
		heal.SetParam(ParamSkill.CON_TERM, 50);
		heal.SetParam(ParamSkill.EFF_TARGET, 1);
		heal.SetParam(ParamSkill.EFF_A_TYPE, 18);
		heal.SetParam(ParamSkill.EFF_A_PARAM_LV01, 100);
		SkillLevelUpData.m_CostPerTbl = new int[,] { { 100 } };
		SkillLevelUpData.m_ChargeTimePerTbl = new int[,] { { 100 } };
		ComUser.m_SkillLevelUpData_Length_Level = 1;
		TorchLevelData.TORCH_LEVEL_MAX = 3;
		TorchLevelData.m_ListTbl = new int[,] { { 0, 0, 1 }, { 10, 50, 10 }, { 20, 100, 10 }, { 30, 150, 10 } };
		OtherSettingsData.m_SettingParams = new int[20][];
		for (int i = 0; i < 20; i++) OtherSettingsData.m_SettingParams[i] = new int[3];
	}

	// The friend that the first tutorial quest makes up carries weapon 2 and character 43 (ComTutorial.BATTLE_FRIEND_*).
	const int TutorialFriendWeapon = 2;

	static void Weapon(int no, int id, int atk)
	{
		ParamWeapon w = ParamCommon.GetWeapon(no);
		for (int i = 0; i < ParamWeapon.PARAM_ITEM_NUM; i++) w.SetParam(i, 0);
		w.SetParam(ParamWeapon.WEAPON_ID, id);
		w.SetParam(ParamWeapon.WEAPON_NO, no);
		w.SetParam(ParamWeapon.LIFE_LOW, 300); w.SetParam(ParamWeapon.LIFE_HIGH, 300);
		w.SetParam(ParamWeapon.ATK_LOW, atk); w.SetParam(ParamWeapon.ATK_HIGH, atk);
		w.SetParam(ParamWeapon.DEF_LOW, 10); w.SetParam(ParamWeapon.DEF_HIGH, 10);
		w.SetParam(ParamWeapon.MOVE_SPEED, 300);
		w.SetParam(ParamWeapon.ATK_SPEED, 30);
		w.SetParam(ParamWeapon.ATK_RANGE, 100);
		w.SetParam(ParamWeapon.SALLY_COST, 1);
	}

	// SoloChallenge/startSoloQuest: our fortress 400, theirs 500, a reserve unit on our side, one enemy on lane 1.
	const string START = @"{""param"":{""sc"":""0"",""battleId"":""77"",""cpuId"":""1"",""cpuCorpsName"":""red"",""cpuTorchHp"":""500"",""drawNo"":""3"",
""battleFieldNo"":""2"",""winCondition"":""0"",""limitTime"":""180"",""loopStartTime"":""999"",""loopTime"":""0"",""loopCount"":""0"",""bossId"":""-1"",
""laneDistance"":""1000"",""wrathHp"":""400"",""battleInitCost"":""50"",""battleMaxCost"":""50"",""facilityEclipseEffect"":""0"",""userCorpsList"":[],
""reserveUnitData"":{""mCharacterId"":""1"",""characterLevel"":""1"",""mWeaponId"":""101"",""weaponLevel"":""1"",""weaponRank"":""0"",""pSkill1Id"":""SKILL"",""pSkill1Level"":""1""},
""cpuCorpsList"":[{""unitId"":""5"",""mCharacterId"":""2"",""mCharacterLevel"":""1"",""mWeaponId"":""102"",""mWeaponLevel"":""1"",""lineNo"":""1"",""winTarget"":""0"",
""eclipseFlag"":""0"",""triggerCondition"":""1"",""triggerParam"":""0"",""triggerTime"":""0"",""hpCorrection"":""20"",""dropRewardKind"":""-1"",""dropRewardValue"":""-1""}]}}";

	// The Battle scene's objects the battle finds by name or type, then the BattleMain as BattleScene.InitStart makes it.
	static BattleMain NewBattle(ComBattle.eBattleType type, int allyAtk, int enemyAtk)
	{
		GameStart.Ensure();
		Master(allyAtk, enemyAtk);
		ComBattle.Reset();
		// No facility bonus: the player has no buildings.
		ComUser.SetOwnerFacClear();
		ComBattle.BattleType = type;
		foreach (string name in new[] { "BillboardRenderer", "Main Camera", "Main Camera 2" })
			s_Made.Add(GameStart.SceneObject("Battle/" + name));
		foreach (string hp in new[] { "rt_hp_t", "rt_hp_et" })
			Resources.RegisterPrefab("3D/RenderTexture/rt_hp/" + hp, () => Art(hp, "HPscale", "damage_add"));
		// The effect art is not in the repo either: the battle runs in the game's low-texture mode, which plays none.
		ComUpdate.Instance.LowTextureFg = true;
		// No asset list: the units' models are BattleData's blank ones, without motion clips. A test before may have left
		// the shipped list loaded, whose model bundles no server serves here: the models would fail to load.
		AssetBundleData.ListAssetFileNum = -1;
		BattleMain main = new BattleMain(null);
		s_Made.Add(new GameObject("EffectManager"));
		s_Made[s_Made.Count - 1].AddComponent<EffectManager>();
		s_Made.Add(GameObject.Find("Effect Root"));
		main.Sound.InitStart();
		return main;
	}

	// BattleLoad's CONT_DATA_INIT and model steps (the background and fortresses come from asset bundles, which the
	// repo lacks: their art stands in), then the calc's LOAD_COMP frame. The intro direction shows the start UI from the
	// battle layouts, also not in the repo; the battle goes on from where that direction ends (START_WAIT).
	static void Load(BattleMain main)
	{
		main.Calc.InitFunc();
		for (int ct = 0; ct < main.Calc.unitLength; ct++)
			Assert.True(GameStart.RunUntil(() => main.Calc.BattleData.LoadCharaModel(ct) == eLoadStat.SUCCESS));
		main.Calc.BgEffectSetting();
		main.Calc.BgModel.InitializeBgModel(Art("bg", "ef_guide", "start"));
		GameObject[] fort = { Art("fort", "torch", "hit"), Art("fort", "torch", "hit"), Art("fort", "torch", "hit"), Art("fort", "torch", "hit") };
		main.Calc.BgModel.InitializeOtherModel(fort, fort, false, false);
		main.Calc.GameState = BattleCalc.EStateType.LOAD_COMP;
		main.Calc.DoUpdate();
		main.Calc.GameState = BattleCalc.EStateType.START_WAIT;
	}

	// ContBattleMain: one DoUpdate a frame with auto on, until BattleMain has a result. The blank models carry no motion
	// clips, so the hit event an attack clip carries (MotionCallbackHandler.CallbackActionTiming "11") is sent here while
	// an attack waits for it. Once a side has won, the player taps through the victory display.
	static void Fight(BattleMain main, Func<bool> done = null)
	{
		main.AutoFg = true;
		for (int f = 0; f < 6000 && main.BattleResult < 0 && (done == null || !done()); f++)
		{
			foreach (BattleUnitInfo u in main.Calc.unitInfo)
				if (u.goFlag && (u.atkCalcFlag || SkillHits(u))) BattleMotion.CallbackActionTiming("11", "", u.id.ToString());
			Input.SetMouse(new Vector3(480, 320, 0), main.Calc.Win != BattleCalc.EWinType.NONE && f % 4 < 2);
			Application.RunFrames(1);
			main.Calc.DoUpdate();
		}
		Input.SetMouse(Vector3.zero, false);
	}

	static bool SkillHits(BattleUnitInfo u)
	{
		for (int i = 0; i < 5; i++)
			if (u.GetSkillNow(i).step == BattleSkill.InvoSkill.EInvoSkillStep.EFF) return true;
		return false;
	}

	// Leaving the battle: the calc releases its models (as BattleMain.ContChangeScene has it do) and the scene's objects go.
	static void Leave(BattleMain main)
	{
		main.Calc.Delete();
		foreach (GameObject go in s_Made) UnityEngine.Object.Destroy(go);
		s_Made.Clear();
		Application.RunFrames(1);
		ComUpdate.Instance.LowTextureFg = false;
	}

	static BattleMain Quest(int allyAtk, int enemyAtk, int allySkill = 0)
	{
		BattleMain main = NewBattle(ComBattle.eBattleType.SOLO, allyAtk, enemyAtk);
		new BattleNetStoryQuestInitParam(main).DidSuccess(Responder.Reply(START.Replace("SKILL", allySkill.ToString())), false);
		Load(main);
		return main;
	}

	static byte[] Ints(params int[] v)
	{
		byte[] b = new byte[v.Length * 4];
		for (int i = 0; i < v.Length; i++) BitConverter.GetBytes(v[i]).CopyTo(b, i * 4);
		return b;
	}

	[Fact]
	public void QuestStartReply_SetsUpTheFieldAndBothCorps()
	{
		BattleMain main = NewBattle(ComBattle.eBattleType.SOLO, 40, 40);
		try
		{
			BattleNetStoryQuestInitParam net = new BattleNetStoryQuestInitParam(main);
			net.DidSuccess(Responder.Reply(START.Replace("SKILL", "7")), false);

			Assert.True(net.ChkSuccess());
			Assert.Equal(77, main.BattleId);
			Assert.Equal(2, ComBattle.FieldNo);
			Assert.Equal(0, ComBattle.WinCondition);
			Assert.Equal(3, ComBattle.QuestLotId);
			BattleDataInfo info = main.Calc.btlDataInfo;
			Assert.Equal(new[] { 400, 500 }, info.imperialHp);
			Assert.Equal(180, info.gameTime);
			Assert.Equal(1000, info.fieldWidth);
			List<PlayerDataInfo> units = main.Calc.btlPlayerInfo;
			Assert.Equal(2, units.Count);
			// The reserve unit fights on our side as a supporter, its life from its weapon's master row.
			Assert.Equal(eTeamSide.SIDE_A, units[0].side);
			Assert.True(units[0].supporter);
			Assert.Equal(101, units[0].weaponId);
			Assert.Equal(300, units[0].life);
			Assert.Equal(7, units[0].skill1_id);
			Assert.True(main.WeaponData[0][0].m_FriendFg);
			// The enemy: its weapon's life plus the reply's HP correction, on lane 1 (lineNo counts from 1).
			Assert.Equal(eTeamSide.SIDE_B, units[1].side);
			Assert.Equal(5, units[1].unitId);
			Assert.Equal(320, units[1].life);
			Assert.Equal(eBattleRane.RANE_1, units[1].raneNo);
			Assert.False(units[1].winTargetFlag);
		}
		finally { Leave(main); }
	}

	[Fact]
	public void TutorialBattle_TakesBothCorpsFromTheBundledTutorialOrgs()
	{
		// UserOrgListTutorial: 4 rows [chara, chara level, weapon id, weapon level], then the skill tutorial's 4 rows.
		List<int> user = new List<int> { 1, 3, 101, 2 };
		for (int i = 0; i < 7; i++) user.AddRange(new[] { 0, 0, 0, 0 });
		GameStart.Bundled("Param/UserOrgListTutorial", Ints(user.ToArray()));
		// CpuOrgListTutorial: one org [id, map, limit, lane distance, win terms, fortress HP, boss unit, loop x3] and its
		// 20 units [id, chara, level, weapon, weapon level, lane, win target, corps, trigger x3, drop x2, HP correction].
		List<int> cpu = new List<int> { 1, 1, 4, 60, 1200, 0, 700, 2, 999, 0, 0 };
		cpu.AddRange(new[] { 1, 2, 1, 102, 1, 2, 0, 0, 1, 0, 0, 0, 0, 0 });
		cpu.AddRange(new[] { 2, 2, 1, 102, 1, 1, 1, 0, 1, 0, 0, 0, 0, 50 });
		for (int j = 2; j < 20; j++) cpu.AddRange(new int[14]);
		GameStart.Bundled("Param/CpuOrgListTutorial", Ints(cpu.ToArray()));

		BattleMain main = NewBattle(ComBattle.eBattleType.TUTORIAL, 40, 40);
		try
		{
			// What BattleMain.ContStartAccess does for the tutorial in place of a server start.
			ComLoad.ContTutoUserOrgListLoad();
			ComLoad.ContTutoCpuOrgListLoad();
			main.Calc.btlParamSet.SetUnitDataUnitParamTest(true);

			BattleDataInfo info = main.Calc.btlDataInfo;
			Assert.Equal(new[] { 10000, 700 }, info.imperialHp);
			Assert.Equal(1200, info.fieldWidth);
			Assert.Equal(4, ComBattle.FieldNo);
			Assert.Equal(0, ComBattle.WinCondition);
			List<PlayerDataInfo> units = main.Calc.btlPlayerInfo;
			Assert.Equal(3, units.Count);
			Assert.Equal(eTeamSide.SIDE_A, units[0].side);
			Assert.True(units[0].readerFlag);
			Assert.Equal(101, units[0].weaponId);
			Assert.Equal(3, units[0].charLevel);
			Assert.Equal(0, info.leaderUnitNo[0]);
			// The CPU corps: lanes counted from 1, the boss by its place in the org, the win target and HP correction.
			Assert.Equal(eTeamSide.SIDE_B, units[1].side);
			Assert.Equal(eBattleRane.RANE_2, units[1].raneNo);
			Assert.False(units[1].bossFlag);
			Assert.Equal(300, units[1].life);
			Assert.Equal(eBattleRane.RANE_1, units[2].raneNo);
			Assert.True(units[2].bossFlag);
			Assert.True(units[2].winTargetFlag);
			Assert.Equal(350, units[2].life);

			// With its default argument the setup leaves our side empty and takes the enemies from the same CPU org.
			main.Calc.btlParamSet.SetUnitDataUnitParamTest();
			Assert.Equal(new[] { eTeamSide.SIDE_B, eTeamSide.SIDE_B }, units.ConvertAll(u => u.side).ToArray());
		}
		finally
		{
			Leave(main);
			ComBattle.Reset();
			GameStart.Bundled("Param/UserOrgListTutorial", null);
			GameStart.Bundled("Param/CpuOrgListTutorial", null);
		}
	}

	[Fact]
	public void TutorialBattle_TheThirdKillsStepGoesOnWhenTwoFallInOneFrame()
	{
		// The first tutorial battle at STEP19, which waits for the third kill; the third and fourth fell together.
		BattleMain main = NewBattle(ComBattle.eBattleType.TUTORIAL, 40, 40);
		try
		{
			// As BattleCalc.InitFunc makes it.
			BattleTutoCont tuto = new BattleTutoCont(main.Calc);
			tuto.InitStart();
			Assert.Equal(BattleTutoCont.eTutoNo.BATTLE, tuto.TutoNo);
			const System.Reflection.BindingFlags FIELD = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			foreach (string f in new[] { "m_TutoStep", "m_TutoStepReq" })
				typeof(BattleTutoCont).GetField(f, FIELD).SetValue(tuto, (int)BattleTutoCont.eTutoStep.STEP19);
			long[] killed = main.Calc.btlDataInfo.killEnemyUnitId;
			for (int i = 0; i < killed.Length; i++) killed[i] = i < 4 ? 10 + i : -1;

			tuto.Updata();
			tuto.Updata();

			Assert.Equal((int)BattleTutoCont.eTutoStep.STEP19B, tuto.TutoStep);
		}
		finally { Leave(main); ComBattle.Reset(); BattleDispState.s_Main_AutoPause_Disable = false; }
	}

	[Fact]
	public void Fight_TheSideWhoseFortressFallsFirstLoses()
	{
		BattleMain main = Quest(80, 30);
		try
		{
			Fight(main);
			Assert.Equal(BattleCalc.EWinType.TEAM_A, main.Calc.Win);
			Assert.Equal(0, main.Calc.GetImperialHp(1));
			Assert.True(main.Calc.GetImperialHp(0) > 0);
			Assert.Equal(1, main.BattleResult);
			Assert.Equal(ComBattle.eResultType.WIN, ComBattle.ResultType);
		}
		finally { Leave(main); }

		main = Quest(20, 120);
		try
		{
			Fight(main);
			Assert.Equal(BattleCalc.EWinType.TEAM_B, main.Calc.Win);
			Assert.Equal(0, main.Calc.GetImperialHp(0));
			Assert.True(main.Calc.GetImperialHp(1) > 0);
			Assert.Equal(2, main.BattleResult);
			Assert.Equal(ComBattle.eResultType.LOSE, ComBattle.ResultType);
		}
		finally { Leave(main); }
	}

	[Fact]
	public void Retry_TheLostBattlesDirectionLeavesTheCameraWhereTheNextInitFindsIt()
	{
		// The result's direction (BattleMain.ContDirResult1Sub1) after SetDirResult hid every unit puts the camera on the
		// unit it poses; the retry's InitFunc (BattleCalc INIT_RETRY) then finds "Main Camera" and "Main Camera 2" by name.
		BattleMain main = Quest(20, 120);
		try
		{
			Fight(main);
			Assert.Equal(BattleCalc.EWinType.TEAM_B, main.Calc.Win);
			main.Calc.SetDirResult();
			main.Calc.DirScene.ContBattleResultMain(false);
			main.Calc.InitFunc();
			Assert.NotNull(GameObject.Find("Main Camera 2"));
		}
		finally { Leave(main); }
	}

	[Fact]
	public void RaidTutorial_TimeUpWithTheBossStandingIsADraw()
	{
		// A raid (win condition 1: beat the win target) in the friend tutorial, its time already up.
		BattleMain main = NewBattle(ComBattle.eBattleType.CORPS, 40, 40);
		try
		{
			ComBattle.TutoBattleReqFg = true;
			ComBattle.QuestNo = 1001001;
			// With the raid tutorial (11) cleared, the reply's time limit stands (else a raid gets 60 s).
			ComTutorial.SetTutoClearFg(11, 1);
			string raid = START.Replace("SKILL", "0").Replace("\"winCondition\":\"0\"", "\"winCondition\":\"1\"")
				.Replace("\"winTarget\":\"0\"", "\"winTarget\":\"1\"").Replace("\"limitTime\":\"180\"", "\"limitTime\":\"0\"")
				.Replace("\"reserveUnitData\"", "\"raidTotalHp\":\"5000\",\"totalDamage\":\"1000\",\"noReserve\"");
			new BattleNetRaidStart(main).DidSuccess(Responder.Reply(raid), false);
			Load(main);
			Fight(main);

			Assert.Equal(BattleCalc.EWinType.TEAM_DRAW, main.Calc.Win);
			Assert.Equal(0, main.BattleResult);
			Assert.Equal(ComBattle.eResultType.DRAW, ComBattle.ResultType);
			Assert.Equal(1000, ComBattle.CorpsDamage);
		}
		finally { Leave(main); ComBattle.Reset(); }
	}

	[Fact]
	public void Init_TakesTheCorpsFlagOfTheFirstUnitThatCarriesOne()
	{
		BattleMain main = NewBattle(ComBattle.eBattleType.SOLO, 40, 40);
		try
		{
			new BattleNetStoryQuestInitParam(main).DidSuccess(Responder.Reply(START.Replace("SKILL", "0").Replace("\"eclipseFlag\":\"0\"", "\"eclipseFlag\":\"3\"")), false);
			Load(main);
			Assert.Equal(3, main.Calc.corpsFlag);
		}
		finally { Leave(main); }
	}

	[Fact]
	public void HealSkill_RestoresItsUnitOnceItsHpFallsToHalf()
	{
		// Our reserve unit carries skill 7.
		BattleMain main = Quest(10, 60, 7);
		try
		{
			BattleUnitInfo ally = main.Calc.GetUnitInfo(0);
			int before = -1, healed = -1, last = ally.life;
			Fight(main, () =>
			{
				if (ally.life > last) { before = last; healed = ally.life; }
				last = ally.life;
				return healed >= 0;
			});

			// Its first rise in life: from at most half, by the skill's 100 less the damage spread (0 to 4).
			Assert.InRange(before, 1, ally.lifeMax / 2);
			Assert.InRange(healed - before, 96, 100);
		}
		finally { Leave(main); }
	}

	[Fact]
	public void ResultReply_FillsTheRewardsAndExperienceTheResultScreenShows()
	{
		BattleMain main = NewBattle(ComBattle.eBattleType.SOLO, 40, 40);
		try
		{
			new BattleNetResult(main).DidSuccess(Responder.Reply(@"{""param"":{""sc"":""0"",""playerExp"":""120"",""eventPoint"":""15"",""eventType"":""2"",
""rewardList"":[{""rewardKind"":""5"",""rewardValue"":""0"",""rewardCount"":""300""}],
""dropList"":[{""rewardKind"":""1"",""rewardValue"":""101"",""rewardCount"":""1""},{""rewardKind"":""3"",""rewardValue"":""8"",""rewardCount"":""2""}],
""completeRewardKind"":""3"",""completeRewardValue"":""9"",""completeRewardCount"":""1"",
""weaponExpList"":[{""weaponId"":""555"",""exp"":""40""}],""characterExpList"":[{""characterId"":""666"",""exp"":""30""}],
""firstRewardKind"":""4"",""firstRewardValue"":""12"",""firstRewardCount"":""5"",""findRaidType"":""1"",""findRareRaidFlg"":""1""}}"), false);

			Assert.Equal(120, main.GetExpPlayer);
			Assert.Equal(15, main.EventPoint);
			Assert.Equal(2, main.ResultEventType);
			Assert.Equal(new[,] { { 5, 0, 300 } }, main.RewardList);
			Assert.Equal(new[,] { { 1, 101, 1 }, { 3, 8, 2 } }, main.DropList);
			Assert.Equal(new[] { 3, 9, 1 }, main.CompRewardData);
			Assert.Equal(new long[,] { { 555, 40 } }, main.GetExpWeapon);
			Assert.Equal(new long[,] { { 666, 30 } }, main.GetExpChara);
			Assert.Equal(4, ComBattle.FirstRewardKind);
			Assert.Equal(12, ComBattle.FirstRewardValue);
			Assert.Equal(5, ComBattle.FirstRewardCount);
			Assert.Equal(ComBattle.eCorpsBattleType.INIT_RAID, ComBattle.FindRaidFg);
			Assert.True(ComBattle.FindRareRaidFg);
		}
		finally { Leave(main); ComBattle.Reset(); }
	}

	// The result screen's character experience (BattleDisp2DResultUnitPanel, OwnerChara.AddExp with the limit check):
	// the levels gained stop at the character's level cap (ParamChara.LEVEL_MAX), however far the table goes on.
	[Fact]
	public void ResultCharaExp_LevelsGainedStopAtTheCharactersLevelCap()
	{
		ParamChara c = ParamCommon.GetCharaFromDataNo(1);
		int cap = c.GetParam(ParamChara.LEVEL_MAX), rare = c.GetParam(ParamChara.RARE);
		int[,] table = (int[,])ParamCommon.CharaLevelUpParamTbl.Clone();
		try
		{
			c.SetParam(ParamChara.LEVEL_MAX, 3);
			c.SetParam(ParamChara.RARE, 0);
			// Level L takes (L - 1) * 200 experience, so 1000 would reach level 6.
			for (int l = 0; l < table.GetLength(1); l++) ParamCommon.CharaLevelUpParamTbl[0, l] = l * 200;
			OwnerChara chara = new OwnerChara(0) { CharaNo = 1, Level = 1, Exp = 0 };
			float[] per = new float[3];
			Assert.Equal(2, chara.AddExp(1000, per, true));
			Assert.Equal(3f, per[1]);
		}
		finally
		{
			c.SetParam(ParamChara.LEVEL_MAX, cap);
			c.SetParam(ParamChara.RARE, rare);
			ParamCommon.CharaLevelUpParamTbl = table;
		}
	}
}
