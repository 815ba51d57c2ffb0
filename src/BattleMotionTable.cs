/// <summary>
/// Builds, once, static lookup tables that pair battle motion lists with an integer and a float for
/// each cb or em prefix. The static constructor fills the motion lists first and then builds an
/// Attack grid and a Defense grid for each prefix. Each grid is an ActionTiming array of 4 rows by
/// 5 slots whose entries reference those lists. Every Attack row opens with the attack list at 0
/// and closes with a null-list entry. Every Defense row opens with m_girdAtkMotionList at 0, steps
/// through damage-list entries whose integers never decrease, and closes with a null-list entry
/// whose integer equals the one closing the paired Attack grid. Unused trailing slots are null.
/// </summary>
internal static class BattleMotionTable
{
	/// <summary>
	/// Equals the row count of every grid built below and the length of both attack motion lists.
	/// The grids are sized with the literal 4 rather than this constant, so changing it resizes
	/// nothing here.
	/// </summary>
	public const int ATTACK_PATTERN_NUM = 4;

	/// <summary>
	/// Equals the slot count of each grid row. Defense rows use as few as three slots
	/// (m_cb01Defense) or all five (m_cb02Defense row 0). The grids are sized with the literal 5,
	/// so raising this constant alone gives no extra room.
	/// </summary>
	public const int ATTACK_MAX_NUM = 5;

	/// <summary>
	/// Same value as the 0.5f passed as the third ActionTiming argument throughout the tables,
	/// which use the literal rather than this constant. Entries that do not carry 0.5f pass 0f.
	/// </summary>
	public const float BREND_NUM = 0.5f;

	/// <summary>
	/// Four attack motions, A to D, indexed 0 to 3. Slot 0 of every row in each Attack grid
	/// references this list.
	/// </summary>
	public static EBattleMotionNo[] m_attackMotionList;

	/// <summary>
	/// Four further attack motions, E to H, with the same count as m_attackMotionList.
	/// </summary>
	public static EBattleMotionNo[] m_attackLongMotionList;

	/// <summary>
	/// Slot 0 of every Defense row references this list, paired with 0 and 0f. The constructor
	/// sizes it to three elements and sets none of them.
	/// </summary>
	public static EBattleMotionNo[] m_girdAtkMotionList;

	/// <summary>
	/// Three motions each. The s, m, b and t damage lists are what Defense rows step through after
	/// slot 0. A row may mix two of them: m_cb03Defense row 0 goes from m-damage to b-damage.
	/// </summary>
	public static EBattleMotionNo[] m_sdamageMotionList;

	public static EBattleMotionNo[] m_mdamageMotionList;

	public static EBattleMotionNo[] m_bdamageMotionList;

	public static EBattleMotionNo[] m_tdamageMotionList;

	/// <summary>
	/// Each Attack grid below has the same shape. In every row, slot 0 is the attack list at 0 with
	/// 0.5f and slot 1 is a null-list entry holding the closing integer. Slots 2 to 4 stay null
	/// because the grid is created with new and never written there. For cb01 the closing integer
	/// is 100.
	/// </summary>
	public static ActionTiming[,] m_cb01Attack;

	/// <summary>
	/// Each Defense grid below has the same shape. Slot 0 is m_girdAtkMotionList at 0 with 0f. One
	/// or more damage-list entries follow, with rising or equal integers. A null-list entry then
	/// closes the row at the same integer that closes the paired Attack grid. Any remaining slots
	/// are written as null.
	/// </summary>
	public static ActionTiming[,] m_cb01Defense;

	public static ActionTiming[,] m_cb02Attack;

	public static ActionTiming[,] m_cb02Defense;

	public static ActionTiming[,] m_cb03Attack;

	public static ActionTiming[,] m_cb03Defense;

	public static ActionTiming[,] m_cb04Attack;

	public static ActionTiming[,] m_cb04Defense;

	public static ActionTiming[,] m_cb06Attack;

	public static ActionTiming[,] m_cb06Defense;

