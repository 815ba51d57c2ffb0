/// <summary>
/// Assigns 110 public integer constants the consecutive values 0 through 109, one per name, in
/// declaration order with no gaps or repeats. Names that share a middle segment form seven
/// contiguous runs, and each run picks up the numbering one past where the previous run ended. The
/// values are compile-time constants, so any change to them reaches referencing code only after
/// that code is recompiled.
/// </summary>
public class MessageLabelDrama_sub05
{
	/// <summary>
	/// The first run has 18 entries, 0 to 17, where value = suffix / 10 - 1; for instance, 0100
	/// gives 9.
	/// </summary>
	public const int drama_sub05_s05010_0010 = 0;

	public const int drama_sub05_s05010_0020 = 1;

	public const int drama_sub05_s05010_0030 = 2;

	public const int drama_sub05_s05010_0040 = 3;

	public const int drama_sub05_s05010_0050 = 4;

	public const int drama_sub05_s05010_0060 = 5;

	public const int drama_sub05_s05010_0070 = 6;

	public const int drama_sub05_s05010_0080 = 7;

	public const int drama_sub05_s05010_0090 = 8;

	public const int drama_sub05_s05010_0100 = 9;

	public const int drama_sub05_s05010_0110 = 10;

	public const int drama_sub05_s05010_0120 = 11;

	public const int drama_sub05_s05010_0130 = 12;

	public const int drama_sub05_s05010_0140 = 13;

	public const int drama_sub05_s05010_0150 = 14;

	public const int drama_sub05_s05010_0160 = 15;

	public const int drama_sub05_s05010_0170 = 16;

	public const int drama_sub05_s05010_0180 = 17;

	/// <summary>
	/// A two-entry run, 18 and 19, the smallest in this class. Its start equals the previous run's
	/// count of 18.
	/// </summary>
	public const int drama_sub05_s05020_0010 = 18;

	public const int drama_sub05_s05020_0020 = 19;

	/// <summary>
	/// This run has 27 entries, 20 to 46, the longest here. Value = 20 + suffix / 10 - 1, so 0270
	/// gives 46.
	/// </summary>
	public const int drama_sub05_s05025_0010 = 20;

	public const int drama_sub05_s05025_0020 = 21;

	public const int drama_sub05_s05025_0030 = 22;

	public const int drama_sub05_s05025_0040 = 23;

	public const int drama_sub05_s05025_0050 = 24;

	public const int drama_sub05_s05025_0060 = 25;

	public const int drama_sub05_s05025_0070 = 26;

	public const int drama_sub05_s05025_0080 = 27;

	public const int drama_sub05_s05025_0090 = 28;

	public const int drama_sub05_s05025_0100 = 29;

	public const int drama_sub05_s05025_0110 = 30;

	public const int drama_sub05_s05025_0120 = 31;

	public const int drama_sub05_s05025_0130 = 32;

	public const int drama_sub05_s05025_0140 = 33;

	public const int drama_sub05_s05025_0150 = 34;

	public const int drama_sub05_s05025_0160 = 35;

	public const int drama_sub05_s05025_0170 = 36;

	public const int drama_sub05_s05025_0180 = 37;

	public const int drama_sub05_s05025_0190 = 38;

	public const int drama_sub05_s05025_0200 = 39;

	public const int drama_sub05_s05025_0210 = 40;

	public const int drama_sub05_s05025_0220 = 41;

	public const int drama_sub05_s05025_0230 = 42;

	public const int drama_sub05_s05025_0240 = 43;

	public const int drama_sub05_s05025_0250 = 44;

	public const int drama_sub05_s05025_0260 = 45;

	public const int drama_sub05_s05025_0270 = 46;

	/// <summary>
	/// Five entries, 47 to 51. The start of 47 is the running total of the runs above: 18 + 2 + 27.
	/// </summary>
	public const int drama_sub05_s05030_0010 = 47;

	public const int drama_sub05_s05030_0020 = 48;

	public const int drama_sub05_s05030_0030 = 49;

