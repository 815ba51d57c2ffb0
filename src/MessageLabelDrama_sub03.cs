/// <summary>
/// Assigns 107 public integer constants the consecutive values 0 through 106 in declaration order.
/// Each value appears once in the class, and the largest is one less than the count. The names fall
/// into seven runs that share a middle segment, and each run continues the numbering where the
/// previous run stopped. Because these are const fields, C# copies their values into every caller
/// at compile time, so renumbering here reaches other assemblies only after they are rebuilt.
/// </summary>
public class MessageLabelDrama_sub03
{
	/// <summary>
	/// The first run holds 18 values, 0 to 17. The trailing suffix climbs by 10 while the value
	/// climbs by 1, so here value = suffix / 10 - 1; for example, 0180 gives 17.
	/// </summary>
	public const int drama_sub03_s03010_0010 = 0;

	public const int drama_sub03_s03010_0020 = 1;

	public const int drama_sub03_s03010_0030 = 2;

	public const int drama_sub03_s03010_0040 = 3;

	public const int drama_sub03_s03010_0050 = 4;

	public const int drama_sub03_s03010_0060 = 5;

	public const int drama_sub03_s03010_0070 = 6;

	public const int drama_sub03_s03010_0080 = 7;

	public const int drama_sub03_s03010_0090 = 8;

	public const int drama_sub03_s03010_0100 = 9;

	public const int drama_sub03_s03010_0110 = 10;

	public const int drama_sub03_s03010_0120 = 11;

	public const int drama_sub03_s03010_0130 = 12;

	public const int drama_sub03_s03010_0140 = 13;

	public const int drama_sub03_s03010_0150 = 14;

	public const int drama_sub03_s03010_0160 = 15;

	public const int drama_sub03_s03010_0170 = 16;

	public const int drama_sub03_s03010_0180 = 17;

	/// <summary>
	/// This run starts at 18, right after 0180 of the previous run, and has only four entries, 18
	/// to 21.
	/// </summary>
	public const int drama_sub03_s03020_0010 = 18;

	public const int drama_sub03_s03020_0020 = 19;

	public const int drama_sub03_s03020_0030 = 20;

	public const int drama_sub03_s03020_0040 = 21;

	/// <summary>
	/// Within a run, value = run start + suffix / 10 - 1. For this run, which starts at 22, 0130
	/// gives 22 + 13 - 1 = 34, as declared below.
	/// </summary>
	public const int drama_sub03_s03025_0010 = 22;

	public const int drama_sub03_s03025_0020 = 23;

	public const int drama_sub03_s03025_0030 = 24;

	public const int drama_sub03_s03025_0040 = 25;

	public const int drama_sub03_s03025_0050 = 26;

	public const int drama_sub03_s03025_0060 = 27;

	public const int drama_sub03_s03025_0070 = 28;

	public const int drama_sub03_s03025_0080 = 29;

	public const int drama_sub03_s03025_0090 = 30;

	public const int drama_sub03_s03025_0100 = 31;

	public const int drama_sub03_s03025_0110 = 32;

	public const int drama_sub03_s03025_0120 = 33;

	public const int drama_sub03_s03025_0130 = 34;

	public const int drama_sub03_s03025_0140 = 35;

	public const int drama_sub03_s03025_0150 = 36;

	public const int drama_sub03_s03025_0160 = 37;

	public const int drama_sub03_s03025_0170 = 38;

	public const int drama_sub03_s03025_0180 = 39;

	public const int drama_sub03_s03025_0190 = 40;

	public const int drama_sub03_s03025_0200 = 41;

	public const int drama_sub03_s03025_0210 = 42;

	public const int drama_sub03_s03025_0220 = 43;

	public const int drama_sub03_s03025_0230 = 44;

	public const int drama_sub03_s03025_0240 = 45;

	public const int drama_sub03_s03025_0250 = 46;

	public const int drama_sub03_s03025_0260 = 47;

