// BattleDirData.cs
// 2012/3/21
// 戦闘用演出データ

using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------
/**
* @class	BattleDirData.BattleDirData
* @brief	戦闘用演出データ.
*/
//---------------------------------------------
public static class BattleDirData {

		// 演出の種類

	//time
	public const int _MAXTIME			=  1;
	/// <summary>
	/// Takes two arguments, a time mode and a count. In each appearance sequence, the two _WAITTIME
	/// counts plus 11 equal that sequence's _MAXTIME frames, and its _DELAY_START frame is _MAXTIME
	/// minus 111. For APPEARANCE_03, 60 + 160 + 11 = 231 and 231 - 111 = 120, so retiming one of
	/// these values means adjusting the others to keep the same pattern.
	/// </summary>
	public const int _WAITTIME			=  2;
	
	public const int _LOCALPOSMODE		=  3;
	/// <summary>
	/// Takes one argument. The table gives 1 to the appearance and result sequences and 0 to
	/// START_NOMALBATTLE and START_ARENABATTLE. Every entry in the table opens with this step,
	/// followed by _MAXTIME.
	/// </summary>
	public const int _SKIPOK			=  4;
	/// <summary>
	/// Opens a bracket with three arguments: a slot from the __DELAYSLOT_ values, a time mode and a
	/// time. The steps listed after it, up to the _DELAY_END naming the same slot, belong to that
	/// bracket and are indented one level in the table. Within one sequence each bracket uses its
	/// own slot, as START_ARENABATTLE does with slots 0-3, 5-8, 10-13, 20 and 21.
	/// </summary>
	public const int _DELAY_START		= 11;
	/// <summary>
	/// Closes the bracket opened by _DELAY_START. Its single argument repeats that bracket's slot
	/// number, and a bracket may hold one step or several.
	/// </summary>
	public const int _DELAY_END		= 12;

	/// <summary>
	/// Takes one integer. Appearance sequences pass 3 inside their delay bracket and 4 as their
	/// last step, start sequences pass 1 and then 2, and result sequences pass 0 inside a delay
	/// bracket. These integers fall in the same 0 to 4 range as the eCallBackType members.
	/// </summary>
	public const int _CALLBACK_CALL	= 21;

	/// <summary>
	/// Takes three coordinates and no index. Every result-win sequence passes the same point,
	/// -84000, 14000, 51000, right after its _CAMERA_CHARA step.
	/// </summary>
	public const int _LENSFLARE_POS	= 31;

	/// <summary>
	/// Takes one argument from the __FADEMODE_ values. START_ARENABATTLE uses the 5-frame pair
	/// inside slots 20 and 21 and plain IN and OUT later, while each result sequence begins with
	/// __FADEMODE_IN right after _CAMERA_DETACH.
	/// </summary>
	public const int _FADE				= 41;

	//BG
	public const int _BG_ENABLE		= 51;
	/// <summary>
	/// Takes four arguments in the table: a background index and an x, y, z triple. Only
	/// APPEARANCE_START2_D uses it, placing background 1 at z -32000 and background 2 at z 32000.
	/// </summary>
	public const int _BG_POS			= 52;
	/// <summary>
	/// Takes four arguments: a background index and three angles. Every sequence that sets
	/// background 2 turns it 180 about the second axis and leaves background 1 at zero.
	/// </summary>
	public const int _BG_ANG			= 53;
	/// <summary>
	/// Uses the same layout as _BG_POS, an index plus three values. Every use in the table passes
	/// zeros for the three values.
	/// </summary>
	public const int _BG_POS_TRUEOFFSET= 54;

	//camera
	public const int _CAMERA_CHARA				= 61;
	/// <summary>
	/// Takes five arguments: a leading number, a coordinate triple and a final value. In the
	/// appearance sequences the triple is -500, 0, -6240, and the final value runs from 25 to 45,
	/// one per sequence in enum order. The start sequences use 22, 23 and 24.
	/// </summary>
	public const int _CAMERA_BG				= 62;
	/// <summary>
	/// Takes six arguments. The start sequences set all six to zero after _CAMERA_DETACH, while
	/// APPEARANCE_START2_D puts the unit's position -500, 0, 25760 in the first three.
	/// </summary>
	public const int _CAMERA_PARENTTRANS		= 63;
	/// <summary>
	/// Takes no arguments, so the next array element is already the following step type. Any walk
	/// over the stream must advance by exactly one element here.
	/// </summary>
	public const int _CAMERA_DETACH			= 64;
	public const int _CAMERA_TRANS				= 65;
	/// <summary>
	/// Takes one argument, and only START_ARENABATTLE uses it, as its third step.
	/// </summary>
	public const int _CAMERA_FIELDOFVIEW		= 66;
	public const int _CAMERA_SETLANESCALE		= 67;
	/// <summary>
	/// Takes three arguments. RESULT_DRAW_AX is the only entry that passes a non-zero value, 15 in
	/// the second position, and the rest pass 0, 0, 0.
	/// </summary>
	public const int _CAMERA_PARENTROT			= 68;
	public const int _CAMERA_STOP				= 69;

	//effect
	public const int _EFFECT_CREATE	= 71;
	public const int _EFFECT_DELETE	= 72;
	//SE
	public const int _SE_PLAY	= 81;