	/// <summary>
	/// A second defense grid for cb06, paired with the same m_cb06Attack. Unlike m_cb06Defense,
	/// each row has one damage entry at 30 followed by two null-list entries, both at 50.
	/// </summary>
	public static ActionTiming[,] m_cb06DefenseLong;

	/// <summary>
	/// The em grids follow the same Attack and Defense shapes as the cb grids; only the closing
	/// integers and the damage entries differ.
	/// </summary>
	public static ActionTiming[,] m_em01Attack;

	public static ActionTiming[,] m_em01Defense;

	public static ActionTiming[,] m_em02Attack;

	public static ActionTiming[,] m_em02Defense;

	public static ActionTiming[,] m_em03Attack;

	public static ActionTiming[,] m_em03Defense;

	public static ActionTiming[,] m_em08Attack;

	public static ActionTiming[,] m_em08Defense;

	public static ActionTiming[,] m_em09Attack;

	public static ActionTiming[,] m_em09Defense;

	public static ActionTiming[,] m_em10Attack;

	public static ActionTiming[,] m_em10Defense;

	public static ActionTiming[,] m_em11Attack;

	public static ActionTiming[,] m_em11Defense;

	public static ActionTiming[,] m_em12Attack;

	public static ActionTiming[,] m_em12Defense;

	public static ActionTiming[,] m_em13Attack;

	public static ActionTiming[,] m_em13Defense;

	public static ActionTiming[,] m_em24Attack;

	public static ActionTiming[,] m_em24Defense;

	public static ActionTiming[,] m_em48Attack;

	public static ActionTiming[,] m_em48Defense;

	public static ActionTiming[,] m_em49Attack;

	public static ActionTiming[,] m_em49Defense;

	public static ActionTiming[,] m_em50Attack;

	public static ActionTiming[,] m_em50Defense;

	public static ActionTiming[,] m_em51Attack;

	public static ActionTiming[,] m_em51Defense;

	public static ActionTiming[,] m_em52Attack;

	public static ActionTiming[,] m_em52Defense;

	public static ActionTiming[,] m_em53Attack;

	public static ActionTiming[,] m_em53Defense;

