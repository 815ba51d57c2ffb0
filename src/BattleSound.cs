/*
 * Drives battle audio: it sets up sound channels, loads the battle and win BGM and the common SE,
 * and loads or releases character and enemy voice bundles. The per-frame ContMain switches BGM
 * according to the battle's main step. Voice loading is spread over repeated InitCharaVoiceStart
 * calls: each call handles one character or enemy, and the final call marks all loaded bundles and
 * resets. m_Main, m_DeviceVolOff and the voice-load state are static, so the static voice methods
 * depend on a constructed instance for m_Main and on InitStart for the device-volume check. Voice
 * and SE work is skipped whenever the option volume is zero, the device volume was zero at
 * InitStart, or LowTextureFg is set.
 */
using System;

public class BattleSound {
    /// <summary>
    /// Two BGM slots. InitBgmStart replaces slot 0 with the chosen battle track, and slot 1 stays
    /// as it is.
    /// </summary>
    private string[] m_BgmNameList = { "bgm002", "bgm010" };
    /// <summary>
    /// Battle track choices, indexed by ComBattle.BattleBgmNo, which must therefore be 0 to 3.
    /// </summary>
    private string[] m_BgmSetMainNameList = { "bgm002", "bgm003", "bgm004", "bgm005" };

    /// <summary>
    /// Passed to Sound.Initialize in InitStart.
    /// </summary>
    private const int SE_CH_MAX = 16;

	private const int CHARA_VOICE_NUM = 26;

    /// <summary>
    /// Static, so GetCharaVoiceName and SetCharaVoice use whichever BattleMain was passed to the
    /// most recent constructor.
    /// </summary>
    private static BattleMain m_Main;

    public const int TUTORIAL_BGM_NO = 0;

    //----------------------------------------------------------------------------------------------
    // コンストラクタ
    //----------------------------------------------------------------------------------------------
    public BattleSound(BattleMain main)
    {
        m_Main = main;
        // Slots of asset data numbers for voice bundles loaded during the current pass. -1 marks a
        // free slot, and slots are filled from the front with no gaps.
        m_VoiceLoadListNo = new int[64];
        m_VoiceLoadStep = 0;
        for (int i = 0; i < m_VoiceLoadListNo.Length; i++)
        {
            m_VoiceLoadListNo[i] = -1;
        }
    }

    //----------------------------------------------------------------------------------------------
    // メインループ
    //----------------------------------------------------------------------------------------------
    public void ContMain()
     {
		// BGM handling depends only on the option volume.
		if (ComOption.GetVolBgmPer () > 0f) {
			ContBgmMain();
		}
		// SE handling also needs the device volume, which is read live here rather than from
		// m_DeviceVolOff.
		if (ComOption.GetVolSePer () > 0f && UtilOs.GetSoundVolume() > 0f) {
			ContSeMain(); 
		}
    }

    //----------------------------------------------------------------------------------------------
    // 初期化系
    //----------------------------------------------------------------------------------------------