	//spirit
	public const int _SPIRIT_ENABLE		= 101;
	/// <summary>
	/// Takes a spirit index plus x, y, z. In START_ARENABATTLE, the _EFFECT_CREATE in the same
	/// delay bracket repeats this triple, so moving a spirit there means editing both steps.
	/// </summary>
	public const int _SPIRIT_POS			= 102;
	public const int _SPIRIT_ANG			= 103;
	/// <summary>
	/// Takes a spirit index and one value: 1000 for all four arena spirits, and between 1100 and
	/// 2000 in the result-win sequences.
	/// </summary>
	public const int _SPIRIT_SCALE			= 104;
	/// <summary>
	/// Takes a spirit index and one value, and every result-win sequence passes 7.
	/// </summary>
	public const int _SPIRIT_VOICE			= 105;
	/// <summary>
	/// Takes a spirit index and one value. Every use in the table passes 0, which equals
	/// __SPIRITMOTION_DEFAULT.
	/// </summary>
	public const int _SPIRIT_MOTION		= 106;
	/// <summary>
	/// Takes eight arguments: a spirit index, an effect number, a coordinate triple and three
	/// further values. CANE and LANCE pass effect number 3, and the other result wins pass 124.
	/// </summary>
	public const int _SPIRIT_EFFECT_NO		= 107;

	//unit
	public const int _UNIT_POS			= 201;
	/// <summary>
	/// Takes five arguments: a unit index, a second number that is 2 in every use, and a coordinate
	/// triple. APPEARANCE_08 is the one sequence whose triple, 0, 0, -1000, differs from the -500,
	/// 0, -6240 that its _CAMERA_BG uses.
	/// </summary>
	public const int _UNIT_POS_OFFSET	= 202;
	public const int _UNIT_ANG			= 203;
	/// <summary>
	/// Takes two arguments, a unit index and a motion number. Appearance sequences issue it after a
	/// 60-frame wait, and result sequences issue it directly after _UNIT_ANG.
	/// </summary>
	public const int _UNIT_MOT_SOON	= 204;
	/// <summary>
	/// Takes a unit index and a motion number. Appearance sequences set it before the first wait,
	/// mostly with motion 0, but APPEARANCE_23 uses 1 and APPEARANCE_S03 uses 3.
	/// </summary>
	public const int _UNIT_MOT_LOOP	= 205;
	/// <summary>
	/// Takes a unit index and a motion number. Only APPEARANCE_53 uses it, right after
	/// _UNIT_MOT_SOON with the same motion 2.
	/// </summary>
	public const int _UNIT_MOT_NEXT	= 206;
	/// <summary>
	/// Takes a unit index and a motion number, and always follows a _UNIT_MOT_SOON on the same
	/// unit. The result wins pair 90 with 91, BREAKLOSE pairs 100 with 101, and some appearance
	/// sequences pair their motion with 0.
	/// </summary>
	public const int _UNIT_MOT_NEXT_LOOP	= 207;
	public const int _UNIT_MOT_STOP	= 208;
	/// <summary>
	/// Takes one argument, the unit index. Only RESULT_BREAKLOSE uses it, after that unit's motion
	/// steps and before the camera is pointed at it.
	/// </summary>
	public const int _UNIT_DETACH		= 209;

		// 引数の種類

	//__TIMEMODE
	public const int __TIMEMODE_MSEC		= 0;
	/// <summary>
	/// Argument values overlap step codes: this 1 equals _MAXTIME and __FLAG_ON. An element
	/// therefore means something only by its position after a step type, never by its value alone.
	/// Frames are the mode everywhere except the delay brackets of the RESULT_BREAKWIN sequences,
	/// which use __TIMEMODE_MSEC.
	/// </summary>
	public const int __TIMEMODE_FRAME		= 1;
	//__BGTYPE
	public const int __BGTYPE_BGMODEL		= 0;
	public const int __BGTYPE_IMPERIAL_SIDEA	= 1;
	public const int __BGTYPE_IMPERIAL_SIDEB	= 2;
	public const int __BGTYPE_IMPERIALBREAK_SIDEA	= 3;
	public const int __BGTYPE_IMPERIALBREAK_SIDEB	= 3;
	//__FLAG
	public const int __FLAG_OFF			= 0;
	/// <summary>
	/// _BG_ENABLE steps use these named flags. _SPIRIT_ENABLE steps write a literal 1 with the same
	/// value.
	/// </summary>
	public const int __FLAG_ON				= 1;
	//__SPIRITMOTION
	public const int __SPIRITMOTION_DEFAULT		= 0;
	public const int __SPIRITMOTION_VICTORY		= 1;
	//__DELAYSLOT
	public const int __DELAYSLOT_0			= 0;
	/// <summary>
	/// Each slot constant equals its own number, from 0 to 29. The table pairs _DELAY_START and
	/// _DELAY_END by these values, so one sequence must not reuse a slot for two different
	/// brackets.
	/// </summary>
	public const int __DELAYSLOT_1			= 1;
	public const int __DELAYSLOT_2			= 2;
	public const int __DELAYSLOT_3			= 3;
	public const int __DELAYSLOT_4			= 4;
	public const int __DELAYSLOT_5			= 5;
	public const int __DELAYSLOT_6			= 6;
	public const int __DELAYSLOT_7			= 7;
	public const int __DELAYSLOT_8			= 8;
	public const int __DELAYSLOT_9			= 9;
	public const int __DELAYSLOT_10		= 10;
	public const int __DELAYSLOT_11		= 11;
	public const int __DELAYSLOT_12		= 12;
	public const int __DELAYSLOT_13		= 13;
	public const int __DELAYSLOT_14		= 14;
	public const int __DELAYSLOT_15		= 15;
	public const int __DELAYSLOT_16		= 16;
	public const int __DELAYSLOT_17		= 17;
	public const int __DELAYSLOT_18		= 18;
	public const int __DELAYSLOT_19		= 19;
	public const int __DELAYSLOT_20		= 20;
	public const int __DELAYSLOT_21		= 21;
	public const int __DELAYSLOT_22		= 22;
	public const int __DELAYSLOT_23		= 23;
	public const int __DELAYSLOT_24		= 24;
	public const int __DELAYSLOT_25		= 25;
	public const int __DELAYSLOT_26		= 26;
	public const int __DELAYSLOT_27		= 27;
	public const int __DELAYSLOT_28		= 28;
	public const int __DELAYSLOT_29		= 29;
	//__EFFECTSLOT
	public const int __EFFECTSLOT_0		= 0;
	/// <summary>
	/// The first argument of _EFFECT_CREATE in the table falls in this 0 to 3 range:
	/// START_ARENABATTLE uses 0 to 3, one per spirit, and every result-win sequence uses 2.
	/// </summary>
	public const int __EFFECTSLOT_1		= 1;
	public const int __EFFECTSLOT_2		= 2;
	public const int __EFFECTSLOT_3		= 3;
	//__CHARAINDEX
	public const int __CHARAINDEX_NONE	= -1;
	/// <summary>
	/// START_ARENABATTLE places units 5 to 8 at 0, 3, 6 and 9 frames, at z 19000 to 22000 facing
	/// 165 to 180. It then places units 0 to 3 at 105 to 120 frames, at z 12000 down to 9000 facing
	/// 15 down to 0, so the two groups face each other.
	/// </summary>
	public const int __CHARAINDEX_0		= 0;
	public const int __CHARAINDEX_1		= 1;
	public const int __CHARAINDEX_2		= 2;
	public const int __CHARAINDEX_3		= 3;
	public const int __CHARAINDEX_4		= 4;
	public const int __CHARAINDEX_5		= 5;
	public const int __CHARAINDEX_6		= 6;
	public const int __CHARAINDEX_7		= 7;
	public const int __CHARAINDEX_8		= 8;
	public const int __CHARAINDEX_9		= 9;
	//__FADEMODE
	public const int __FADEMODE_OUT		= 0;
	/// <summary>
	/// START_NOMALBATTLE uses only OUT, and the result sequences only IN. START_ARENABATTLE runs
	/// OUT_5F at frame 96, IN_5F at 114, and then IN and OUT again near its end.
	/// </summary>
	public const int __FADEMODE_IN		= 1;
	public const int __FADEMODE_FASTOUT	= 2;
	public const int __FADEMODE_FASTIN	= 3;
	public const int __FADEMODE_OUT_5F	= 4;
	public const int __FADEMODE_IN_5F	= 5;