	/// <summary>
	/// Inserting or removing any entry above this point shifts every later value by one. This run's
	/// start of 48 therefore depends on the exact lengths of the three runs before it (18 + 4 +
	/// 26).
	/// </summary>
	public const int drama_sub03_s03030_0010 = 48;

	public const int drama_sub03_s03030_0020 = 49;

	public const int drama_sub03_s03030_0030 = 50;

	public const int drama_sub03_s03030_0040 = 51;

	public const int drama_sub03_s03030_0050 = 52;

	public const int drama_sub03_s03030_0060 = 53;

	public const int drama_sub03_s03030_0070 = 54;

	public const int drama_sub03_s03030_0080 = 55;

	public const int drama_sub03_s03030_0090 = 56;

	public const int drama_sub03_s03030_0100 = 57;

	public const int drama_sub03_s03030_0110 = 58;

	public const int drama_sub03_s03030_0120 = 59;

	public const int drama_sub03_s03030_0130 = 60;

	/// <summary>
	/// The 25 entries here span 61 to 85, second only to the 26-entry run that ended at 47.
	/// </summary>
	public const int drama_sub03_s03035_0010 = 61;

	public const int drama_sub03_s03035_0020 = 62;

	public const int drama_sub03_s03035_0030 = 63;

	public const int drama_sub03_s03035_0040 = 64;

	public const int drama_sub03_s03035_0050 = 65;

	public const int drama_sub03_s03035_0060 = 66;

	public const int drama_sub03_s03035_0070 = 67;

	public const int drama_sub03_s03035_0080 = 68;

	public const int drama_sub03_s03035_0090 = 69;

	public const int drama_sub03_s03035_0100 = 70;

	public const int drama_sub03_s03035_0110 = 71;

	public const int drama_sub03_s03035_0120 = 72;

	public const int drama_sub03_s03035_0130 = 73;

	public const int drama_sub03_s03035_0140 = 74;

	public const int drama_sub03_s03035_0150 = 75;

	public const int drama_sub03_s03035_0160 = 76;

	public const int drama_sub03_s03035_0170 = 77;

	public const int drama_sub03_s03035_0180 = 78;

	public const int drama_sub03_s03035_0190 = 79;

	public const int drama_sub03_s03035_0200 = 80;

	public const int drama_sub03_s03035_0210 = 81;

	public const int drama_sub03_s03035_0220 = 82;

	public const int drama_sub03_s03035_0230 = 83;

	public const int drama_sub03_s03035_0240 = 84;

	public const int drama_sub03_s03035_0250 = 85;

	public const int drama_sub03_s03040_0010 = 86;

	public const int drama_sub03_s03040_0020 = 87;

	public const int drama_sub03_s03040_0030 = 88;

	public const int drama_sub03_s03040_0040 = 89;

	public const int drama_sub03_s03040_0050 = 90;

	public const int drama_sub03_s03040_0060 = 91;

	/// <summary>
	/// The last run covers 92 to 106, 15 entries, so 106 is the highest value any name in this
	/// class carries. A bound taken from the count would be 107, one past that value.
	/// </summary>
	public const int drama_sub03_s03045_0010 = 92;

	public const int drama_sub03_s03045_0020 = 93;

	public const int drama_sub03_s03045_0030 = 94;

	public const int drama_sub03_s03045_0040 = 95;

	public const int drama_sub03_s03045_0050 = 96;

	public const int drama_sub03_s03045_0060 = 97;

	public const int drama_sub03_s03045_0070 = 98;

	public const int drama_sub03_s03045_0080 = 99;

	public const int drama_sub03_s03045_0090 = 100;

	public const int drama_sub03_s03045_0100 = 101;

	public const int drama_sub03_s03045_0110 = 102;

	public const int drama_sub03_s03045_0120 = 103;

	public const int drama_sub03_s03045_0130 = 104;

	public const int drama_sub03_s03045_0140 = 105;

	public const int drama_sub03_s03045_0150 = 106;
}