	public const int drama_sub05_s05030_0040 = 50;

	public const int drama_sub05_s05030_0050 = 51;

	/// <summary>
	/// This run has 22 entries, 52 to 73; 0150 gives 52 + 15 - 1 = 66.
	/// </summary>
	public const int drama_sub05_s05035_0010 = 52;

	public const int drama_sub05_s05035_0020 = 53;

	public const int drama_sub05_s05035_0030 = 54;

	public const int drama_sub05_s05035_0040 = 55;

	public const int drama_sub05_s05035_0050 = 56;

	public const int drama_sub05_s05035_0060 = 57;

	public const int drama_sub05_s05035_0070 = 58;

	public const int drama_sub05_s05035_0080 = 59;

	public const int drama_sub05_s05035_0090 = 60;

	public const int drama_sub05_s05035_0100 = 61;

	public const int drama_sub05_s05035_0110 = 62;

	public const int drama_sub05_s05035_0120 = 63;

	public const int drama_sub05_s05035_0130 = 64;

	public const int drama_sub05_s05035_0140 = 65;

	public const int drama_sub05_s05035_0150 = 66;

	public const int drama_sub05_s05035_0160 = 67;

	public const int drama_sub05_s05035_0170 = 68;

	public const int drama_sub05_s05035_0180 = 69;

	public const int drama_sub05_s05035_0190 = 70;

	public const int drama_sub05_s05035_0200 = 71;

	public const int drama_sub05_s05035_0210 = 72;

	public const int drama_sub05_s05035_0220 = 73;

	/// <summary>
	/// This run has 14 entries, 74 to 87. Adding a name in the middle of any earlier run would
	/// renumber every constant after it, including this whole run.
	/// </summary>
	public const int drama_sub05_s05040_0010 = 74;

	public const int drama_sub05_s05040_0020 = 75;

	public const int drama_sub05_s05040_0030 = 76;

	public const int drama_sub05_s05040_0040 = 77;

	public const int drama_sub05_s05040_0050 = 78;

	public const int drama_sub05_s05040_0060 = 79;

	public const int drama_sub05_s05040_0070 = 80;

	public const int drama_sub05_s05040_0080 = 81;

	public const int drama_sub05_s05040_0090 = 82;

	public const int drama_sub05_s05040_0100 = 83;

	public const int drama_sub05_s05040_0110 = 84;

	public const int drama_sub05_s05040_0120 = 85;

	public const int drama_sub05_s05040_0130 = 86;

	public const int drama_sub05_s05040_0140 = 87;

	/// <summary>
	/// The closing run has 22 entries, 88 to 109, the same length as the run that starts at 52.
	/// </summary>
	public const int drama_sub05_s05045_0010 = 88;

	public const int drama_sub05_s05045_0020 = 89;

	public const int drama_sub05_s05045_0030 = 90;

	public const int drama_sub05_s05045_0040 = 91;

	public const int drama_sub05_s05045_0050 = 92;

	public const int drama_sub05_s05045_0060 = 93;

	public const int drama_sub05_s05045_0070 = 94;

	public const int drama_sub05_s05045_0080 = 95;

	public const int drama_sub05_s05045_0090 = 96;

	public const int drama_sub05_s05045_0100 = 97;

	public const int drama_sub05_s05045_0110 = 98;

	public const int drama_sub05_s05045_0120 = 99;

	public const int drama_sub05_s05045_0130 = 100;

	public const int drama_sub05_s05045_0140 = 101;

	public const int drama_sub05_s05045_0150 = 102;

	public const int drama_sub05_s05045_0160 = 103;

	public const int drama_sub05_s05045_0170 = 104;

	public const int drama_sub05_s05045_0180 = 105;

	public const int drama_sub05_s05045_0190 = 106;

	public const int drama_sub05_s05045_0200 = 107;

	public const int drama_sub05_s05045_0210 = 108;

	/// <summary>
	/// 109 is the largest value in the class, one below the count of 110 names.
	/// </summary>
	public const int drama_sub05_s05045_0220 = 109;
}