	//---------------------------------------------

	/**
	 * @brief	キャラ種別から出現演出の種類を取得
	 *
	 * @return	演出の種類
	 */
	//---------------------------------------------
	public static BattleDirData.eBattleDirNo GetDirNoFromAppearanceKind( ECharaKind a_kind )
	{
		// Maps a character kind to a sequence key. Cases ending in break, and any kind not listed,
		// fall out of the switch to the final return. Every key this method can return has an
		// entry in the table that GetDirItem builds, so looking up its result never yields null.
		switch( a_kind )
		{
		//モンスターが出現
		case ECharaKind.ENEMY_START:	// ダミー
			// ENEMY_START gets the same sequence key as an explicit case, APPEARANCE_09, whose
			// entry lasts 301 frames.
			return BattleDirData.eBattleDirNo.APPEARANCE_09;

		//ヒドラ
		case ECharaKind.HYDRA:
			// Ends the switch without a return, so this kind gets the fallback key below. The same
			// holds for every case written as a bare break.
			break;
		//ゲートキーパー
		case ECharaKind.GATEKEEPER: return BattleDirData.eBattleDirNo.APPEARANCE_10;
		//ディノサウロ
		case ECharaKind.DINOSAUR:	return BattleDirData.eBattleDirNo.APPEARANCE_23;
		//ウリトン
		case ECharaKind.INOPIG:
			break;
		//ブヒハハ
		case ECharaKind.MOTHERPIG:	return BattleDirData.eBattleDirNo.APPEARANCE_08;
		//ウインドバレー
		case ECharaKind.BEE:
			break;
		//ソルジャーウルフ
		case ECharaKind.WOLF:
			break;
		//サハギン種族
		case ECharaKind.SAHAGIN:
			break;
		//モスジト族
		case ECharaKind.SCORPION:
			break;
		//蜘蛛族
		case ECharaKind.SPIDER:
			break;
		//サイクロン
		case ECharaKind.CYCLOPS:	return BattleDirData.eBattleDirNo.APPEARANCE_03;
		//スティグマタ
		case ECharaKind.B_BOSS1:	return BattleDirData.eBattleDirNo.APPEARANCE_42;
		//プティグアール
		case ECharaKind.M_BOSS1:	return BattleDirData.eBattleDirNo.APPEARANCE_43;
		//シヴェット
		case ECharaKind.M_BOSS2:	return BattleDirData.eBattleDirNo.APPEARANCE_44;
		//ワンドルーフ
		case ECharaKind.M_BOSS3:	return BattleDirData.eBattleDirNo.APPEARANCE_45;
		//マナイーター
		case ECharaKind.M_BOSS4:	return BattleDirData.eBattleDirNo.APPEARANCE_46;
		//レビテーション
		case ECharaKind.M_BOSS5:	return BattleDirData.eBattleDirNo.APPEARANCE_47;

		//レディ・ハイン
		case ECharaKind.PIRATES:	return BattleDirData.eBattleDirNo.APPEARANCE_S03;

		//オブジェクト
		case ECharaKind.OBJECT:
			// OBJECT also takes the fallback, as do the INSECT kinds that follow.
			break;
		case ECharaKind.INSECT1:
			break;
		//サハギン改
		case ECharaKind.INSECT2:
			break;
		//蜘蛛改
		case ECharaKind.INSECT3:
			break;
		//サンドワーム
		case ECharaKind.WORMS:
			break;
		//アングリャ
		case ECharaKind.ANGLER:		return BattleDirData.eBattleDirNo.APPEARANCE_52;
		// ANGLER and RABBIT get neighbouring keys, APPEARANCE_52 and APPEARANCE_53. RABBIT's entry
		// is the only one with a _UNIT_MOT_NEXT step.
		case ECharaKind.RABBIT:		return BattleDirData.eBattleDirNo.APPEARANCE_53;

		//リアルワーム
		case ECharaKind.WORMS_L:	return BattleDirData.eBattleDirNo.APPEARANCE_51;
		//リアルサハギン
		case ECharaKind.INSECT1_L:
			// INSECT1_L takes the fallback, while the other _L kinds around it return their own
			// keys, and WOLF_L and CYCLOPS_L share APPEARANCE_34_35.
			break;
		//リアルウインドバレー
		case ECharaKind.BEE_L:		return BattleDirData.eBattleDirNo.APPEARANCE_26;
		//リアルモスジト
		case ECharaKind.SCORPION_M:	return BattleDirData.eBattleDirNo.APPEARANCE_11;
		//リアル蜘蛛
		case ECharaKind.SCORPION_L:	return BattleDirData.eBattleDirNo.APPEARANCE_30;
		//リアルウリトン
		case ECharaKind.INOPIG_L:	return BattleDirData.eBattleDirNo.APPEARANCE_15;
		//リアルブヒハハ
		case ECharaKind.MOTHERPIG_L:	return BattleDirData.eBattleDirNo.APPEARANCE_33;
		//リアルソルジャーウルフ
		case ECharaKind.WOLF_L:		return BattleDirData.eBattleDirNo.APPEARANCE_34_35;
		//リアルサイクロン
		case ECharaKind.CYCLOPS_L:	return BattleDirData.eBattleDirNo.APPEARANCE_34_35;
		}

		// The fallback APPEARANCE_START2_D is the shortest sequence at 80 frames and has no
		// _CALLBACK_CALL steps. It also sets absolute _BG_POS and _UNIT_POS values rather than the
		// offsets the other appearance sequences use.
		return BattleDirData.eBattleDirNo.APPEARANCE_START2_D;
	}