	/// <summary>
	/// Runs once, before any static field of the class is first read. Steps run top to bottom. The
	/// motion lists must be assigned before the grids because each ActionTiming receives the
	/// field's current value. A static array field read before its assignment is still null.
	/// </summary>
	static BattleMotionTable()
	{
		BattleMotionTable.m_attackMotionList = new EBattleMotionNo[]
		{
			EBattleMotionNo.ATTACK_A,
			EBattleMotionNo.ATTACK_B,
			EBattleMotionNo.ATTACK_C,
			EBattleMotionNo.ATTACK_D
		};
		BattleMotionTable.m_attackLongMotionList = new EBattleMotionNo[]
		{
			EBattleMotionNo.ATTACK_E,
			EBattleMotionNo.ATTACK_F,
			EBattleMotionNo.ATTACK_G,
			EBattleMotionNo.ATTACK_H
		};
		BattleMotionTable.m_girdAtkMotionList = new EBattleMotionNo[3];
		BattleMotionTable.m_sdamageMotionList = new EBattleMotionNo[]
		{
			EBattleMotionNo.S_DAMAGE_A,
			EBattleMotionNo.S_DAMAGE_B,
			EBattleMotionNo.S_DAMAGE_C
		};
		BattleMotionTable.m_mdamageMotionList = new EBattleMotionNo[]
		{
			EBattleMotionNo.M_DAMAGE_A,
			EBattleMotionNo.M_DAMAGE_B,
			EBattleMotionNo.M_DAMAGE_C
		};
		BattleMotionTable.m_bdamageMotionList = new EBattleMotionNo[]
		{
			EBattleMotionNo.B_DAMAGE_A,
			EBattleMotionNo.B_DAMAGE_B,
			EBattleMotionNo.B_DAMAGE_C
		};
		BattleMotionTable.m_tdamageMotionList = new EBattleMotionNo[]
		{
			EBattleMotionNo.T_DAMAGE_A,
			EBattleMotionNo.T_DAMAGE_B,
			EBattleMotionNo.T_DAMAGE_B
		};
		// Attack grids are built slot by slot on a new 4 by 5 array, so slots 2 to 4 of each row
		// are null by default rather than written out. Every row gets identical entries.
		ActionTiming[,] array = new ActionTiming[4, 5];
		// Every Attack row across all grids uses these same three arguments: the attack list, 0
		// and 0.5f.
		array[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		// This 100 equals the closing null-list integer in every row of m_cb01Defense, as in every
		// Attack and Defense pair in this class.
		array[0, 1] = new ActionTiming(null, 100, 0f);
		array[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array[1, 1] = new ActionTiming(null, 100, 0f);
		array[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array[2, 1] = new ActionTiming(null, 100, 0f);
		array[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array[3, 1] = new ActionTiming(null, 100, 0f);
		// The grid is filled in a local first and published to the field only once complete.
		BattleMotionTable.m_cb01Attack = array;
		// All four rows are identical: slot 0 at 0, a b-damage entry at 50 with 0.5f, and the
		// null-list close at 100. Each row uses three of the five slots, and the last two are
		// null.
		BattleMotionTable.m_cb01Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			}
		};
		// Same shape as m_cb01Attack but closes at 50 instead of 100, which m_cb02Defense matches.
		ActionTiming[,] array2 = new ActionTiming[4, 5];
		array2[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array2[0, 1] = new ActionTiming(null, 50, 0f);
		array2[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array2[1, 1] = new ActionTiming(null, 50, 0f);
		array2[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array2[2, 1] = new ActionTiming(null, 50, 0f);
		array2[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array2[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_cb02Attack = array2;
		// Unlike m_cb01Defense, these rows differ in length. Row 0 fills all five slots: 0, then
		// s-damage at 8, 17 and 30, then the close at 50. Row 1 uses four slots (0, 20, 40, 50)
		// and leaves slot 4 null. In every row of this grid only the last damage entry carries
		// 0.5f; the earlier ones pass 0f.
		BattleMotionTable.m_cb02Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 8, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 17, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f)
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 20, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 40, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 15, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 35, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 15, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 22, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 40, 0.5f),
				new ActionTiming(null, 50, 0f)
			}
		};
		// Same values as m_cb01Attack, closing at 100 to match m_cb03Defense.
		ActionTiming[,] array3 = new ActionTiming[4, 5];
		array3[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array3[0, 1] = new ActionTiming(null, 100, 0f);
		array3[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array3[1, 1] = new ActionTiming(null, 100, 0f);
		array3[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array3[2, 1] = new ActionTiming(null, 100, 0f);
		array3[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array3[3, 1] = new ActionTiming(null, 100, 0f);
		BattleMotionTable.m_cb03Attack = array3;
		// The rows mix damage lists. Row 0 goes from m-damage at 18 to b-damage at 50, and row 1
		// uses t-damage at 20. Rows 2 and 3 use b-damage at 50 and 46. All rows close at 100.
		BattleMotionTable.m_cb03Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 18, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 46, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			}
		};
		// Closes at 50, matching m_cb04Defense.
		ActionTiming[,] array4 = new ActionTiming[4, 5];
		array4[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array4[0, 1] = new ActionTiming(null, 50, 0f);
		array4[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array4[1, 1] = new ActionTiming(null, 50, 0f);
		array4[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array4[2, 1] = new ActionTiming(null, 50, 0f);
		array4[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array4[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_cb04Attack = array4;
		// Rows 0 and 1 hold a single m-damage entry at 20. Rows 2 and 3 hold two s-damage entries,
		// at 12 with 0f and at 30 with 0.5f. Every row closes at 50.
		BattleMotionTable.m_cb04Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 12, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 12, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			}
		};
		// Closes at 50; m_cb06Defense and m_cb06DefenseLong both close at this value.
		ActionTiming[,] array5 = new ActionTiming[4, 5];
		array5[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array5[0, 1] = new ActionTiming(null, 50, 0f);
		array5[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array5[1, 1] = new ActionTiming(null, 50, 0f);
		array5[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array5[2, 1] = new ActionTiming(null, 50, 0f);
		array5[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array5[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_cb06Attack = array5;
		// Each row has two s-damage entries: at 9 and 30 in rows 0 and 1, and at 8 and 30 in rows
		// 2 and 3. The close at 50 follows, leaving slot 4 null.
		BattleMotionTable.m_cb06Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 9, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 9, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 8, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 8, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			}
		};
		// Every row is the same: s-damage at 30 with 0.5f, then two null-list entries both at 50.
		// The repeated close occupies slot 3, so only slot 4 is null.
		BattleMotionTable.m_cb06DefenseLong = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				new ActionTiming(null, 50, 0f),
				null
			}
		};
		// Same Attack shape as the cb grids; this one closes at 50, as m_em01Defense does.
		ActionTiming[,] array6 = new ActionTiming[4, 5];
		array6[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array6[0, 1] = new ActionTiming(null, 50, 0f);
		array6[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array6[1, 1] = new ActionTiming(null, 50, 0f);
		array6[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array6[2, 1] = new ActionTiming(null, 50, 0f);
		array6[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array6[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em01Attack = array6;
		// Row 0 uses s-damage at 30 and row 1 uses m-damage at 30. Rows 2 and 3 step from s-damage
		// at 10 with 0f to m-damage at 20 with 0.5f. All rows close at 50.
		BattleMotionTable.m_em01Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 10, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 10, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			}
		};
		// Closes at 50, as m_em02Defense does.
		ActionTiming[,] array7 = new ActionTiming[4, 5];
		array7[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array7[0, 1] = new ActionTiming(null, 50, 0f);
		array7[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array7[1, 1] = new ActionTiming(null, 50, 0f);
		array7[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array7[2, 1] = new ActionTiming(null, 50, 0f);
		array7[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array7[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em02Attack = array7;
		// All four rows are the same: s-damage at 10, m-damage at 20 with 0.5f, and the close at
		// 50, leaving slot 4 null. These rows match rows 2 and 3 of m_em01Defense.
		BattleMotionTable.m_em02Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 10, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 10, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 10, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 10, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			}
		};
		// Closes at 50, matching m_em03Defense.
		ActionTiming[,] array8 = new ActionTiming[4, 5];
		array8[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array8[0, 1] = new ActionTiming(null, 50, 0f);
		array8[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array8[1, 1] = new ActionTiming(null, 50, 0f);
		array8[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array8[2, 1] = new ActionTiming(null, 50, 0f);
		array8[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array8[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em03Attack = array8;
		// Four identical rows, each using three slots: one m-damage entry at 30 with 0.5f and the
		// close at 50.
		BattleMotionTable.m_em03Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			}
		};
		// Closes at 100, matched by m_em08Defense.
		ActionTiming[,] array9 = new ActionTiming[4, 5];
		array9[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array9[0, 1] = new ActionTiming(null, 100, 0f);
		array9[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array9[1, 1] = new ActionTiming(null, 100, 0f);
		array9[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array9[2, 1] = new ActionTiming(null, 100, 0f);
		array9[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array9[3, 1] = new ActionTiming(null, 100, 0f);
		BattleMotionTable.m_em08Attack = array9;
		// Four identical rows: t-damage at 16 with 0.5f, then the close at 100.
		BattleMotionTable.m_em08Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 16, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 16, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 16, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 16, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			}
		};
		// Closes at 100, matched by m_em09Defense.
		ActionTiming[,] array10 = new ActionTiming[4, 5];
		array10[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array10[0, 1] = new ActionTiming(null, 100, 0f);
		array10[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array10[1, 1] = new ActionTiming(null, 100, 0f);
		array10[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array10[2, 1] = new ActionTiming(null, 100, 0f);
		array10[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array10[3, 1] = new ActionTiming(null, 100, 0f);
		BattleMotionTable.m_em09Attack = array10;
		// Rows 0 and 1 place t-damage at 20, and rows 2 and 3 place it at 50. All rows close at
		// 100, so row 2 reads 0, 50, 100.
		BattleMotionTable.m_em09Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			}
		};
		// Closes at 75, the only closing value in this class besides 50 and 100; m_em11Attack uses
		// it too.
		ActionTiming[,] array11 = new ActionTiming[4, 5];
		array11[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array11[0, 1] = new ActionTiming(null, 75, 0f);
		array11[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array11[1, 1] = new ActionTiming(null, 75, 0f);
		array11[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array11[2, 1] = new ActionTiming(null, 75, 0f);
		array11[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array11[3, 1] = new ActionTiming(null, 75, 0f);
		BattleMotionTable.m_em10Attack = array11;
		// The damage lists alternate by row: rows 0 and 2 use t-damage at 25, and rows 1 and 3 use
		// b-damage at 25. All rows close at 75.
		BattleMotionTable.m_em10Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 25, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 25, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_tdamageMotionList, 25, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 25, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			}
		};
		// Closes at 75, matching m_em11Defense.
		ActionTiming[,] array12 = new ActionTiming[4, 5];
		array12[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array12[0, 1] = new ActionTiming(null, 75, 0f);
		array12[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array12[1, 1] = new ActionTiming(null, 75, 0f);
		array12[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array12[2, 1] = new ActionTiming(null, 75, 0f);
		array12[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array12[3, 1] = new ActionTiming(null, 75, 0f);
		BattleMotionTable.m_em11Attack = array12;
		// Rows 0 and 1 place their damage entry at 45, and rows 2 and 3 place it at 25. Even rows
		// use m-damage and odd rows use b-damage. All rows close at 75.
		BattleMotionTable.m_em11Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 45, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 45, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 25, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 25, 0.5f),
				new ActionTiming(null, 75, 0f),
				null,
				null
			}
		};
		// Closes at 50, matching m_em12Defense.
		ActionTiming[,] array13 = new ActionTiming[4, 5];
		array13[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array13[0, 1] = new ActionTiming(null, 50, 0f);
		array13[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array13[1, 1] = new ActionTiming(null, 50, 0f);
		array13[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array13[2, 1] = new ActionTiming(null, 50, 0f);
		array13[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array13[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em12Attack = array13;
		// Four identical rows: m-damage at 20 with 0.5f, then the close at 50. m_em24Defense holds
		// the same values.
		BattleMotionTable.m_em12Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			}
		};
		// Closes at 50, matching m_em13Defense.
		ActionTiming[,] array14 = new ActionTiming[4, 5];
		array14[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array14[0, 1] = new ActionTiming(null, 50, 0f);
		array14[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array14[1, 1] = new ActionTiming(null, 50, 0f);
		array14[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array14[2, 1] = new ActionTiming(null, 50, 0f);
		array14[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array14[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em13Attack = array14;
		// Four identical rows: m-damage at 30 with 0.5f, then the close at 50. These are the same
		// values as m_em03Defense.
		BattleMotionTable.m_em13Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			}
		};
		// Closes at 50, matching m_em24Defense.
		ActionTiming[,] array15 = new ActionTiming[4, 5];
		array15[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array15[0, 1] = new ActionTiming(null, 50, 0f);
		array15[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array15[1, 1] = new ActionTiming(null, 50, 0f);
		array15[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array15[2, 1] = new ActionTiming(null, 50, 0f);
		array15[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array15[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em24Attack = array15;
		// Same values as m_em12Defense: m-damage at 20 and the close at 50 in all four rows.
		BattleMotionTable.m_em24Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_mdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			}
		};
		// Closes at 50, matching m_em48Defense.
		ActionTiming[,] array16 = new ActionTiming[4, 5];
		array16[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array16[0, 1] = new ActionTiming(null, 50, 0f);
		array16[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array16[1, 1] = new ActionTiming(null, 50, 0f);
		array16[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array16[2, 1] = new ActionTiming(null, 50, 0f);
		array16[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array16[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em48Attack = array16;
		// Rows 0 and 1 hold one s-damage entry at 30. Rows 2 and 3 hold two, at 20 and 30, and
		// both carry 0.5f. In grids such as m_cb02Defense, by contrast, only the final damage
		// entry does.
		BattleMotionTable.m_em48Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 20, 0.5f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 20, 0.5f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			}
		};
		// Closes at 50, matching m_em49Defense.
		ActionTiming[,] array17 = new ActionTiming[4, 5];
		array17[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array17[0, 1] = new ActionTiming(null, 50, 0f);
		array17[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array17[1, 1] = new ActionTiming(null, 50, 0f);
		array17[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array17[2, 1] = new ActionTiming(null, 50, 0f);
		array17[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array17[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em49Attack = array17;
		// Holds the same values as m_em48Defense, row for row, built as separate ActionTiming
		// objects.
		BattleMotionTable.m_em49Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 20, 0.5f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 20, 0.5f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			}
		};
		// Closes at 50, matching m_em50Defense.
		ActionTiming[,] array18 = new ActionTiming[4, 5];
		array18[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array18[0, 1] = new ActionTiming(null, 50, 0f);
		array18[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array18[1, 1] = new ActionTiming(null, 50, 0f);
		array18[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array18[2, 1] = new ActionTiming(null, 50, 0f);
		array18[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array18[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em50Attack = array18;
		// Four identical rows: s-damage at 30 with 0.5f, then the close at 50. These match rows 0
		// and 1 of m_em48Defense.
		BattleMotionTable.m_em50Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_sdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			}
		};
		// Closes at 100, matching m_em51Defense.
		ActionTiming[,] array19 = new ActionTiming[4, 5];
		array19[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array19[0, 1] = new ActionTiming(null, 100, 0f);
		array19[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array19[1, 1] = new ActionTiming(null, 100, 0f);
		array19[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array19[2, 1] = new ActionTiming(null, 100, 0f);
		array19[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array19[3, 1] = new ActionTiming(null, 100, 0f);
		BattleMotionTable.m_em51Attack = array19;
		// Four identical rows: b-damage at 50 with 0.5f, then the close at 100. These are the same
		// values as m_cb01Defense and m_em52Defense.
		BattleMotionTable.m_em51Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			}
		};
		// Closes at 100, matching m_em52Defense.
		ActionTiming[,] array20 = new ActionTiming[4, 5];
		array20[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array20[0, 1] = new ActionTiming(null, 100, 0f);
		array20[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array20[1, 1] = new ActionTiming(null, 100, 0f);
		array20[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array20[2, 1] = new ActionTiming(null, 100, 0f);
		array20[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array20[3, 1] = new ActionTiming(null, 100, 0f);
		BattleMotionTable.m_em52Attack = array20;
		// Same values as m_em51Defense, row for row.
		BattleMotionTable.m_em52Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 50, 0.5f),
				new ActionTiming(null, 100, 0f),
				null,
				null
			}
		};
		// Closes at 50, matching m_em53Defense; this is the last grid pair built.
		ActionTiming[,] array21 = new ActionTiming[4, 5];
		array21[0, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array21[0, 1] = new ActionTiming(null, 50, 0f);
		array21[1, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array21[1, 1] = new ActionTiming(null, 50, 0f);
		array21[2, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array21[2, 1] = new ActionTiming(null, 50, 0f);
		array21[3, 0] = new ActionTiming(BattleMotionTable.m_attackMotionList, 0, 0.5f);
		array21[3, 1] = new ActionTiming(null, 50, 0f);
		BattleMotionTable.m_em53Attack = array21;
		// Rows 0 and 1 hold two b-damage entries, at 17 and 20, both with 0.5f. Rows 2 and 3 hold
		// one b-damage entry at 30. Every row closes at 50.
		BattleMotionTable.m_em53Defense = new ActionTiming[,]
		{
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 17, 0.5f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 17, 0.5f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 20, 0.5f),
				new ActionTiming(null, 50, 0f),
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			},
			{
				new ActionTiming(BattleMotionTable.m_girdAtkMotionList, 0, 0f),
				new ActionTiming(BattleMotionTable.m_bdamageMotionList, 30, 0.5f),
				new ActionTiming(null, 50, 0f),
				null,
				null
			}
		};
	}
}