	public void InitStart(){
		// Must run before the other Init methods, because it also records m_DeviceVolOff, which
		// they check.
		Sound.Initialize(SE_CH_MAX);
        if (UtilOs.GetSoundVolume() <= 0f)
        {
            m_DeviceVolOff = true;
        }
        else
        {
            m_DeviceVolOff = false;
        }
	}
    public void InitBgmStart()
    {
        if (ComOption.GetVolBgmPer() > 0f)
        {
            // For example, BattleBgmNo 2 puts "bgm004" in slot 0 and passes 4 as the second
            // argument.
            m_BgmNameList[0] = m_BgmSetMainNameList[ComBattle.BattleBgmNo];
            ComSound.LoadBgm(m_BgmNameList, (2 + ComBattle.BattleBgmNo));
        }
    }
    public void InitCommonSeStart()
    {
		if (ComOption.GetVolSePer() > 0f && m_DeviceVolOff == false) 
		{
			// Asset data number 0 is used normally and 1 when LowTextureFg is set.
			int assetNo = 0;
			if (ComUpdate.Instance.LowTextureFg)
			{
				assetNo++;
			}
			Sound.Instance.LoadSe (BattleSeList.m_SeNameList, AssetBundleData.GetAssetDataNo (AssetBundleDef.eKind.SE_DATA, assetNo));	// 共通のSE
			AssetBundleData.SetDeleteData (AssetBundleData.GetAssetDataNo (AssetBundleDef.eKind.SE_DATA, assetNo),false,false);
		}
    }
    /// <summary>
    /// The index of the next character or enemy to load. It counts all characters first and then
    /// continues into enemies.
    /// </summary>
    static int m_VoiceLoadStep = -1;
	static int[] m_VoiceLoadListNo;
    public bool InitCharaVoiceStart() {
		// Nothing is loaded, but true is returned as if loading had finished, and the step is
		// reset so a later pass starts clean.
		if (ComOption.GetVolVoicePer () == 0f || m_DeviceVolOff || ComUpdate.Instance.LowTextureFg) {	// 演出最小フラグが立っていたら読み込まない
			m_VoiceLoadStep = 0;
			return true;
		}

		int i;
		int assetNo = 0;
		string[] voicename;
		string key;
		int ct;
		ParamChara param;
		// k is the number of bundles stored by earlier steps, so each step appends after them and
		// the marking loop below touches every stored bundle.
		int k = 0;
		while (k < m_VoiceLoadListNo.Length && m_VoiceLoadListNo [k] >= 0) {
			k++;
		}
		// The character phase: one entry of VoiceCharaList[0] per call.
		if (m_VoiceLoadStep < m_Main.Load.VoiceCharaList [0].Length) {

			// キャラ
			i = m_VoiceLoadStep;
			assetNo = m_Main.Load.VoiceCharaList[0][i];

			if (assetNo >= 0){	// 表示されているキャラのみ
                // For example, an asset number of 12 gives the key "cv0012".
                key = "cv" + assetNo.ToString("d4");
                // A value of 0 or less means no bundle is registered under the key. The code then
                // falls back to the soldier body asset of that character, when the character
                // exists.
                int dataNo = AssetBundleData.ChkFileName(key, 1);
                if (dataNo <= 0) // 追加DLされたファイルに該当するボイスがなかったため、通常のアセットバンドル検索失敗時にはそのまま続行する。
                {
                    param = ParamCommon.GetCharaFromCharaUniqueId(assetNo);
                    if (param != null)
                    {	// 存在するキャラのみ
                        // 指揮官が持てるのは戦士なので 戦士に限定
                        assetNo = param.GetParam (ParamChara.CHARA_UNIQUE_ID);
                        assetNo = ParamCommon.GetCharaBodyOffset (-1, assetNo);
                        dataNo = AssetBundleData.GetAssetDataNo(ComResources.GetSoldierAssetBundleKind(), assetNo);    // 見た目とボイスのIDを一致させる必要がある（不一致時は後に設定変更する必要がある）
                    }
                }

                // ロード用データが存在するキャラのみ
                if (dataNo > 0) {
                    // 読み込み開始
                    m_VoiceLoadListNo [k] = dataNo;
                    // k is the number of slots in use. A pass can record at most 64 bundles.
                    k++;

                    // 可変パターンぶんのボイスをセットアップ
                    ct = 0;
                    voicename = new string[CHARA_VOICE_NUM];

                    // m_CharaVoiceVariation has 4 columns, so Length/4 is its row count, and
                    // column 1 is the number of variations for row j. For example, row 3 with 2
                    // variations adds "cv0012_03_01" and "cv0012_03_02". The total across all rows
                    // has to fit CHARA_VOICE_NUM (26).
                    for(int j = 0; j < (BattleSeList.m_CharaVoiceVariation.Length / 4); j++){
                        for (int z = 1; z <= BattleSeList.m_CharaVoiceVariation[j,1]; z++) {
                            voicename [ct] = key + "_" + j.ToString ("d2") + "_" + z.ToString ("d2");
                            ct++;
                        }
                    }
                    Sound.Instance.LoadAddSe(voicename, dataNo);
                    voicename = null;
                }
            }
            // The step advances even when nothing was loaded, and false asks the caller to call
            // again.
            m_VoiceLoadStep++;
			return false;   // 1ステップに1キャラずつ読み込む
		}

		// 敵（配置）
        if (m_Main.Load.VoiceEnemyList != null)
        {
            // The step counts on past the characters, so subtracting the character count gives the
            // enemy index.
            i = m_VoiceLoadStep - m_Main.Load.VoiceCharaList[0].Length;
			// When the enemy list is used up, or is null, control falls through to the finishing
			// block.
			if (i < m_Main.Load.VoiceEnemyList.Length) {
			key = "en" + m_Main.Load.VoiceEnemyList[i].ToString("d3");

            // Enemy bundles are found only by key; there is no fallback lookup as there is for
            // characters.
            int dataNo = AssetBundleData.ChkFileName(key, 1);
                if(dataNo > 0){	// ロード用データが存在するキャラのみ
                    // 読み込み開始
                    m_VoiceLoadListNo[k] = dataNo;
                    k++;
                    // 可変パターンぶんのボイスをセットアップ
                    ct = 0;
                    int max = 0;
                    // ボイスの最大数を求める
                    for (int j = 0; j < (int)eCharaVoice.NUM; j++) {
                        // Sums this enemy's variation counts across all eCharaVoice columns, so
                        // the name array is exactly the right size.
                        max += BattleSeList.m_EnemyVoiceVariation [m_Main.Load.VoiceEnemyList [i],j];
                    }
                    voicename = new string[max];
                    for (int j = 0; j < (int)eCharaVoice.NUM; j++) {
                        string sub_key = key + "_" + j.ToString ("d2") + "_";
                        for (int z = 0; z < BattleSeList.m_EnemyVoiceVariation [m_Main.Load.VoiceEnemyList [i],j]; z++) {
                            // Names number from 01. For example, enemy 5 with two variations in
                            // column 6 gives "en005_06_01" and "en005_06_02".
                            voicename [ct] = sub_key + (z + 1).ToString ("d2");
                            ct++;
                        }
                    }
                    Sound.Instance.LoadAddSe(voicename, dataNo);
                    voicename = null;
                }
                m_VoiceLoadStep++;
                return false;
            }
		}

		// Runs only on the final call. Every recorded bundle is passed to SetDeleteData and its
		// slot is freed before unused assets are unloaded.
		for (i = 0; i < k; i++) {
			if (m_VoiceLoadListNo [i] >= 0) {
				AssetBundleData.SetDeleteData (m_VoiceLoadListNo [i],false,false);
				m_VoiceLoadListNo [i] = -1;
			}
		}

        ResourceManager.Instance.UnloadUnusedAssets();

        // Resets the step so that a later load pass starts from the first character.
        m_VoiceLoadStep = 0;

        return true;
    }
    /// <summary>
    /// Releases voices by name rather than by bundle. It always returns true.
    /// </summary>
    public bool ContArenaCharaVoiceRelease()
    {
        int i;
        string key;
        string[] voicename;
        int j, z, ct;
        // キャラ
        for (i = 0; i < m_Main.Load.VoiceCharaList[0].Length; i++)
        {
            // Only characters whose flag in VoiceCharaList[1] equals 1 are released.
            if (m_Main.Load.VoiceCharaList[1][i] == 1)
            {
                int id = m_Main.Load.VoiceCharaList[0][i];
                if (id >= 0)
                {
                    key = "cv" + id.ToString("d4");

                    // 可変パターンぶんのボイスをセットアップ
                    ct = 0;
                    voicename = new string[CHARA_VOICE_NUM];
                    for (j = 0; j < (BattleSeList.m_CharaVoiceVariation.Length / 4); j++)
                    {
                        for (z = 1; z <= BattleSeList.m_CharaVoiceVariation[j, 1]; z++)
                        {
                            voicename[ct] = key + "_" + j.ToString("d2") + "_" + z.ToString("d2");
                            ct++;
                        }
                    }
                    // Unlike the loader, names here use the character id from the list directly,
                    // with no body-offset lookup.
                    Sound.Instance.ContReleaseSe(voicename);
                }
            }
        }
        ResourceManager.Instance.UnloadUnusedAssets();
        return true;
    }