	//---------------------------------------------

	//
	// アクセサ
	//

	public class DirItem
	{
		/// <summary>
		/// Holds the label passed to the constructor. Every table entry passes its key's
		/// ToString(), for example "APPEARANCE_03".
		/// </summary>
		private string name;
		/// <summary>
		/// Holds the flat step stream: each step type is followed directly by its arguments, with
		/// no count or separator marking where one step ends. A reader must know how many arguments
		/// each step type takes in order to find the next step.
		/// </summary>
		private int[] list;
		/// <summary>
		/// Stores the given array reference itself, with no copy, so each item shares the array
		/// literal built in GetDirItem. A null a_list is accepted here and only fails later, with
		/// NullReferenceException, once a getter touches it.
		/// </summary>
		public DirItem(  string a_name, int[] a_list )
		{
			name = a_name;
			list = a_list;
		}

		public int GetLength(  )
		{
			// Counts ints, not steps. In APPEARANCE_03 the first two steps, _SKIPOK with one
			// argument and _MAXTIME with two, already account for 5 of the length.
			return list.Length;
		}

		/// <summary>
		/// a_step is the array index of a step-type element, not a step ordinal. In APPEARANCE_03
		/// the second step, _MAXTIME, sits at index 2. Passing an index that points at an argument
		/// returns that argument as if it were a type, and an index outside 0 to length-1 throws
		/// IndexOutOfRangeException.
		/// </summary>
		public int GetStepType(  int a_step  )
		{
			return list[a_step];
		}

		public int GetArgument(  int a_step,int a_index )
		{
			// Arguments start one element past the step type, and a_index counts from zero. In
			// APPEARANCE_03, GetArgument(2, 0) reads index 3, the __TIMEMODE_FRAME value, and
			// GetArgument(2, 1) reads index 4, which is 231. The next step begins at a_step + 1 +
			// its argument count, here 2 + 1 + 2 = 5, where _DELAY_START sits. Nothing stops
			// a_index from reading into the following step.
			return list[a_step + a_index + 1];
		}
	}

	//---------------------------------------------

	private static Dictionary<BattleDirData.eBattleDirNo, BattleDirData.DirItem> s_DataTbl = null;

