/*
 * Holds game master data and player-side state as plain containers. Most classes keep an int array
 * whose slots are addressed by public index constants, read and written through GetParam and
 * SetParam, next to name and text strings. ParamSkill fills the {0}, {1} and {2} placeholders in
 * its description from its level-indexed effect slots, and checks arena regulations against its
 * stored values. ParamOrganize, ParamExpedition and ParamSupport hold character and weapon save
 * ids. Their ExistCheck methods and ParamOrganize's level and power calculations resolve those ids
 * through ComUser, and ParamWeapon turns the gathered stats into one power figure.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------------------
// *ParamSkill* of スキルデータ
//---------------------------------------
public class ParamSkill
{
	/// <summary>
	/// Pattern A and pattern B each reserve one slot per level from 1 up to this value. Changing it
	/// shifts every index that is derived after EFF_A_PARAM_LV01.
	/// </summary>
	public const int					SKILL_LEVEL_MAX = 100;								// スキル・スピリッツ共通、スキルレベル最大値
	public const int					EFFECT_A		= 0;								// スキル・スピリッツ共通、動作パターンＡ
	public const int					EFFECT_B		= 1;								// ボス召還用など、動作パターンＢ
	public const int					EFFECT_NUM		= 2;								// スキル・スピリッツ共通、動作パターン数
	/// <summary>
	/// Indices 0 to 11 are fixed literals. Each index from EFF_B_TYPE on is computed from the one
	/// before it, so the layout of m_Param stays contiguous.
	/// </summary>
	public const int					DATA_NO			= 0;								// スキル・スピリッツ共通、データ番号
	public const int					SKILL_NO		= 1;								// スキル・スピリッツ共通、スキル番号
	public const int					SKILL_TYPE		= 2;								// Act・Pass 区分
	public const int					CON_TYPE		= 3;								// スキルの発動タイミング
	public const int					CON_TERM		= 4;								// スキルを発動させる値
	public const int					EFF_TARGET		= 5;								// 効果対象
	public const int					EFF_TERM		= 6;								// 対象の発動タイミング
	public const int					EFF_ADD_TARGET	= 7;								// 追加効果対象
	public const int					EFF_ADD_TERM	= 8;								// 追加効果対象の発動タイミング
	public const int					EFF_A_TYPE		= 9;								// 効果の種類						☆UI表示対象
	public const int					EFF_A_LEVEL_MAX	= 10;								// Ｌｖ１でＬｖＭＡＸ時の効果数		☆UI表示対象
	/// <summary>
	/// Pattern A's level slots run from index 11 to 110. GetEffParam reads EFF_A_PARAM_LV01 +
	/// (level - 1), so level 1 reads 11 and level 100 reads 110.
	/// </summary>
	public const int					EFF_A_PARAM_LV01= 11;								// Ｌｖ１での効果1						☆UI表示対象
	// 効果パターンＢ表示用パラメータ
	public const int					EFF_B_TYPE		= EFF_A_PARAM_LV01 + SKILL_LEVEL_MAX;	// 効果の種類						☆UI表示対象
	/// <summary>
	/// This is 112, and pattern B's level slots occupy 112 to 211. Pattern B has no LEVEL_MAX slot
	/// of its own, so its type sits directly in front of its level block.
	/// </summary>
	public const int					EFF_B_PARAM_LV01= EFF_B_TYPE + 1;					// Ｌｖ１での効果1						☆UI表示対象
	//　その他情報
	public const int					ENH_TYPE		= EFF_B_PARAM_LV01 + SKILL_LEVEL_MAX;	// 強化変換
	public const int					LVLUP_CHARGE	= ENH_TYPE + 1;						// スキルレベルアップ時の充填値
	public const int					LVLUP_COST		= LVLUP_CHARGE + 1;					// スキルレベルを上げる必要チャージ量
	// 近距離武器応用用、武器追加情報
	public const int					ADD_WEAPON1		= LVLUP_COST + 1;					// 近距離武器応用追加情報１
	public const int					ADD_WEAPON2		= ADD_WEAPON1 + 1;					// 近距離武器応用追加情報２
	public const int					ADD_WEAPON3		= ADD_WEAPON2 + 1;					// 近距離武器応用追加情報３
	public const int					ADD_WEAPON4		= ADD_WEAPON3 + 1;					// 近距離武器応用追加情報４
	public const int					ADD_WEAPON5		= ADD_WEAPON4 + 1;					// 近距離武器応用追加情報５
	public const int					ADD_WEAPON6		= ADD_WEAPON5 + 1;					// 近距離武器応用追加情報６
	public const int					ADD_WEAPON7		= ADD_WEAPON6 + 1;					// 近距離武器応用追加情報７

	public const int					MOTION_NO		= ADD_WEAPON7 + 1;					// モーション番号
	/// <summary>
	/// Resolves to 223 and sets the length of m_Param. A new index must be chained in before this
	/// one, and this one chained after it; otherwise GetParam and SetParam on the new index throw.
	/// </summary>
	public const int					PARAM_ITEM_NUM	= MOTION_NO + 1;					// パラメータ項目数

	//　情報テキストで参照するテーブルインデックス
	public const int					INFO_TYPE_NORMAL= 0;								// 通常時の参照するテーブル
	public const int					INFO_TYPE_CHANGE= 1;								// 金札化時の参照するテーブル

    private string						m_Name;												// スキル名称
	private string						m_InfoText;											// スキル説明文
	private string						m_DataName;											// データ名称
	/// <summary>
	/// Flat parameter table indexed by the constants above. GetParam and SetParam do no bounds
	/// check, so an index outside 0 to PARAM_ITEM_NUM - 1 throws IndexOutOfRangeException.
	/// </summary>
	private int[]						m_Param;											// パラメータ一覧

	// スキルの開始処理
	public ParamSkill()
	{
		m_Param = new int[PARAM_ITEM_NUM];
		// DATA_NO starts at -1, so a skill that was never filled in can be told apart from data
		// number 0. All other slots start at 0.
		m_Param[DATA_NO] = -1;
	}

	// パラメータの取得
	public	int		GetParam( int item )
	{
		return m_Param[ item ];
	}

	// パラメータの設定
	public	void	SetParam( int item, int param )
	{
		m_Param[ item ] = param;
	}

	// スキルの名称
	public	string	GetName()
	{
		return( m_Name );
	}

	// スキルの名称
	public	void	SetName( string name )
	{
		m_Name = name;
	}

	// スキルの説明文
	public	string	GetInfoText( int skillLevel = -1, bool removeEnterFg = false, int colorType = INFO_TYPE_NORMAL, string color = null )
	{
		string	work;
		if( removeEnterFg == true )
		{
			// Only "\n" is removed. A null m_InfoText becomes an empty string in both branches, so
			// the Replace calls below never run on null.
			work = ( m_InfoText != null ) ? m_InfoText.Replace( "\n", string.Empty ) : string.Empty;
		}
		else
		{
			work = ( m_InfoText != null ) ? m_InfoText : string.Empty;
		}

		if( skillLevel >= 0 )
		{
			// {0} gets the pattern A value and {1} the pattern B value at the same level, each
			// taken modulo 10000; a stored 12345 shows as 2345. For skillLevel 3 the reads are
			// m_Param[13] and m_Param[114].
			int		Param0 = GetEffParam( 0, skillLevel ) % 10000;
			int		Param1 = GetEffParam( 1, skillLevel ) % 10000;
			int		Param2;

			// {2} comes from EFF_ADD_TERM, not from a level slot, so it shows the same number at
			// every level.
			Param2 = GetParam( ParamSkill.EFF_ADD_TERM );

			// In normal mode, a non-null color wraps all three numbers in rich-text color tags.
			// For example, color "red" turns {0} into <color=red>2345</color>. A null color
			// inserts the bare numbers.
			if( colorType == ParamSkill.INFO_TYPE_NORMAL )
			{
				if( color != null )
				{
					work = work.Replace( "{0}", "<color=" + color + ">" + Param0.ToString() + "</color>" );
					work = work.Replace( "{1}", "<color=" + color + ">" + Param1.ToString() + "</color>" );
					work = work.Replace( "{2}", "<color=" + color + ">" + Param2.ToString() + "</color>" );
				}
				else
				{
					work = work.Replace( "{0}", Param0.ToString() );
					work = work.Replace( "{1}", Param1.ToString() );
					work = work.Replace( "{2}", Param2.ToString() );
				}
			}
			else
			if( colorType == ParamSkill.INFO_TYPE_CHANGE )
			{
				// The comparison level is the previous level, except at levels 0 and 1, where it
				// is the same level, so nothing gets colored there. Example: skillLevel 5 compares
				// against level 4. If A is 30 at both levels, {0} stays plain, while a B change
				// from 10 to 12 colors {1}.
				int			DeffLv = ( skillLevel > 1 ) ? ( skillLevel - 1 ) : skillLevel;
				int			diffParam0 = GetEffParam( 0, DeffLv ) % 10000;
				int			diffParam1 = GetEffParam( 1, DeffLv ) % 10000;

				// A value is colored only when it differs from the comparison level and a color
				// was given. Otherwise the plain number is inserted, so the placeholder is still
				// replaced.
				if( ( Param0 != diffParam0 ) && ( color != null ) )
				{
					work = work.Replace( "{0}", "<color=" + color + ">" + Param0.ToString() + "</color>" );
				}
				else
				{
					work = work.Replace( "{0}", Param0.ToString() );
				}

				if( ( Param1 != diffParam1 ) && ( color != null ) )
				{
					work = work.Replace( "{1}", "<color=" + color + ">" + Param1.ToString() + "</color>" );
				}
				else
				{
					work = work.Replace( "{1}", Param1.ToString() );
				}
				// {2} is never colored in this mode.
				work = work.Replace( "{2}", Param2.ToString() );
			}

			else
			{
				work = work.Replace( "{0}", Param0.ToString() );
				work = work.Replace( "{1}", Param1.ToString() );
				work = work.Replace( "{2}", Param2.ToString() );
			}
		}

		return( work );
	}

	// スキルの説明文
	public	void	SetInfoText( string name )
	{
		m_InfoText = name;
	}

	// スキルのデータ名称
	public	string	GetDataName()
	{
		return( m_DataName );
	}

	// スキルのデータ名称
	public	void	SetDataName( string name )
	{
		m_DataName = name;
	}

	// 表示対象の効果の種類の取得（0:通常時/1:金札化時）
	public	int		GetEffType( int type )
	{
		if( type == EFFECT_A )
		{
			return( m_Param[ EFF_A_TYPE ]  );
		}
		else
		{
			return( m_Param[ EFF_B_TYPE ] );
		}
	}

	// 表示対象の効果パラメータの取得（0:通常時/1:金札化時）
	public	int		GetEffParam( int type, int level )
	{
		if( type == EFFECT_A )
		{
			return( m_Param[ EFF_A_PARAM_LV01 + ( level - 1 ) ] );
		}
		else
		{
			return( m_Param[ EFF_B_PARAM_LV01 + ( level - 1 ) ] );
		}
	}

	// ステージレギュレーションに弾かれるかのチェック
	public	int		ChkArenaRegulation( int reg )
	{
		if( reg == (int)ComBattle.eArenaRegType.NONE )
		{
			return 0;
		}

		switch( (ComBattle.eArenaRegType)reg )
		{
			case ComBattle.eArenaRegType.NO_ACT_SKILL_USE:
				{
					// Under this rule, only a CON_TYPE of exactly 18 is rejected.
					if( m_Param[ CON_TYPE ] == 18 )
					{
						return 1;	// Actスキルなら×
					}
				}
				break;

			case ComBattle.eArenaRegType.NO_HUMAN_KILLER_SKILL_USE:
				{
					// There are two ways to be rejected. Either EFF_ADD_TARGET equals 1, or one of
					// the two effect types is 106 while EFF_ADD_TERM equals 1.
					if( m_Param[ EFF_ADD_TARGET ] == 1 )
					{
						return 2;	// 追加効果対象が該当するなら×
					}

					if( ( m_Param[ EFF_A_TYPE ] == 106) || ( m_Param[ EFF_B_TYPE ] == 106 ) )
					{
						if( m_Param[ EFF_ADD_TERM ] == 1 )
						{
							return 2;	// 特殊効果ありで追加効果の発動タイミングが該当するなら×
						}
					}
				}
				break;

			case ComBattle.eArenaRegType.NO_PASS_SKILL_USE:
				{
					// Only CON_TYPE values 18, 42 and 43 pass this rule. Every other value is
					// rejected, including 0 and -1.
					if( ( m_Param[ CON_TYPE ] != 18 ) && ( m_Param[ CON_TYPE ] != 42 ) && ( m_Param[ CON_TYPE ] != 43 ) )
					{
						return 1;	// Passスキルなら×
					}
				}
				break;
		}

		// Reached when a matched rule finds no violation, or when reg matches none of the cases.
		return 0;
	}
}

//---------------------------------------
// *ParamSpirit* of スピリッツデータ
//---------------------------------------
public class ParamSpirit
{
	public const int					DATA_NO			= 0;								// データ番号
	/// <summary>
	/// The indices chain from DATA_NO, giving SPIRIT_NO 1 through TEX_INFO_H 12, so PARAM_ITEM_NUM
	/// is 13.
	/// </summary>
	public const int					SPIRIT_NO		= DATA_NO + 1;						// スピリッツ番号
	public const int					VOICE_NO		= SPIRIT_NO + 1;					// ボイス番号
	public const int					TEX_VILLAGE_U	= VOICE_NO + 1;						// 村画面緑色テクスチャ座標
	public const int					TEX_VILLAGE_V	= TEX_VILLAGE_U + 1;
	public const int					TEX_BATTLE_U	= TEX_VILLAGE_V + 1;				// バトル・プレイヤー情報緑色テクスチャ座標
	public const int					TEX_BATTLE_V	= TEX_BATTLE_U + 1;
	public const int					TEX_BATTLE_W	= TEX_BATTLE_V + 1;
	public const int					TEX_BATTLE_H	= TEX_BATTLE_W + 1;
	public const int					TEX_INFO_U		= TEX_BATTLE_H + 1;					// スピリッツ画面緑色テクスチャ座標
	public const int					TEX_INFO_V		= TEX_INFO_U + 1;
	public const int					TEX_INFO_W		= TEX_INFO_V + 1;
	public const int					TEX_INFO_H		= TEX_INFO_W + 1;
	public const int					PARAM_ITEM_NUM	= TEX_INFO_H + 1;

	/// <summary>
	/// This count is separate from the m_Param index chain.
	/// </summary>
	public const int					TEX_DATA_NUM	= 10;						// 1スピリッツ毎テクスチャ数

    private string						m_Name;											// スピリッツ名称
	private string						m_InfoText;										// スピリッツ説明文
	private int[]						m_Param;										// パラメータ一覧

	// スピリッツの開始処理
	public ParamSpirit( int data_no )
	{
		m_Param = new int[PARAM_ITEM_NUM];
		// The data number comes from the caller, while SPIRIT_NO starts at -1. Every file name
		// getter therefore returns null until a positive spirit number is set.
		m_Param[ DATA_NO ] = data_no;
		m_Param[ SPIRIT_NO ] = -1;
	}

	// パラメータの取得
	public	int		GetParam( int item )
	{
		return m_Param[ item ];
	}

	// パラメータの設定
	public	void	SetParam( int item, int param )
	{
		m_Param[ item ] = param;
	}

	// スピリッツの名称
	public	string	GetName()
	{
		return( m_Name );
	}

	// スピリッツの名称
	public	void	SetName( string name )
	{
		m_Name = name;
	}

	// スピリッツの説明文
	public	string	GetInfoText()
	{
		return( m_InfoText );
	}

	// スピリッツの説明文
	public	void	SetInfoText( string name )
	{
		m_InfoText = name;
	}

	// アセットファイル名を作成
	public	string	GetAssetFileName()
	{
		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ SPIRIT_NO ] <= 0 )
		{
			return null;
		}

		// The number is zero-padded to at least three digits. Spirit 7 gives "sp007", and 1234
		// gives "sp1234" because longer numbers are not cut.
		return "sp" + m_Param[ SPIRIT_NO ].ToString( "d3" );
	}

	// リソースファイル名を作成
	public	string	GetResourceFileName()
	{
		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ SPIRIT_NO ] <= 0 )
		{
			return null;
		}

		// Uses the same padding as the asset name but adds an underscore, so spirit 7 gives
		// "sp_007".
		return "sp_" + m_Param[ SPIRIT_NO ].ToString( "d3" );
	}

	// アセットファイル名を作成
	public	string	GetAssetTextureAFileName()
	{
		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ SPIRIT_NO ] <= 0 )
		{
			return null;
		}

		// Spirit 42 gives "tsa042".
		return "tsa" + m_Param[ SPIRIT_NO ].ToString( "d3" );
	}

	// リソースファイル名を作成
	public	string	GetResourceTextureAFileName()
	{
		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ SPIRIT_NO ] <= 0 )
		{
			return null;
		}

		// Same three-digit padding; spirit 7 gives "btl_ico_aigis007".
		return "btl_ico_aigis" + m_Param[ SPIRIT_NO ].ToString( "d3" );
	}

	// アセットファイル名を作成
	public	string	GetAssetTextureBFileName()
	{
		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ SPIRIT_NO ] <= 0 )
		{
			return null;
		}

		return "tsb" + m_Param[ SPIRIT_NO ].ToString( "d3" );
	}

	// リソースファイル名を作成
	public	string	GetResourceTextureBFileName()
	{
		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ SPIRIT_NO ] <= 0 )
		{
			return null;
		}

		// Spirit 7 gives "sp_007_st_ca".
		string		work = "sp_" + m_Param[ SPIRIT_NO ].ToString( "d3" ) + "_st_ca";
		return work;
	}
}

//---------------------------------------
// *ParamChara* of キャラクターデータ
//---------------------------------------
public class ParamChara : ISerialParamReader
{
	/// <summary>
	/// Fixed literal indices 0 to 28, with PARAM_ITEM_NUM 29 sizing m_Param. These are not chained,
	/// so adding an entry means raising PARAM_ITEM_NUM by hand.
	/// </summary>
	public const int					CHARA_ID		= 0;								// キャラクター共通ID
	public const int					CHARA_NO		= 1;								// キャラクター頭としてのファイル管理ナンバー
	public const int					NAME_PTN		= 2;								// キャラクター名称表示ﾊﾟﾀｰﾝNo
	public const int					RARE			= 3;								// 初期レア度
	public const int					UNROCK			= 4;								// 真のチカラ解放状態 0:解放済
	public const int					ITEM_KIND		= 5;								// 子供召喚に必要なアイテムID
	public const int					PRICE			= 6;								// 召喚石の販売金額
	public const int					CHARA_LIST_ID	= 7;								// キャラクターリスト番号
	public const int					CHARA_UNIQUE_ID	= 8;								// キャラクターユニフォームリストID
	public const int					CHARA_SIZE		= 9;								// コアサイズ
	public const int					VOICE_NO		= 10;								// ボイスファイル番号
	public const int					LEVEL_START		= 11;								// レベル初期値
	public const int					LEVEL_MAX		= 12;								// レベル最大値
	/// <summary>
	/// The seven MIN entries (13 to 19) and the seven MAX entries (20 to 26) list the weapons in
	/// the same order. GetWeaponSkill therefore finds a kind's pair at AXE_MIN + kind and AXE_MAX +
	/// kind.
	/// </summary>
	public const int					AXE_MIN			= 13;								// 斧武器への適性初期値
	public const int					SWORD_MIN		= 14;								// 剣武器への適性初期値
	public const int					SHIELD_MIN		= 15;								// 盾武器への適性初期値
	public const int					BOW_MIN			= 16;								// 弓武器への適性初期値
	public const int					CANE_MIN		= 17;								// 杖武器への適性初期値
	public const int					HAMMER_MIN		= 18;								// ハンマー武器への適性初期値
	public const int					SPEAR_MIN		= 19;								// 槍武器への適性初期値
	public const int					AXE_MAX			= 20;								// 斧武器への適性最大値
	public const int					SWORD_MAX		= 21;								// 剣武器への適性最大値
	public const int					SHIELD_MAX		= 22;								// 盾武器への適性最大値
	public const int					BOW_MAX			= 23;								// 弓武器への適性最大値
	public const int					CANE_MAX		= 24;								// 杖武器への適性最大値
	public const int					HAMMER_MAX		= 25;								// ハンマー武器への適性最大値
	public const int					SPEAR_MAX		= 26;								// 槍武器への適性最大値
	public const int					SKILL_ID		= 27;								// 初期スキルID
	public const int					SKILL_LEVEL		= 28;								// 初期スキルレベル
	public const int					PARAM_ITEM_NUM	= 29;

    private string						m_Name;											// キャラクター名
	private string						m_DataName;										// キャラクター名称
	private string						m_InfoText;										// キャラクター説明文
	private int[]						m_Param;										// パラメータ一覧

	// キャラクター
	public ParamChara()
	{
		m_Param = new int[PARAM_ITEM_NUM];

		// -1で初期化
		for( int i = 0; i < m_Param.Length; i++ )
		{
			// Every slot starts at -1. An unfilled character reports CHARA_ID -1, and both texture
			// name getters return null for it.
			m_Param[ i ] = -1;
		}
	}

	// パラメータの取得
	public	int		GetParam( int item )
	{
		return m_Param[ item ];
	}

	// パラメータの設定
	public	void	SetParam( int item, int param )
	{
		m_Param[ item ] = param;
	}

	// キャラクターの名称
	public	string	GetName()
	{
		return( m_Name );
	}

	// キャラクターの名称
	public	void	SetName( string name )
	{
		m_Name = name;
	}


	// キャラクターのデータ名称
	public	string	GetDataName()
	{
		return( m_DataName );
	}

	// キャラクターのデータ名称
	public	void	SetDataName( string name )
	{
		m_DataName = name;
	}

	// キャラクターの説明文
	public	string	GetInfoText()
	{
		return( m_InfoText );
	}

	// キャラクターの説明文
	public	void	SetInfoText( string text )
	{
		m_InfoText = text;
	}

	// 武器による補正を求める
	public	int		GetWeaponSkill( int kind )
	{
		return( m_Param[ AXE_MIN + kind] );
	}

	// 武器による補正を求める
	public	int		GetWeaponSkill( int kind, int level )
	{
		// Kinds 7 and above give 0 instead of reading past the seven weapon columns.
		if( kind >= 7 )
		{
			return 0;
		}

		// Passes the level, the range 1 to LEVEL_MAX, and this kind's initial and maximum aptitude
		// to Utility.GetPerConv. For example, kind 3 uses slots BOW_MIN (16) and BOW_MAX (23).
		int hosei = Utility.GetPerConv( level, 1, m_Param[LEVEL_MAX],
			m_Param[AXE_MIN + kind], m_Param[AXE_MAX + kind], true );
		return hosei;
	}

	// アセットファイル名を作成
	public	string	GetAssetTextureAFileName()
	{
		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ CHARA_ID ] <= 0 )
		{
			return null;
		}

		// The bundle name is derived from the resource name, so both names depend on the same
		// CHARA_ID check and texture id.
		string	fname = AssetBundleData.ConvAssetResourceNameToBundleName( GetResourceTextureAFileName() );

		return( fname );
	}

	// リソースファイル名を作成
	public	string	GetResourceTextureAFileName()
	{
		string	fname = "btl_ico_chr";

		// ファイル名が正式に設定されてない場合はnullを返す
		if( m_Param[ CHARA_ID ] <= 0 )
		{
			return null;
		}

		// With a texture id of "01230", the result is "btl_ico_chr01230".
		fname += GetCharaTextureId();

		return fname;
	}

	public string GetCharaTextureId()
	{
		// The product is formatted with at least five digits, zero-padded, so 1230 becomes
		// "01230".
		return ( m_Param[ CHARA_UNIQUE_ID ] * VOICE_NO ).ToString( "d5" );
	}
}

//---------------------------------------
// *ParamGacha* of 召喚時返却データ
//---------------------------------------
public class ParamGacha
{
	/// <summary>
	/// -1 marks a count or id that has not been filled in. Nothing in this class changes these
	/// fields.
	/// </summary>
	public int		m_Count_Item		= -1;		// アイテム返却数
	public int		m_Count_MagicStone	= -1;		// パラドール加護返却数
	public long		m_ItemId			= -1;		// 召喚対象アイテムID
}

//---------------------------------------
// *ParamArena* of アリーナデータ
//---------------------------------------
public class ParamArena
{
	public bool		m_Is_Exist;											// データ存在したならtrue
	/// <summary>
	/// Rank starts at -1, while the other fields keep the language defaults of 0 and false.
	/// </summary>
	public long		m_Rank				= -1;							// ランキング
	public long		m_RankPoint;										// ランキングポイント
	public long		m_UsePoint;											// 今週使用したポイント
	public bool		m_ToBattleError;									// 対戦しようとしたらエラーになった
}

//---------------------------------------
// *ParamExpedition* of 遠征情報
//---------------------------------------
public class ParamExpedition
{
	// 遠征実行リストクラス
	public class ParamExpedtionItem
	{
		/// <summary>
		/// All four ids start at -1, but the only constructor overwrites each of them.
		/// </summary>
		public long m_CharaSaveId = -1;
		public long m_ConquestId = -1;
		public long m_Position = -1;
		public long m_EndTime = -1;

		// ＩＤをセットします
		public ParamExpedtionItem( long a_charasaveid, long a_conquestid, long a_position, long a_endtime )
		{
			m_CharaSaveId	= a_charasaveid;
			m_ConquestId	= a_conquestid;
			m_Position		= a_position;
			m_EndTime		= a_endtime;
		}
	}

	// 遠征実行リスト
	public List<ParamExpedtionItem>		m_ExecuteList;

	/// <summary>
	/// The constructor replaces this -1 initial value with 1.
	/// </summary>
	public int							m_MaxExecuteCount = -1;


	// コンストラクタ
	public ParamExpedition()
	{
		m_MaxExecuteCount = 1;
		m_ExecuteList  = new List<ParamExpedtionItem>();
	}

	// 遠征情報をリストに追加します
	public void AddToList( long a_charasaveid, long a_conquestid, long a_position, long a_endtime )
	{
		// Entries are appended without a duplicate check. ExistCheck and ClearList are the only
		// other members that touch the list.
		m_ExecuteList.Add( new ParamExpedtionItem( a_charasaveid, a_conquestid, a_position, a_endtime ) );
	}

	// ＩＤリストを初期化します
	public void ClearList()
	{
		m_ExecuteList.Clear();
	}

	// リストの中にキャラを持っているかチェックします
	public bool ExistCheck( long a_weaponsaveid, long a_charasaveid )
	{
		// For each entry, it looks up the character's equipped weapon through ComUser. It returns
		// true when either the weapon or the character matches. A negative argument disables that
		// half of the test, so (-1, -1) gives false.
		for( int i = 0; i < m_ExecuteList.Count; i++ )
		{
			long charaid = m_ExecuteList[i].m_CharaSaveId;
			long weaponsaveid = -1;

			// キャラに装備された武器を取得
			if( charaid >= 0 )
			{
				OwnerChara oc = ComUser.GetCharaIdToOwnerChara( charaid );
				if( (oc != null) && ( oc.EquipWeaponId >= 0 ) )
				{
					weaponsaveid = oc.EquipWeaponId;
				}
			}

			// チェックする
			if( (a_weaponsaveid >= 0) && (weaponsaveid == a_weaponsaveid) )
			{
				return true;
			}
			else if( (a_charasaveid >= 0) && (charaid == a_charasaveid) )
			{
				return true;
			}
		}

		return false;
	}
}

//---------------------------------------
// *ParamSupport* of サポートデータ
//---------------------------------------
public class ParamSupport
{
	/// <summary>
	/// サポートデータ種別
	/// </summary>
	public enum Type
	{
		/// <summary>
		/// None is -1 and Max (8) is one past the last real type, so the real types are 0 to 7.
		/// </summary>
		None = -1,
		Hp = 0,
		Attack = 1,
		Defence = 2,
		Recover = 3,
		VsHuman = 4,
		VsDragon = 5,
		VsBeast = 6,
		VsInsect = 7,
		Max = 8,
	}

	/// <summary>
	/// Running total of the values added since the last ClearValue. m_SupportList records the
	/// weapon behind each addition.
	/// </summary>
	public long m_Value;
	public Type m_Type = Type.None;
	public List<long>	m_SupportList;

	public ParamSupport( Type type )
	{
		m_Value = 0;
		m_Type = type;
		m_SupportList  = new List<long>();
	}

	// サポート情報をクリア
	public void ClearValue()
	{
		m_Value = 0;
		m_SupportList.Clear();
	}

	// サポート量を積み増しします
	public void AddValue( long a_weaponsaveid, long a_value )
	{
		// The same weapon id can be added more than once. Each call adds its value and another
		// list entry.
		m_Value += a_value;
		m_SupportList.Add( a_weaponsaveid );
	}

	// 武器がサポートに繋がっているかチェックを行います
	public bool ExistCheck( long a_weaponsaveid, long a_charasaveid )
	{
		// Unlike the other ExistCheck methods, this one ignores a_charasaveid and matches weapons
		// only. A negative a_weaponsaveid gives false.
		for( int i = 0; i < m_SupportList.Count; i++ )
		{
			long weaponsaveid = m_SupportList[i];

			if( (a_weaponsaveid >= 0) && (weaponsaveid == a_weaponsaveid) )
			{
				return true;
			}
		}

		return false;
	}
}

//---------------------------------------
// *ParamOrganize* of 編成データ
//---------------------------------------
public class ParamOrganize
{
	/// <summary>
	/// Number of positions per formation page; m_CharaId_List has exactly this length.
	/// </summary>
	public	const	int			POSITION_MAX = 5;

	/// <summary>
	/// -1 marks an empty position.
	/// </summary>
	private long[]				m_CharaId_List;
	private int					m_LeaderPosition;
	/// <summary>
	/// A negative page index makes CalcPowerValue skip this formation's own units.
	/// </summary>
	private int					m_PageIndex = -1;

	// 編成ページのインスタンスを作成
	public ParamOrganize( int a_pageindex )
	{
		m_PageIndex = a_pageindex;					// 編成ページindex
		m_CharaId_List = new long[POSITION_MAX];
		m_LeaderPosition = 0;
		
		for( int i = 0; i < m_CharaId_List.Length; i++ )
		{
			m_CharaId_List[i] = -1;
		}
	}

	// ページ、すべてデータは初期値にします
	public void ClearAll()
	{
		// Resets only the character ids. m_LeaderPosition and m_PageIndex keep their values.
		for( int i = 0; i < m_CharaId_List.Length; i++ )
		{
			m_CharaId_List[i] = -1;
		}
	}

	// 編成データPageIndexを返します
	public int GetPageIndex()
	{
		return m_PageIndex;
	}

	// リーダーの位置を保持します
	public void SetLeaderPosition( int a_position )
	{
		// Unlike SetCharaId, this does no range check.
		m_LeaderPosition = a_position;
	}

	// リーダーの位置を返します
	public int GetLeaderPosition()
	{
		return m_LeaderPosition;
	}

	// 編成データポジションにインスタンスIDをセットします
	public void SetCharaId( int a_position, long a_charaid )
	{
		// Positions outside 0 to POSITION_MAX - 1 are ignored without an error.
		if( ( a_position >= 0 ) && (a_position < m_CharaId_List.Length) )
		{
			m_CharaId_List[a_position] = a_charaid;
		}
	}

	// 編成データのポジションのキャラIDを返します
	public long GetCharaId( int a_position )
	{
		if( ( a_position >= 0 ) && ( a_position < m_CharaId_List.Length ) )
		{
			return m_CharaId_List[a_position];
		}

		// An out-of-range position reads as empty (-1) instead of throwing.
		return -1;
	}

	// 編成データのポジションの武器IDを返します
	public long GetWeaponId( int a_position )
	{
		// Returns -1 in four cases: the position is empty, the position is out of range, the
		// character is not found, or the character has no weapon equipped.
		long charaid = GetCharaId( a_position );
		if( charaid >= 0 )
		{
			OwnerChara oc = ComUser.GetCharaIdToOwnerChara( charaid );
			if( (oc != null) && (oc.EquipWeaponId >= 0) )
			{
				return oc.EquipWeaponId;
			}
		}

		return -1;
	}

	// 引数の武器がすでに登録されているかチェックを行います
	public bool ExistCheck( long a_weaponsaveid, long a_charasaveid )
	{
		// Uses the same matching rules as ParamExpedition.ExistCheck, but over the five fixed
		// positions, so empty positions never match.
		for( int i = 0; i < m_CharaId_List.Length; i++ )
		{
			long charaid = m_CharaId_List[i];
			long weaponsaveid = -1;

			// キャラに装備された武器を取得
			if( charaid >= 0 )
			{
				OwnerChara oc = ComUser.GetCharaIdToOwnerChara( charaid );
				if( (oc != null) && ( oc.EquipWeaponId >= 0 ) )
				{
					weaponsaveid = oc.EquipWeaponId;
				}
			}

			// チェックする
			if( (a_weaponsaveid >= 0) && (weaponsaveid == a_weaponsaveid) )
			{
				return true;
			}
			else if( ( a_charasaveid >= 0 ) && ( charaid == a_charasaveid ) )
			{
				return true;
			}
		}

		return false;
	}

	//　戦闘に参加している中で武器レベルが最大の値を返す
	public int GetWeaponTopLevel()
	{
		OwnerWeapon ow = null;
		// Starts at 0, so a formation with no resolvable weapon reports level 0.
		int last = 0;

		for( int i = 0; i < m_CharaId_List.Length; i++ )
		{
			long weaponid = GetWeaponId( i );
			if( weaponid >= 0 )
			{
				ow = ComUser.GetWeaponIdToOwnerWeapon( weaponid );
				if( ( ow != null ) && ( ow.Level > last ) )
				{
					last = ow.Level;
				}
			}
		}

		return last;
	}

	//　戦闘に参加している中で武器レベルが最低の値を返す
	public int GetWeaponLowLevel()
	{
		OwnerWeapon ow = null;
		// Starts at 999, so a formation with no resolvable weapon reports 999.
		int last = 999;

		for( int i = 0; i < m_CharaId_List.Length; i++ )
		{
			long weaponid = GetWeaponId( i );
			if( weaponid >= 0 )
			{
				ow = ComUser.GetWeaponIdToOwnerWeapon( weaponid );
				if( ( ow != null ) && ( ow.Level < last ) )
				{
					last = ow.Level;
				}
			}
		}

		return last;
	}

	/// <summary>
	/// 編成に対しての戦力を計算する(サポートなども含む)
	/// </summary>
	/// <param name="a_support_attack">サポートで提供される攻撃値</param>
	/// <param name="a_support_defence">サポートで提供される防御値</param>
	/// <param name="a_support_hp">サポートで提供されるHP値</param>
	/// <param name="a_support_recover">サポートで提供される回復値</param>
	/// <param name="a_support_charalevel">サポートで提供されるキャラレベル値</param>
	/// <param name="a_support_skill_id_1">サポートで提供されるスキル種別id1</param>
	/// <param name="a_support_skill_level_1">サポートで提供されるスキル種別id1のレベル値</param>
	/// <param name="a_support_skill_id_2">サポートで提供されるスキル種別id2</param>
	/// <param name="a_support_skill_level_2">サポートで提供されるスキル種別id2のレベル値</param>
	/// <param name="a_support_skill_id_3">サポートで提供されるスキル種別id3</param>
	/// <param name="a_support_skill_level_3">サポートで提供されるスキル種別id3のレベル値</param>
	/// <returns>戦闘のおける戦力値</returns>
	public long CalcPowerValue( long a_support_attack, long a_support_defence, long a_support_hp, long a_support_recover, long a_support_charalevel, long a_support_skill_id_1, long a_support_skill_level_1, long a_support_skill_id_2, long a_support_skill_level_2, long a_support_skill_id_3, long a_support_skill_level_3 )
	{
		// TIPS:編成ユニットに加えて、最後にサポート用の枠を持つ配列を作ります
		long[] attack_list		= new long[m_CharaId_List.Length + 1];
		// All six lists have POSITION_MAX + 1 = 6 slots. Indices 0 to 4 are formation positions
		// and index 5 is the support unit.
		long[] defence_list		= new long[attack_list.Length];
		long[] hp_list			= new long[attack_list.Length];
		long[] recover_list		= new long[attack_list.Length];
		long[] charalevel_list	= new long[attack_list.Length];
		long[] skill_list		= new long[attack_list.Length];

		// 開始前に0で初期化
		for( int i = 0; i < attack_list.Length; i++ )
		{
			// A new long array already holds zeros. Any slot not filled below stays 0 when it is
			// passed to GetPowerValue_Team.
			attack_list[i]			= 0;
			defence_list[i]			= 0;
			hp_list[i]				= 0;
			recover_list[i]			= 0;
			charalevel_list[i]		= 0;
			skill_list[i]			= 0;
		}

		long	support_power			= 0;
		long	support_hp				= 0;
		long	support_attack			= 0;
		long	support_defence			= 0;
		long	support_recover			= 0;
		long	support_tai_human		= 0;
		long	support_tai_dragon		= 0;
		long	support_tai_beast		= 0;
		long	support_tai_insect		= 0;

		// The user's eight support totals are gathered whatever the page index or support
		// arguments are. ParamWeapon.GetPowerValue_Support folds them into the single
		// support_power.
		support_hp			= ComUser.GetSupportData( ParamSupport.Type.Hp ).m_Value;	
		support_attack		= ComUser.GetSupportData( ParamSupport.Type.Attack ).m_Value;	
		support_defence		= ComUser.GetSupportData( ParamSupport.Type.Defence ).m_Value;	
		support_recover		= ComUser.GetSupportData( ParamSupport.Type.Recover ).m_Value;	
		support_tai_human	= ComUser.GetSupportData( ParamSupport.Type.VsHuman ).m_Value;	
		support_tai_dragon	= ComUser.GetSupportData( ParamSupport.Type.VsDragon ).m_Value;	
		support_tai_beast	= ComUser.GetSupportData( ParamSupport.Type.VsBeast ).m_Value;	
		support_tai_insect	= ComUser.GetSupportData( ParamSupport.Type.VsInsect ).m_Value;

		support_power		= ParamWeapon.GetPowerValue_Support(
			support_hp, support_attack, support_defence,
			support_recover, support_tai_human,	support_tai_dragon,
			support_tai_beast, support_tai_insect );

		//編成データページパターン
		if( m_PageIndex >= 0 )
		{
			// 編成データ計算
			for( int i = 0; i < 4; i++ )
			{
				// Only positions 0 to 3 are read here, so position 4 keeps zeros in every list.
				long weaponid = GetWeaponId( i );
				if( weaponid >= 0 )
				{
					long charaid = m_CharaId_List[i];
					OwnerWeapon ow = ComUser.GetWeaponIdToOwnerWeapon( weaponid );
					OwnerChara oc = ComUser.GetCharaIdToOwnerChara( charaid );

					// Nothing is filled for a position whose weapon id does not resolve to an
					// OwnerWeapon; its slots stay 0.
					if( ow != null )
					{
						ParamWeapon pw = ow.GetParamWeapon();
						// Parameter index 2 of the weapon's data is passed as the kind argument to
						// each stat calculation.
						int kind = pw.GetParam( 2 );

						attack_list[i] = ParamWeapon.CalcAttack_FacAndSupport( ow.Atk, kind );
						defence_list[i] = ParamWeapon.CalcDefence_FacAndSupport( ow.Def, kind );
						hp_list[i] = ParamWeapon.CalcHp_FacAndSupport( ow.Life, kind );
						recover_list[i] = ParamWeapon.CalcRecover_FacAndSupport( ow.MagAtk, kind );
						charalevel_list[i] = oc.Level;
						// The three pass skills are passed as pairs of values, and the result
						// fills this position's slot in skill_list.
						skill_list[i] = ParamWeapon.GetPowerValue_Skill(
							ow.PassSkill1_1, ow.PassSkill1_2,
							ow.PassSkill2_1, ow.PassSkill2_2,
							ow.PassSkill3_1, ow.PassSkill3_2 );
					}
				}
			}
		}

		//サポートデータがあるとき
		if( a_support_attack >= 0 )
		{
			// サポートデータ計算
			// TIPS:一番最後の配列にサポートデータを保持しておく
			attack_list[attack_list.Length - 1] = ParamWeapon.CalcAttack_FacAndSupport( a_support_attack, -1 );
			defence_list[attack_list.Length - 1] = ParamWeapon.CalcDefence_FacAndSupport( a_support_defence, -1 );
			hp_list[attack_list.Length - 1] = ParamWeapon.CalcHp_FacAndSupport( a_support_hp, -1 );
			recover_list[attack_list.Length - 1] = ParamWeapon.CalcRecover_FacAndSupport( a_support_recover, -1 );
			charalevel_list[attack_list.Length - 1] = a_support_charalevel;
			skill_list[attack_list.Length - 1] = ParamWeapon.GetPowerValue_Skill(
				a_support_skill_id_1, a_support_skill_level_1,
				a_support_skill_id_2, a_support_skill_level_2,
				a_support_skill_id_3, a_support_skill_level_3 );
		}

		// 戦力を返します
		return ParamWeapon.GetPowerValue_Team( attack_list, defence_list, hp_list, recover_list, charalevel_list, skill_list, support_power );
	}

	/// <summary>
	/// 編成に対しての戦力を計算する(自分のみ)
	/// </summary>
	/// <returns>戦闘における戦力値</returns>
	public long CalcPowerValue()
	{
		// All arguments are -1. Because a_support_attack is negative, the support slot keeps
		// zeros, and only the formation and the user's support totals count.
		return CalcPowerValue( -1,-1,-1,-1,-1,-1,-1,-1,-1,-1,-1 );
	}
}

//---------------------------------------
//* ParamItem アイテムデータ
//---------------------------------------
public class ParamItem
{
	/// <summary>
	/// Values are implicit, running from DUMMY 0 to ARENA_ITEM 24, with NUM at 25. Inserting a
	/// member shifts every later value, which changes what a stored KIND number maps to.
	/// </summary>
	public enum eKind
	{
		DUMMY = 0,
		MAG_STONE,			// パラドール加護
		SCALE,				// 神獣の気配
		ITEM,				// アイテム
		MATERIAL_1,			// 素材
		MONEY,				// 魔戈
		MATERIAL_2,			// 便利な書物
		MATERIAL_W,			// 武器鋳造の資料
		TIME_CRUNCH,		// タイムクランチ
		MATERIAL_B,			// 妖精通信機
		MATERIAL_WP,		// パーツ
		MATERIAL_SP,		// スキルディスク
		SOLO_CONTINUE,		// コンティニュー
		SORTIE_RECOVER,		// 聖域の果実
		WORK_POINT_UP,		// やる気ドリンク
		WEAPON_MAX_UP,		// 集中力ドリンク
		MATERIAL_WE,		// 遺跡のかけら
		RES_AVAILABLE_UP,	// よくねむれるドリンク
        BOM_DRA,            // ボムドラ
		SORTIE_ITEM,		// 出陣アイテム
		BOM_DRA_CREATE_MAX_UP,// ボムドラクリエイト上限解放
		CORPS_SORTIE_ITEM,	// しろくろひよこ
		BLACK_STONE,		// 闇呪石
		AKASI,				// 証
		ARENA_ITEM,			// アリーナアイテム
		NUM,				// 数
	}

	/// <summary>
	/// The first five members have the same names and values (0 to 4) as in eKind. OTHERS is 5 and
	/// NUM is 6.
	/// </summary>
	public enum eType
	{
		DUMMY = 0,
		MAG_STONE,			// パラドール加護
		SCALE,				// 神獣の気配
		ITEM,				// アイテム
		MATERIAL_1,			// 素材
		OTHERS,				// その他
		NUM,				// 数
	}

	/// <summary>
	/// Literal indices 0 to 9, with PARAM_ITEM_NUM 10 sizing m_Param.
	/// </summary>
	public const int	ITEM_ID			= 0;			// 個別ID
	public const int	ITEM_NO			= 1;			// アイテムの番号
	public const int	ICON_NO			= 2;			// アイコンの番号
	public const int	PIC_NO			= 3;			// 図鑑の絵
	public const int	RARE			= 4;			// レア度
	public const int	PRICE			= 5;			// 値段
	public const int	EFF_PARAM1		= 6;			// 効果パラメータ１
	public const int	EFF_PARAM2		= 7;			// 効果パラメータ２
	public const int	KIND			= 8;			// アイテムの種類
	public const int	TYPE			= 9;			// アイテムの系統
	public const int	PARAM_ITEM_NUM	= 10;

    private string		m_Name;							// アイテム名
	private string		m_Explaine;						// アイテム説明文
	private int[]		m_Param;						// パラメータ一覧

	// アイテムの開始処理
	public ParamItem()
	{
		// All slots start at 0, unlike ParamChara, which fills -1.
		m_Param = new int[PARAM_ITEM_NUM];
	}

	// パラメータの取得
	public	int		GetParam( int item )
	{
		return m_Param[ item ];
	}

	// パラメータの設定
	public	void	SetParam( int item, int param )
	{
		m_Param[ item ] = param;
	}

	// アイテムの名称
	public	string	GetName()
	{
		return m_Name;
	}

	// アイテムの名称
	public	void	SetName( string name )
	{
		m_Name = name;
	}
	// アイテムの説明文
	public	string	GetExplane()
	{
		return m_Explaine;
	}

	// アイテムの説明文
	public	void	SetExplane( string explane )
	{
		m_Explaine = explane;
	}
}

//---------------------------------------
//*ParamCorpse コアデータ
//---------------------------------------
public class ParamCorpse
{
	public	const int					CORPS_NO		= 0;						// コア番号
	public	const int					MODEL_NO		= 1;						// モデル番号
	public	const int					RANK			= 2;						// ランク
	public	const int					SIZE			= 3;						// サイズ
	/// <summary>
	/// Sizes m_Param for indices 0 to 3. GetParam and SetParam throw outside that range.
	/// </summary>
	public	const int					PARAM_ITEM_NUM	= 4;

	/// <summary>
	/// SMALL is 0, MIDDLE 1 and LARGE 2. NUM (3) is the count.
	/// </summary>
	public enum eSizeType
	{
		SMALL,												// 小
		MIDDLE,												// 中
		LARGE,												// 大
		NUM,												// 数
	}

    private string						m_Name;												// コアの名称
	private string						m_Info;												// コアの説明文
	private int[]						m_Param;											// パラメータ一覧

	// コアの開始処理
	public ParamCorpse()
	{
		// All four slots start at 0.
		m_Param = new int[PARAM_ITEM_NUM];
	}

	// パラメータの取得
	public	int		GetParam( int item )
	{
		return m_Param[ item ];
	}

	// パラメータの設定
	public	void	SetParam( int item, int param )
	{
		m_Param[ item ] = param;
	}

	// コアの名称
	public	string	GetName()
	{
		return( m_Name );
	}

	// コアの名称
	public	void	SetName( string name )
	{
		m_Name = name;
	}

	// コアの情報
	public	string	GetInfo()
	{
		return( m_Info );
	}

	// コアの情報
	public	void	SetInfo( string info )
	{
		m_Info = info;
	}
}

//---------------------------------------
// *ParamEffectList* of エフェクトリストデータ
//---------------------------------------
public class ParamEffectList
{
	/// <summary>
	/// Item order for an effect entry: ID is 0, LOAD_TYPE2 is 16, and NUM is 17. There are two
	/// LOAD_TYPE items, and the class keeps two load types in loadType.
	/// </summary>
	public enum eDataItem
	{
		ID,												// データID
		FOLDER_NAME,									// フォルダ名
		PREFAB_NAME,									// プレファブ名
		WARP_NAME,										// ワープ先
		AUTO_DESTRUCT,									// 再生終了後の自動削除
		NODE_NO,										// ワープ座標
		RANGE_NO,										// 着弾位置範囲指定
		OFFSET,											// 着弾高さオフセット
		TRACKING_POS,									// 座標追従
		TRACKING_ROT,									// 回転追従
		MAKE_NUM,										// 大量生成数
		MAKE_DELAY,										// 大量生成フレーム間隔
		MAKE_Z,											// Z方向生成距離
		MAKE_Y,											// Y方向生成距離
		MAKE_RANDOM,									// 回転ランダマイズ

		LOAD_TYPE1,										// 読み込みタイプ
		LOAD_TYPE2,										// 読み込みタイプ

		NUM,											// 数
	}

	// エフェクト読み込みタイプ
	public enum eLoadType
	{
		/// <summary>
		/// FULL is -1 and NONE is 0. VILLAGE_DEF is 1, BATTLE_DEF is 2, and the named entries after
		/// them count up to RABBIT 23, with NUM at 24.
		/// </summary>
		FULL		= -1,								// すべて読み込む
		NONE		= 0,								// クエスト固定エフェクトを読まない
		VILLAGE_DEF,									// 村で使うエフェクト
		BATTLE_DEF,										// バトル内で使うエフェクト
		SCORPION,
		INOPIG,
		MOTHERPIG,
		CYCLOPS,
		HYDRA,
		DRAGON,
		GATEKEEPER,
		DINOSAUR,
		BEE,
		WOLF,
		SPIDER,
		B_BOSS1,
		B_GATEKEEPER,
		B_DINOSAUR,
		B_CYCLOPS,
		B_HYDRA,
		B_MOTHERPIG,
		INSECT,
		WORMS,
		ANGLER,
		RABBIT,
		NUM,
	}

	private int							m_id;										// データID
	private string						m_folderName;								// フォルダ名
	private string						m_effectName;								// プレファブ名
	private string						m_warpName;									// ワープ先
	/// <summary>
	/// Both prefab references start null; only their setters fill them.
	/// </summary>
	private GameObject					m_effectPrefab;								// エフェクトデータ
	private GameObject					m_warpPrefab;								// エフェクトデータ
	private	bool						m_autoDestruct;								// 再生終了後の自動削除
	private	int							m_nodeNo;									// ワープ座標
	private int							m_rangeNo;									// 着弾位置範囲指定
	private	float						m_offset;									// 着弾高さオフセット
	private	bool						m_tracking;									// 座標追従
	private	bool						m_trackingRot;								// 回転追従
	private	int							m_makeNum;									// 大量生成数
	private	int							m_makeDelay;								// 大量生成フレーム間隔
	private	float						m_makeZ;									// Z方向生成距離
	private	float						m_makeY;									// Y方向生成距離
	private	bool						m_makeRandom;								// 回転ランダマイズ
	private eLoadType[]					m_loadType;									// 読み込みタイプ

	public ParamEffectList()
	{
		// Allocates two slots. Each defaults to NONE because NONE is the enum's zero value.
		loadType = new eLoadType[2];
	}

	public int id { set { m_id = value; } get { return m_id; } }													// データID
	public string folderName { set { m_folderName = value; } get { return m_folderName; } }							// フォルダ名
	public string effectName { set { m_effectName = value; } get { return m_effectName; } }							// プレファブ名
	public string warpName { set { m_warpName = value; } get { return m_warpName; } }								// ワープ先
	public GameObject effectPrefab { set { m_effectPrefab = value; } get { return m_effectPrefab; } }				// プレファブ本体
	public GameObject warpPrefab { set { m_warpPrefab = value; } get { return m_warpPrefab; } }						// プレファブ本体
	public bool autoDestruct { set { m_autoDestruct = value; } get { return m_autoDestruct; } }						// 再生終了後の自動削除
	public int nodeNo { set { m_nodeNo = value; } get { return m_nodeNo; } }										// ワープ座標
	public int rangeNo { set { m_rangeNo = value; } get { return m_rangeNo; } }										// 着弾位置範囲指定
	public float offset { set { m_offset = value; } get { return m_offset; } }										// 着弾高さオフセット
	public bool tracking { set { m_tracking = value; } get { return m_tracking; } }									// 座標追従
	public bool trackingRot { set { m_trackingRot = value; } get { return m_trackingRot; } }						// 回転追従
	public int makeNum { set { m_makeNum = value; } get { return m_makeNum; } }										// 大量生成数
	public int makeDelay { set { m_makeDelay = value; } get { return m_makeDelay; } }								// 大量生成フレーム間隔
	public float makeZ { set { m_makeZ = value; } get { return m_makeZ; } }											// Z方向生成距離
	public float makeY { set { m_makeY = value; } get { return m_makeY; } }											// Y方向生成距離
	public bool makeRandom { set { m_makeRandom = value; } get { return m_makeRandom; } }							// 回転ランダマイズ
	/// <summary>
	/// The setter replaces the whole array, so an assigned array of a different length is kept as
	/// it is.
	/// </summary>
	public eLoadType[] loadType { set { m_loadType = value; } get { return m_loadType; } }							// 読み込みタイプ
}

//---------------------------------------
// *CpuOrgUnitParam* of 出撃CPUパラメータ
//---------------------------------------
public class CpuOrgUnitParam
{
	/// <summary>
	/// Chained indices run from UNIT_ID 0 to HP_AJUST 13, so PARAM_ITEM_NUM is 14.
	/// </summary>
	public const int					UNIT_ID	= 0;								// 番号
	public const int					CHARA_ID			= UNIT_ID + 1;				// 使用キャラID
	public const int					CHARA_LV			= CHARA_ID + 1;				// 使用キャラレベル
	public const int					WEAPON_ID			= CHARA_LV + 1;				// 使用武器ID
	public const int					WEAPON_LV			= WEAPON_ID + 1;				// 使用武器レベル
	public const int					LANE_NO				= WEAPON_LV + 1;				// 出現レーン
	public const int					WIN_TARGET			= LANE_NO + 1;					// 攻撃目標
	public const int					CORPS				= WIN_TARGET + 1;				// コア
	public const int					TRIGGER_TERMS		= CORPS + 1;					// トリガー発動条件
	public const int					TRIGGER_SUB			= TRIGGER_TERMS + 1;			// トリガー条件（副）
	public const int					TRIGGER_SEC			= TRIGGER_SUB + 1;				// トリガー条件(秒）
	public const int					DROP_ITEM_ID		= TRIGGER_SEC + 1;				// ドロップアイテムID
	public const int					DROP_ITEM_PER		= DROP_ITEM_ID + 1;				// ドロップ確度
	public const int					HP_AJUST			= DROP_ITEM_PER + 1;			// HP調整値
	public const int                    PARAM_ITEM_NUM      = HP_AJUST + 1;					// パラメータ項目数

	private int[]						m_Param;										// パラメータ一覧

	// CPUユニットデータの開始処理
	public CpuOrgUnitParam()
	{
		// All slots start at 0.
		m_Param = new int[PARAM_ITEM_NUM];
	}

	// パラメータの取得
	public int GetParam( int item )
	{
		return m_Param[ item ];
	}

	// パラメータの設定
	public void SetParam( int item, int param )
	{
		m_Param[ item ] = param;
	}

} // END CpuOrgUnitParam of 出撃CPUパラメータ

//---------------------------------------
// *CpuOrgListParam* of 出撃CPUリストパラメータ
//---------------------------------------
public class CpuOrgListParam
{
	/// <summary>
	/// Every list allocates this many unit records up front, whether or not its data fills them.
	/// </summary>
	public const int					UNIT_MAX			= 20;							// ユニット受けられる数
	/// <summary>
	/// Chained indices run from DATA_ID 0 to LOOP_NUM 9, so PARAM_ITEM_NUM is 10.
	/// </summary>
	public const int					DATA_ID				= 0;							// 番号
	public const int					MAP_NO				= DATA_ID + 1;					// マップ番号
	public const int					LIMIT_SEC			= MAP_NO + 1;					// 制限秒数
	public const int					LANE_DIS			= LIMIT_SEC + 1;				// レーン間の距離
	public const int					WIN_TERMS			= LANE_DIS + 1;					// 勝利条件							
	public const int					IMP_HP				= WIN_TERMS + 1;				// 重要設備のHP
	public const int					BOSS_UNIT_ID		= IMP_HP + 1;					// ボスユニットのユニットID
	public const int					LOOP_START_SEC		= BOSS_UNIT_ID + 1;				// ループを開始する秒数
	public const int					LOOP_SEC			= LOOP_START_SEC + 1;			// ループの秒数
	public const int					LOOP_NUM			= LOOP_SEC + 1;					// ループの回数
	public const int                    PARAM_ITEM_NUM      = LOOP_NUM + 1;					// パラメータ項目数

	private CpuOrgUnitParam[]			m_UnitParam;									// ユニットのパラメータ
	private string						m_DataName;										// データ名
	private string						m_OrgName;										// データ名
	private int[]						m_Param;										// パラメータ一覧

	// CPUリストデータの開始処理
	public CpuOrgListParam()
	{
		m_UnitParam = new CpuOrgUnitParam[CpuOrgListParam.UNIT_MAX];
		m_Param = new int[PARAM_ITEM_NUM];

		// ユニットのリソースを確保して初期化
		for( int i = 0; i < m_UnitParam.Length; i++ )
		{
			// Each slot gets its own CpuOrgUnitParam, so GetUnit returns a non-null object for any
			// index from 0 to UNIT_MAX - 1.
			m_UnitParam[i] = new CpuOrgUnitParam();
		}
	}

	// パラメータの取得
	public int GetParam( int item )
	{
		return m_Param[ item ];
	}

	// パラメータの設定
	public void SetParam( int item, int param )
	{
		m_Param[ item ] = param;
	}

	// 編成の名称
	public	string	GetDataName()
	{
		return( m_DataName );
	}

	// 編成の名称
	public void SetDataName( string name )
	{
		m_DataName = name;
	}

	// 編成のデータ名称
	public	string	GetOrgName()
	{
		return( m_OrgName );
	}

	// 	編成のデータ名称
	public void SetOrgName( string name )
	{
		m_OrgName = name;
	}

	// ユニットデータを返却
	public	CpuOrgUnitParam	GetUnit( int unit_no )
	{
		// A unit_no outside 0 to UNIT_MAX - 1 (0 to 19) throws IndexOutOfRangeException.
		return( m_UnitParam[ unit_no ] );
	}

} // end CpuOrgListParam of 出撃CPUリストパラメータ