    //----------------------------------------------------------------------------------------------
    // Finish用
    //----------------------------------------------------------------------------------------------
    public void SetFinish() {
        // This is a no-op if the sound system was never created.
        if (Sound.Instance == null)
        {
            return;
        }
        ComSound.StopBgm();
        Sound.Instance.StopSeAll();
        Sound.Instance.Release();
    }

    //----------------------------------------------------------------------------------------------
    // BGMメインループ
    //----------------------------------------------------------------------------------------------
    private void ContBgmMain() {
		// Each BGM request fires only on the first count (CntMainStep 0) of its step, so the track
		// starts once instead of every frame.
		switch (m_Main.MainStep) {
		case BattleMain.eMainStep.CONT_DIR_INTRO:
			break;

		case BattleMain.eMainStep.CONT_BATTLE_MAIN:
			if (m_Main.CntMainStep == 0) {
				// バトルメインBGM
				ComSound.PlayBgmLoop((int)eBgmNo.BATTLE);
            }
			break;

		case BattleMain.eMainStep.CONT_DIR_RESULT1:
			// The win music starts only when BattleResult is 1. Any other result leaves the
			// current BGM playing.
			if (m_Main.CntMainStep == 0 && m_Main.BattleResult == 1) {
				// 勝利のBGM
				ComSound.PlayBgmLoop((int)eBgmNo.WIN);
            }
			break;
		}
    }