	/// <summary>
	/// Members number from 0 in order, and the digits in their names are not their values:
	/// APPEARANCE_03 is 1, APPEARANCE_START2_D is 22, RESULT_BREAKLOSE is 39 and NUM is 40. These
	/// are the dictionary keys, so inserting a member only shifts the values and leaves the table
	/// lookup intact.
	/// </summary>
	public enum eBattleDirNo
	{
		/// <summary>
		/// NONE has no table entry, so GetDirItem returns null for it.
		/// </summary>
		NONE							= 0	,
		/// <summary>
		/// The APPEARANCE keys through APPEARANCE_S03 share one layout: a background setup, the
		/// unit placed at an offset, a camera step numbered 25 to 45, a 60-frame wait, a motion
		/// change, a second wait, and callback 3 inside a delay bracket and callback 4 at the end.
		/// </summary>
		APPEARANCE_03						,
		APPEARANCE_08						,
		APPEARANCE_09						,
		APPEARANCE_10						,
		APPEARANCE_11						,
		APPEARANCE_15						,
		APPEARANCE_23						,
		APPEARANCE_26						,
		APPEARANCE_30						,
		APPEARANCE_33						,
		APPEARANCE_34_35					,
		APPEARANCE_42						,
		APPEARANCE_43						,
		APPEARANCE_44						,
		APPEARANCE_45						,
		APPEARANCE_46						,
		APPEARANCE_47						,
		APPEARANCE_51						,
		APPEARANCE_52						,
		APPEARANCE_53						,
		APPEARANCE_S03						,
		/// <summary>
		/// The fallback key returned by GetDirNoFromAppearanceKind. It runs 80 frames with no
		/// callback steps.
		/// </summary>
		APPEARANCE_START2_D					,
		/// <summary>
		/// Both start sequences set _SKIPOK to 0 and _MAXTIME to -1. They end with callbacks 1 and
		/// 2, an OUT fade, a 9-frame wait and a camera reset.
		/// </summary>
		START_NOMALBATTLE					,
		START_ARENABATTLE					,
		/// <summary>
		/// The seven BREAKWIN keys run in weapon order AX, SWORD, SHIELD, BOW, CANE, HAMMER, LANCE,
		/// and the DRAW keys repeat that order seven values later. The BREAKWIN entries pass
		/// _CAMERA_CHARA values 7 to 13 in this order, and the DRAW entries pass values from 14
		/// upward.
		/// </summary>
		RESULT_BREAKWIN_AX					,
		RESULT_BREAKWIN_SWORD				,
		RESULT_BREAKWIN_SHIELD				,
		RESULT_BREAKWIN_BOW					,
		/// <summary>
		/// CANE and LANCE time all four of their delay brackets at 100 ms. The other BREAKWIN
		/// entries spread theirs, for example AX at 1840 ms for slots 0 to 2 and 2833 ms for the
		/// callback.
		/// </summary>
		RESULT_BREAKWIN_CANE				,
		RESULT_BREAKWIN_HAMMER				,
		RESULT_BREAKWIN_LANCE				,
		/// <summary>
		/// Each DRAW entry places unit 0 at 1900, 0, 15000 and calls callback 0 in slot 0 after 45
		/// frames. The entries differ in the unit's angle, the _CAMERA_CHARA number and the
		/// _CAMERA_PARENTROT values.
		/// </summary>
		RESULT_DRAW_AX						,
		RESULT_DRAW_SWORD					,
		RESULT_DRAW_SHIELD					,
		RESULT_DRAW_BOW						,
		RESULT_DRAW_CANE					,
		RESULT_DRAW_HAMMER					,
		RESULT_DRAW_LANCE					,
		/// <summary>
		/// BREAKLOSE follows the DRAW layout but plays motions 100 and 101 and detaches the unit.
		/// Its callback uses slot 3 with the same 45-frame delay.
		/// </summary>
		RESULT_BREAKLOSE					,

		/// <summary>
		/// NUM is 40, one past the last key, and has no table entry.
		/// </summary>
		NUM
	}

	/// <summary>
	/// Members number 0 to 4 in order, matching the plain integers the table places after
	/// _CALLBACK_CALL. Reordering them changes which member each of those integers matches.
	/// </summary>
	public enum eCallBackType
	{
		VIEW_RESULT_UI_OPENREQUEST	= 0	,
		VIEW_START_UI_OPENREQUEST			,
		VIEW_START_UI_CLOSEWAIT				,
		VIEW_BOSS_UI_OPENREQUEST			,
		VIEW_BOSS_UI_CLOSEREQUEST			,
		NUM
	}

	//---------------------------------------------

	public static BattleDirData.DirItem	GetDirItem( BattleDirData.eBattleDirNo a_dirno ){

		// The table is built on the first call and reused on every later call. Dictionary.Add
		// throws ArgumentException on a duplicate key, so each key may be added only once, and a
		// second Add for an existing key would make this first call fail.
		if( s_DataTbl == null ){
			// Every entry is added during this single call, and the order of the Add calls has no
			// effect on lookup. Each array starts with _SKIPOK and _MAXTIME, and the start and
			// result entries use -1 for _MAXTIME.
			s_DataTbl = new Dictionary<BattleDirData.eBattleDirNo, BattleDirData.DirItem>();

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_03,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_03.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 231,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 120,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 25,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 20,
			_UNIT_MOT_NEXT_LOOP, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 160,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_08,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_08.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 111,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 0,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, 0, 0, -1000,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 26,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 20,
			_UNIT_MOT_NEXT_LOOP, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 40,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_09,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_09.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 27,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 1,
			_UNIT_MOT_NEXT_LOOP, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_10,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_10.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 28,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 1,
			_UNIT_MOT_NEXT_LOOP, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_11,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_11.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 111,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 0,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 29,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 35,
			_UNIT_MOT_NEXT_LOOP, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 40,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_15,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_15.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 30,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 35,
			_UNIT_MOT_NEXT_LOOP, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_23,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_23.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 1,
			_CAMERA_BG, 2, -500, 0, -6240, 31,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 36,
			_UNIT_MOT_NEXT_LOOP, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_26,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_26.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 241,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 130,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 32,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 170,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_30,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_30.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 231,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 120,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 33,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 160,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_33,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_33.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 261,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 150,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 34,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 190,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_34_35,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_34_35.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 248,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 137,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 35,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 177,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_42,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_42.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 36,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_43,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_43.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 37,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_44,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_44.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 38,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_45,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_45.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 248,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 137,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 39,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 177,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_46,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_46.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 40,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_47,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_47.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 261,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 150,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 41,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 190,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_51,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_51.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 42,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_52,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_52.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 301,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 190,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 43,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 230,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_53,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_53.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 271,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 160,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_BG, 2, -500, 0, -6240, 44,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_UNIT_MOT_NEXT, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 200,
			_CALLBACK_CALL, 4,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_S03,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.APPEARANCE_S03.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 281,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 170,
				_CALLBACK_CALL, 3,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS_OFFSET, 0, 2, -500, 0, -6240,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_LOOP, 0, 3,
			_CAMERA_BG, 2, -500, 0, -6240, 45,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 60,
			_UNIT_MOT_SOON, 0, 2,
			_WAITTIME, __TIMEMODE_FRAME, 210,
			_CALLBACK_CALL, 4,
			}));


			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.START_NOMALBATTLE,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.START_NOMALBATTLE.ToString(),
					new int[]{  
			_SKIPOK, 0,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_POS_TRUEOFFSET, 1, 0, 0, 0,
			_BG_ANG, 1, 0, 0, 0,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_CAMERA_BG, 2, 1650, 0, 2300, 22,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			_CALLBACK_CALL, 1,					// 字幕UI出す
			_CALLBACK_CALL, 2,
			_FADE, __FADEMODE_OUT,
			_WAITTIME, __TIMEMODE_FRAME, 9,
			_CAMERA_DETACH,
			_CAMERA_PARENTTRANS, 0, 0, 0, 0, 0, 0,
			_CAMERA_TRANS, 0, 0, 0, 0, 180, 0,
			1, 1, 0,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.START_ARENABATTLE,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.START_ARENABATTLE.ToString(),
					new int[]{  
			_SKIPOK, 0,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_FIELDOFVIEW, 36000,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_POS_TRUEOFFSET, 1, 0, 0, 0,
			_BG_ANG, 1, 0, 0, 0,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_POS_TRUEOFFSET, 2, 0, 0, 0,
			_BG_ANG, 2, 0, 180, 0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_DELAY_START, __DELAYSLOT_5, __TIMEMODE_FRAME, 0,
				_UNIT_POS, __CHARAINDEX_5, -2640, 0, 19000,
				_UNIT_ANG, __CHARAINDEX_5, 0, 165, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_5, 2,
			_DELAY_END, __DELAYSLOT_5,
			_DELAY_START, __DELAYSLOT_6, __TIMEMODE_FRAME, 3,
				_UNIT_POS, __CHARAINDEX_6, -1070, 0, 20000,
				_UNIT_ANG, __CHARAINDEX_6, 0, 170, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_6, 2,
			_DELAY_END, __DELAYSLOT_6,
			_DELAY_START, __DELAYSLOT_7, __TIMEMODE_FRAME, 6,
				_UNIT_POS, __CHARAINDEX_7, 440, 0, 21000,
				_UNIT_ANG, __CHARAINDEX_7, 0, 175, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_7, 2,
			_DELAY_END, __DELAYSLOT_7,
			_DELAY_START, __DELAYSLOT_8, __TIMEMODE_FRAME, 9,
				_UNIT_POS, __CHARAINDEX_8, 2240, 0, 22000,
				_UNIT_ANG, __CHARAINDEX_8, 0, 180, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_8, 2,
			_DELAY_END, __DELAYSLOT_8,
			_DELAY_START, __DELAYSLOT_20, __TIMEMODE_FRAME, 96,
				_FADE, __FADEMODE_OUT_5F,
			_DELAY_END, __DELAYSLOT_20,
			_DELAY_START, __DELAYSLOT_21, __TIMEMODE_FRAME, 114,
				_FADE, __FADEMODE_IN_5F,
				_CAMERA_BG, 0, 0, 0, 0, 24,
			_DELAY_END, __DELAYSLOT_21,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 105,
				_UNIT_POS, __CHARAINDEX_0, -2640, 0, 12000,
				_UNIT_ANG, __CHARAINDEX_0, 0, 15, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_0, 2,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_FRAME, 110,
				_UNIT_POS, __CHARAINDEX_1, -1070, 0, 11000,
				_UNIT_ANG, __CHARAINDEX_1, 0, 10, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_1, 2,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_FRAME, 115,
				_UNIT_POS, __CHARAINDEX_2, 440, 0, 10000,
				_UNIT_ANG, __CHARAINDEX_2, 0, 5, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_2, 2,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_FRAME, 120,
				_UNIT_POS, __CHARAINDEX_3, 2240, 0, 9000,
				_UNIT_ANG, __CHARAINDEX_3, 0, 0, 0,
				_UNIT_MOT_SOON, __CHARAINDEX_3, 2,
			_DELAY_END, __DELAYSLOT_3,
			_DELAY_START, __DELAYSLOT_10, __TIMEMODE_FRAME, 165,
				_SPIRIT_POS, 0, -3600, 1900, 11400,
				_SPIRIT_ANG, 0, 0, 52, 0,
				_SPIRIT_SCALE, 0, 1000,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
				_EFFECT_CREATE, 0, 124, -1, -3600, 1900, 11400, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_10,
			_DELAY_START, __DELAYSLOT_11, __TIMEMODE_FRAME, 167,
				_SPIRIT_POS, 1, -2300, 1900, 10000,
				_SPIRIT_ANG, 1, 0, 52, 0,
				_SPIRIT_SCALE, 1, 1000,
				_SPIRIT_MOTION, 1, 0,
				_SPIRIT_ENABLE, 1, 1,
				_EFFECT_CREATE, 1, 124, -1, -2300, 1900, 10000, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_11,
			_DELAY_START, __DELAYSLOT_12, __TIMEMODE_FRAME, 169,
				_SPIRIT_POS, 2, -200, 1900, 8900,
				_SPIRIT_ANG, 2, 0, 52, 0,
				_SPIRIT_SCALE, 2, 1000,
				_SPIRIT_MOTION, 2, 0,
				_SPIRIT_ENABLE, 2, 1,
				_EFFECT_CREATE, 2, 124, -1, -200, 1900, 8900, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_12,
			_DELAY_START, __DELAYSLOT_13, __TIMEMODE_FRAME, 171,
				_SPIRIT_POS, 3, 1500, 1900, 7700,
				_SPIRIT_ANG, 3, 0, 52, 0,
				_SPIRIT_SCALE, 3, 1000,
				_SPIRIT_MOTION, 3, 0,
				_SPIRIT_ENABLE, 3, 1,
				_EFFECT_CREATE, 3, 124, -1, 1500, 1900, 7700, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_13,
			_FADE, __FADEMODE_IN,
			_CAMERA_BG, 0, 0, 0, 0, 23,
			_CALLBACK_CALL, 1,
			_CALLBACK_CALL, 2,
			_FADE, __FADEMODE_OUT,
			_WAITTIME, __TIMEMODE_FRAME, 9,
			_CAMERA_DETACH,
			_CAMERA_PARENTTRANS, 0, 0, 0, 0, 0, 0,
			_CAMERA_TRANS, 0, 0, 0, 0, 180, 0,
			1, 1, 0,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKLOSE,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKLOSE.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, 50, 0,
			_UNIT_MOT_SOON, 0, 100,
			_UNIT_MOT_NEXT_LOOP, 0, 101,
			_UNIT_DETACH, 0,
			_CAMERA_CHARA, 0, 21,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKWIN_AX,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKWIN_AX.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, -2000, 0, 0,
			_UNIT_ANG, 0, 0, 90, 0,
			_UNIT_MOT_SOON, 0, 90,
			_UNIT_MOT_NEXT_LOOP, 0, 91,
			_CAMERA_CHARA, 0, 7,
			_LENSFLARE_POS, -84000, 14000, 51000,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_MSEC, 1840,
				_EFFECT_CREATE, 2, 80, -1, -2000, 0, 0, 0, 90, 0,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_MSEC, 1840,
				_SPIRIT_POS, 0, -4600, 1600, -1000,
				_SPIRIT_ANG, 0, 15, 90, 0,
				_SPIRIT_SCALE, 0, 1100,
				_SPIRIT_VOICE, 0, 7,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_MSEC, 1840,
				_SPIRIT_EFFECT_NO, 0, 124, -2700, 1400, -970, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_MSEC, 2833,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKWIN_SWORD,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKWIN_SWORD.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, -2000, 0, 0,
			_UNIT_ANG, 0, 0, 90, 0,
			_UNIT_MOT_SOON, 0, 90,
			_UNIT_MOT_NEXT_LOOP, 0, 91,
			_CAMERA_CHARA, 0, 8,
			_LENSFLARE_POS, -84000, 14000, 51000,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_MSEC, 0,
				_EFFECT_CREATE, 2, 78, -1, -2000, 0, 0, 0, 90, 0,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_MSEC, 3000,
				_SPIRIT_POS, 0, -4600, 1600, -100,
				_SPIRIT_ANG, 0, 15, 90, 0,
				_SPIRIT_SCALE, 0, 1100,
				_SPIRIT_VOICE, 0, 7,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_MSEC, 3000,
				_SPIRIT_EFFECT_NO, 0, 124, -2900, 1500, -200, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_MSEC, 3900,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKWIN_SHIELD,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKWIN_SHIELD.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, -2000, 0, 0,
			_UNIT_ANG, 0, 0, 90, 0,
			_UNIT_MOT_SOON, 0, 90,
			_UNIT_MOT_NEXT_LOOP, 0, 91,
			_CAMERA_CHARA, 0, 9,
			_LENSFLARE_POS, -84000, 14000, 51000,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_MSEC, 0,
				_EFFECT_CREATE, 2, 7, -1, -2000, 0, 0, 0, 90, 0,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_MSEC, 2070,
				_SPIRIT_POS, 0, -4600, 1600, -600,
				_SPIRIT_ANG, 0, 15, 90, 0,
				_SPIRIT_SCALE, 0, 1100,
				_SPIRIT_VOICE, 0, 7,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_MSEC, 2070,
				_SPIRIT_EFFECT_NO, 0, 124, -2900, 1550, -760, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_MSEC, 2850,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKWIN_BOW,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKWIN_BOW.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, -2000, 0, 0,
			_UNIT_ANG, 0, 0, 90, 0,
			_UNIT_MOT_SOON, 0, 90,
			_UNIT_MOT_NEXT_LOOP, 0, 91,
			_CAMERA_CHARA, 0, 10,
			_LENSFLARE_POS, -84000, 14000, 51000,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_MSEC, 0,
				_EFFECT_CREATE, 2, 83, 0, -2000, 0, 0, 0, 90, 0,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_MSEC, 2666,
				_SPIRIT_POS, 0, -5000, 2000, -330,
				_SPIRIT_ANG, 0, 15, 90, 0,
				_SPIRIT_SCALE, 0, 1300,
				_SPIRIT_VOICE, 0, 7,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_MSEC, 2666,
				_SPIRIT_EFFECT_NO, 0, 124, -2900, 1800, -300, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_MSEC, 3690,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKWIN_CANE,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKWIN_CANE.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, -2000, 0, 0,
			_UNIT_ANG, 0, 0, 90, 0,
			_UNIT_MOT_SOON, 0, 90,
			_UNIT_MOT_NEXT_LOOP, 0, 91,
			_CAMERA_CHARA, 0, 11,
			_LENSFLARE_POS, -84000, 14000, 51000,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_MSEC, 100,
				_EFFECT_CREATE, 2, 3, -1, -2000, 0, 0, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_MSEC, 100,
				_SPIRIT_POS, 0, -4600, 1600, -1000,
				_SPIRIT_ANG, 0, 15, 90, 0,
				_SPIRIT_SCALE, 0, 1700,
				_SPIRIT_VOICE, 0, 7,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_MSEC, 100,
				_SPIRIT_EFFECT_NO, 0, 3, -4600, 1500, -1000, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_MSEC, 100,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKWIN_HAMMER,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKWIN_HAMMER.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, -2000, 0, 0,
			_UNIT_ANG, 0, 0, 90, 0,
			_UNIT_MOT_SOON, 0, 90,
			_UNIT_MOT_NEXT_LOOP, 0, 91,
			_CAMERA_CHARA, 0, 12,
			_LENSFLARE_POS, -84000, 14000, 51000,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_MSEC, 0,
				_EFFECT_CREATE, 2, 81, -1, -2000, 0, 0, 0, 9, 0,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_MSEC, 2500,
				_SPIRIT_POS, 0, -4600, 1800, 1000,
				_SPIRIT_ANG, 0, 15, 90, 0,
				_SPIRIT_SCALE, 0, 1500,
				_SPIRIT_VOICE, 0, 7,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_MSEC, 2500,
				_SPIRIT_EFFECT_NO, 0, 124, -2800, 1780, -350, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_MSEC, 3330,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));


			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_BREAKWIN_LANCE,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_BREAKWIN_LANCE.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, -2000, 0, 0,
			_UNIT_ANG, 0, 0, 90, 0,
			_UNIT_MOT_SOON, 0, 90,
			_UNIT_MOT_NEXT_LOOP, 0, 91,
			_CAMERA_CHARA, 0, 13,
			_LENSFLARE_POS, -84000, 14000, 51000,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_MSEC, 100,
				_EFFECT_CREATE, 2, 3, -1, -2000, 0, 0, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_0,
			_DELAY_START, __DELAYSLOT_1, __TIMEMODE_MSEC, 100,
				_SPIRIT_POS, 0, -4600, 1500, -1000,
				_SPIRIT_ANG, 0, 0, 90, 0,
				_SPIRIT_SCALE, 0, 2000,
				_SPIRIT_VOICE, 0, 7,
				_SPIRIT_MOTION, 0, 0,
				_SPIRIT_ENABLE, 0, 1,
			_DELAY_END, __DELAYSLOT_1,
			_DELAY_START, __DELAYSLOT_2, __TIMEMODE_MSEC, 100,
				_SPIRIT_EFFECT_NO, 0, 3, -4600, 1500, -1000, 0, 0, 0,
			_DELAY_END, __DELAYSLOT_2,
			_DELAY_START, __DELAYSLOT_3, __TIMEMODE_MSEC, 100,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_3,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_DRAW_AX,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_DRAW_AX.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, -15, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_CHARA, 0, 14,
			_CAMERA_PARENTROT, 0, 15, 0,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_DRAW_SWORD,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_DRAW_SWORD.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, 5, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_CHARA, 0, 15,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_DRAW_SHIELD,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_DRAW_SHIELD.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, -90, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_CHARA, 0, 16,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_DRAW_BOW,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_DRAW_BOW.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, 0, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_CHARA, 0, 17,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_DRAW_CANE,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_DRAW_CANE.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, 50, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_CHARA, 0, 18,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_DRAW_HAMMER,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_DRAW_HAMMER.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, 0, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_CHARA, 0, 19,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));

			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.RESULT_DRAW_LANCE,
				new BattleDirData.DirItem(
					BattleDirData.eBattleDirNo.RESULT_DRAW_LANCE.ToString(),
					new int[]{  
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, -1,
			_CAMERA_DETACH,
			_FADE, __FADEMODE_IN,
			_DELAY_START, __DELAYSLOT_0, __TIMEMODE_FRAME, 45,
				_CALLBACK_CALL, 0,
			_DELAY_END, __DELAYSLOT_0,
			_BG_ENABLE, 2, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_BG_ENABLE, 1, __FLAG_OFF,
			_BG_ENABLE, 3, __FLAG_OFF,
			_UNIT_POS, 0, 1900, 0, 15000,
			_UNIT_ANG, 0, 0, 50, 0,
			_UNIT_MOT_LOOP, 0, 0,
			_CAMERA_CHARA, 0, 19,
			_CAMERA_PARENTROT, 0, 0, 0,
			_WAITTIME, __TIMEMODE_FRAME, 30,
			}));
			//---------------------
			s_DataTbl.Add( BattleDirData.eBattleDirNo.APPEARANCE_START2_D,new BattleDirData.DirItem(BattleDirData.eBattleDirNo.APPEARANCE_START2_D.ToString(),new int[]{ 
			_SKIPOK, 1,
			_MAXTIME, __TIMEMODE_FRAME, 80,
			_BG_ENABLE, 0, __FLAG_ON,
			_BG_POS, 1, 0, 0, -32000,
			_BG_ANG, 1, 0, 0, 0,
			_BG_POS, 2, 0, 0, 32000,
			_BG_ANG, 2, 0, 180, 0,
			_UNIT_POS, 0, -500, 0, 25760,
			_UNIT_ANG, 0, 0, 180, 0,
			_UNIT_MOT_SOON, 0, 1,
			_CAMERA_PARENTTRANS, -500, 0, 25760, 0, 0, 0,
		}));

	  }


		// Stays null unless the lookup below finds the key.
		BattleDirData.DirItem  rtn = null;

		// TryGetValue writes null to rtn when the key has no entry. That happens for NONE, for NUM
		// and for any integer cast to eBattleDirNo outside 1 to 39.
		s_DataTbl.TryGetValue( a_dirno, out rtn );

		// Callers that can pass NONE, NUM or a cast value must check for null before reading
		// steps. Keys coming from GetDirNoFromAppearanceKind always resolve to an item.
		return rtn;
	}
}