    //----------------------------------------------------------------------------------------------
    // SEメインループ
    //----------------------------------------------------------------------------------------------
    private void ContSeMain() {
		switch (m_Main.MainStep) {
		case BattleMain.eMainStep.CONT_DIR_INTRO:
			if (m_Main.CntMainStep == 0) {
			}
			break;

		case BattleMain.eMainStep.CONT_BATTLE_MAIN:
			if (m_Main.CntMainStep == 0) {
			}
			break;

		case BattleMain.eMainStep.CONT_DIR_RESULT1:
			if (m_Main.CntMainStep == 0) {
			}
			break;
		}
    }
    //--------------------------------------------------------------------------------------
    // BGM番号
    //--------------------------------------------------------------------------------------
    private enum eBgmNo
    {
		/// <summary>
		/// BATTLE and WIN are 0 and 1, the same positions as the two names in m_BgmNameList.
		/// </summary>
		BATTLE,
		WIN,
	}

    //--------------------------------------------------------------------------------------
    // SEを演奏する
    //--------------------------------------------------------------------------------------
    public enum eSeNo
    {
        /// <summary>
        /// The enum value is passed directly as the SE index to Sound.Instance.PlaySe.
        /// </summary>
        SCALE_LEVEL_UP = 0,
        RAID_LOGO,
        SCALE_BREAK,
        START_LOGO,
        BOMB_LOGO,
        BOSS_LOGO,
        NUM,
    }
    public void SetPlaySe(eSeNo se_no) {
        // Same skip rules as the common SE load, so this does not try to play SE that was never
        // loaded.
        if (ComUpdate.Instance.LowTextureFg) {
            return;
        }
        if (ComOption.GetVolSePer() <= 0f || m_DeviceVolOff ) {
            return;
        }
        Sound.Instance.PlaySe((int)se_no);
    }

	//--------------------------------------------------------------------------------------
	// VOICE(キャラクタ)
	//--------------------------------------------------------------------------------------
	public enum eCharaVoice
	{
		/// <summary>
		/// The values other than NONE are row indexes in m_CharaVoiceVariation and column indexes
		/// in m_EnemyVoiceVariation. NUM is the number of enemy voice columns.
		/// </summary>
		NONE = -1,
		DUMMY1,
		DUMMY2,
		OPENING,
        IN,
        ATK_NORMAL,
        KILL,
        DAMAGE,
        KNOCK_BACK,
        DEAD,
        RETREAT,
        SKILL_ATK,
        SKILL_ASS,
        SKILL_REC,
		FINISH,
        WIN,
        LOSE,
        DUMMY3,
        NUM,
    }
    //--------------------------------------------------------------------------------------
    // モーションコールバック側のボイス設定
    //--------------------------------------------------------------------------------------
    public enum eCharaVoiceMotCallback
    {
        NONE = -1,
        DUMMY,
        ATTACK,
        SKILL,
        DAMAGE,
        KNOCKBACK,
        DEAD,
        DUMMY2,
        WIN,
        LOSE,
        NUM,
    }
    //--------------------------------------------------------------------------------------
    // ボイス文字列取得
    //--------------------------------------------------------------------------------------
    public static string GetCharaVoiceName(string name, long label, eCharaVoice vno = eCharaVoice.NONE)
    {
        // Returns a voice asset name, or null when nothing should play. It uses the same mute
        // rules as voice loading.
        if (ComOption.GetVolVoicePer() == 0f || m_DeviceVolOff || ComUpdate.Instance.LowTextureFg)
        {
            return null;
        }
        if (label < 0)
        {
            return null;
        }
        string name__;
        string num;
        int n__;
        int n_;
        int idx;

        // label is a player key. A negative charId means the unit has no voice.
        int id = m_Main.Calc.GetPlayerData(label).charId;

        // 指定したキャラでない場合は鳴らさない
        if (id < 0)
        {
            return null;
        }

        // わりあてを求める
        if (vno != eCharaVoice.NONE)
        {
            // 指定
            idx = (int)vno;
        }
        else
        {
            // 名前から
            num = name.Substring(2, 2);
            // When vno is NONE, name must have at least four characters, with the third and fourth
            // being digits. For example, "xx07" gives 7, which is matched against column 0 of
            // m_CharaVoiceVariation to find the row.
            int ncon = int.Parse(num);
            idx = -1;
            for (int i = 0; i < BattleSeList.m_CharaVoiceVariation.Length / 4; i++)
            {
                if (BattleSeList.m_CharaVoiceVariation[i, 0] == ncon)
                {
                    idx = i;
                    break;
                }
            }
        }
        if (idx < 0)
        {   // 該当なし
            return null;
        }

        ParamChara chara_prm = ParamCommon.GetCharaFromCharaId(id);
        ECharaKind cn = (ECharaKind)chara_prm.GetParam((int)BattleDefine.eCharDataColumn.CHARA_KIND);

        // 男女の場合はキャラ限定
        n_ = UnityEngine.Random.Range(0, 100);
        // One roll from 0 to 99 is used for every kind. MAN, WOMAN and PIRATES skip this branch
        // and go on to the human rules below it.
        if (cn == ECharaKind.MAN) {
		} else if(cn == ECharaKind.WOMAN) {
		} else if(cn == ECharaKind.PIRATES) {
		} else {
            // モンスターはなる回数を減らす
            if (n_ < BattleSeList.m_CharaVoiceVariation[idx, 3])
            {
                // For other kinds, column 3 is a silence threshold. For example, a value of 30
                // silences rolls 0 to 29, so about 30% of calls return null.
                return null;
            }
            // This character's VOICE_NO is used as the row in m_EnemyVoiceVariation, so 0 or less
            // means no voice.
            int et = chara_prm.GetParam(ParamChara.VOICE_NO);
            if (et <= 0) {
                return null;
            }
            if (BattleSeList.m_EnemyVoiceVariation[et, idx] <= 0) {
                return null;    // モンスターのボイスに存在しない
            }

            // Picks one of the available variations. For example, with et 5, idx 6 and a pick of
            // 0, the name is "en005_06_01".
            n_ = UnityEngine.Random.Range(0, BattleSeList.m_EnemyVoiceVariation[et, idx]);
            string cnam = "en" + et.ToString("d3") + "_" + idx.ToString("d2") + "_" + (n_ + 1).ToString("d2");
            return cnam;
        }
        // 該当番号のボイスは何番まであるかを取得して、その中から番号指定する
        if (n_ > BattleSeList.m_CharaVoiceVariation[idx, 2])
        {
            // For human kinds, column 2 is an upper bound. For example, a value of 60 plays on
            // rolls 0 to 60, which is 61 of the 100 values.
            return null;
        }

        if (id >= 0)
        {
            n__ = ParamCommon.GetCharaFromCharaId(id).GetParam(ParamChara.VOICE_NO);
        }
        else
        {
            n__ = -1;
        }
        if (n__ < 0) {
            return null;
        }
        // Picks a variation from 1 up to the column 1 count, matching the names built at load
        // time.
        n_ = UnityEngine.Random.Range(0, BattleSeList.m_CharaVoiceVariation[idx, 1]) + 1;
        // For example, voice number 12, row 4 and pick 2 give "cv0012_04_02".
        name__ = "cv" + n__.ToString("d4") + "_" + idx.ToString("d2") + "_" + n_.ToString("d2");
        return name__;
    }
    //--------------------------------------------------------------------------------------
    // ボイス再生(キャラ用)
    //--------------------------------------------------------------------------------------
    public static void SetCharaVoice(UnityEngine.GameObject obj, eCharaVoice voice_no, bool free = false){

        Model md = null;

		if(obj == null){		// モデルが設定されていない（存在しないキャラなど）
			return;
		}
        if (ComSound.BattleVoiceOffReq)
        {
            return;
        }

        // The voice is chosen through the Model's Label, which must parse as a 64-bit integer
        // because Int64.Parse throws otherwise.
        md = obj.GetComponent<Model>();

        if (md == null)
        {   // モデルが設定されていない（存在しないキャラなど）
            return;
        }
        string cname = GetCharaVoiceName(null, Int64.Parse(md.Label), voice_no);
        if (cname == null){
            return;
        }
        // 鳴らす
        if(free){
            // When free is set, null is passed instead of obj, so the voice is not tied to this
            // object.
            Sound.Instance.PlayVoice(null , cname);
        }
        else{
            Sound.Instance.PlayVoice(obj , cname);
        }
    }
    //--------------------------------------------------------------------------------------
    // スピリットボイス再生(キャラ用)
    //--------------------------------------------------------------------------------------
    static bool m_DeviceVolOff = false;
    /// <summary>
    /// Same mute rules as the character voices. Playback goes through ComVoice by numeric id, not
    /// by asset name.
    /// </summary>
    public static void SetSpiritVoice(int spirit_no , int voice_no)
    {
        if (ComOption.GetVolVoicePer() <= 0f || m_DeviceVolOff || ComUpdate.Instance.LowTextureFg)
        {
            return;
        }
        if (ComSound.BattleVoiceOffReq)
        {
            return;
        }
        // Column 2 of the spirit parameters holds the voice id, and 0 or less means the spirit has
        // no voice.
        int vid = ParamCommon.GetSpirit(spirit_no).GetParam(2);
        if (vid <= 0)
        {
            return;
        }
        ComVoice.SetPlay(vid, voice_no);


    }
}
