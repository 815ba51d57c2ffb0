/// <summary>
/// Assigns 101 public integer constants the consecutive values 0 through 100, one per name, in
/// declaration order. Names sharing a middle segment form five contiguous runs, each continuing
/// from one past the previous run's last value. The values are const, so they are copied into
/// referencing code at compile time, and a change takes effect there only after that code is
/// rebuilt.
/// </summary>
public class MessageLabelDrama_sub07
{
	/// <summary>
	/// This run has 22 entries, 0 to 21. Value = suffix / 10 - 1, so 0220 gives 21.
	/// </summary>
	public const int drama_sub07_s07010_0010 = 0;

	public const int drama_sub07_s07010_0020 = 1;

	public const int drama_sub07_s07010_0030 = 2;

	public const int drama_sub07_s07010_0040 = 3;

	public const int drama_sub07_s07010_0050 = 4;

	public const int drama_sub07_s07010_0060 = 5;

	public const int drama_sub07_s07010_0070 = 6;

	public const int drama_sub07_s07010_0080 = 7;

	public const int drama_sub07_s07010_0090 = 8;

	public const int drama_sub07_s07010_0100 = 9;

	public const int drama_sub07_s07010_0110 = 10;

	public const int drama_sub07_s07010_0120 = 11;

	public const int drama_sub07_s07010_0130 = 12;

	public const int drama_sub07_s07010_0140 = 13;

	public const int drama_sub07_s07010_0150 = 14;

	public const int drama_sub07_s07010_0160 = 15;

	public const int drama_sub07_s07010_0170 = 16;

	public const int drama_sub07_s07010_0180 = 17;

	public const int drama_sub07_s07010_0190 = 18;

	public const int drama_sub07_s07010_0200 = 19;

	public const int drama_sub07_s07010_0210 = 20;

	public const int drama_sub07_s07010_0220 = 21;

	/// <summary>
	/// Seven entries, 22 to 28, starting at the first run's count of 22.
	/// </summary>
	public const int drama_sub07_s07020_0010 = 22;

	public const int drama_sub07_s07020_0020 = 23;

	public const int drama_sub07_s07020_0030 = 24;

	public const int drama_sub07_s07020_0040 = 25;

	public const int drama_sub07_s07020_0050 = 26;

	public const int drama_sub07_s07020_0060 = 27;

	public const int drama_sub07_s07020_0070 = 28;

	/// <summary>
	/// This run has 13 entries, 29 to 41. Its start is 29 = 22 + 7.
	/// </summary>
	public const int drama_sub07_s07025_0010 = 29;

	public const int drama_sub07_s07025_0020 = 30;

	public const int drama_sub07_s07025_0030 = 31;

	public const int drama_sub07_s07025_0040 = 32;

	public const int drama_sub07_s07025_0050 = 33;

	public const int drama_sub07_s07025_0060 = 34;

	public const int drama_sub07_s07025_0070 = 35;

	public const int drama_sub07_s07025_0080 = 36;

	public const int drama_sub07_s07025_0090 = 37;

	public const int drama_sub07_s07025_0100 = 38;

	public const int drama_sub07_s07025_0110 = 39;

	public const int drama_sub07_s07025_0120 = 40;

	public const int drama_sub07_s07025_0130 = 41;

	/// <summary>
	/// This run has 23 entries, 42 to 64; 0100 gives 42 + 10 - 1 = 51.
	/// </summary>
	public const int drama_sub07_s07030_0010 = 42;

	public const int drama_sub07_s07030_0020 = 43;

	public const int drama_sub07_s07030_0030 = 44;

	public const int drama_sub07_s07030_0040 = 45;

	public const int drama_sub07_s07030_0050 = 46;

	public const int drama_sub07_s07030_0060 = 47;

	public const int drama_sub07_s07030_0070 = 48;

	public const int drama_sub07_s07030_0080 = 49;

	public const int drama_sub07_s07030_0090 = 50;

	public const int drama_sub07_s07030_0100 = 51;

	public const int drama_sub07_s07030_0110 = 52;

	public const int drama_sub07_s07030_0120 = 53;

	public const int drama_sub07_s07030_0130 = 54;

	public const int drama_sub07_s07030_0140 = 55;

	public const int drama_sub07_s07030_0150 = 56;

	/// <summary>
	/// Here 0160 gives 42 + 16 - 1 = 57. Every value in this run depends on the three earlier runs
	/// holding 22, 7 and 13 entries.
	/// </summary>
	public const int drama_sub07_s07030_0160 = 57;

	public const int drama_sub07_s07030_0170 = 58;

	public const int drama_sub07_s07030_0180 = 59;

	public const int drama_sub07_s07030_0190 = 60;

	public const int drama_sub07_s07030_0200 = 61;

	public const int drama_sub07_s07030_0210 = 62;

	public const int drama_sub07_s07030_0220 = 63;

	public const int drama_sub07_s07030_0230 = 64;

	/// <summary>
	/// The last and longest run has 36 entries, 65 to 100. The suffix goes up to 0360, giving 65 +
	/// 36 - 1 = 100.
	/// </summary>
	public const int drama_sub07_s07040_0010 = 65;

	public const int drama_sub07_s07040_0020 = 66;

	public const int drama_sub07_s07040_0030 = 67;

	public const int drama_sub07_s07040_0040 = 68;

	public const int drama_sub07_s07040_0050 = 69;

	public const int drama_sub07_s07040_0060 = 70;

	public const int drama_sub07_s07040_0070 = 71;

	public const int drama_sub07_s07040_0080 = 72;

	public const int drama_sub07_s07040_0090 = 73;

	public const int drama_sub07_s07040_0100 = 74;

	public const int drama_sub07_s07040_0110 = 75;

	public const int drama_sub07_s07040_0120 = 76;

	public const int drama_sub07_s07040_0130 = 77;

	public const int drama_sub07_s07040_0140 = 78;

	public const int drama_sub07_s07040_0150 = 79;

	public const int drama_sub07_s07040_0160 = 80;

	public const int drama_sub07_s07040_0170 = 81;

	public const int drama_sub07_s07040_0180 = 82;

	public const int drama_sub07_s07040_0190 = 83;

	public const int drama_sub07_s07040_0200 = 84;

	public const int drama_sub07_s07040_0210 = 85;

	public const int drama_sub07_s07040_0220 = 86;

	public const int drama_sub07_s07040_0230 = 87;

	public const int drama_sub07_s07040_0240 = 88;

	public const int drama_sub07_s07040_0250 = 89;

	public const int drama_sub07_s07040_0260 = 90;

	public const int drama_sub07_s07040_0270 = 91;

	public const int drama_sub07_s07040_0280 = 92;

	public const int drama_sub07_s07040_0290 = 93;

	/// <summary>
	/// The rule still holds past 0300: 65 + 30 - 1 = 94.
	/// </summary>
	public const int drama_sub07_s07040_0300 = 94;

	public const int drama_sub07_s07040_0310 = 95;

	public const int drama_sub07_s07040_0320 = 96;

	public const int drama_sub07_s07040_0330 = 97;

	public const int drama_sub07_s07040_0340 = 98;

	public const int drama_sub07_s07040_0350 = 99;

	/// <summary>
	/// 100 is the highest value in the class, one below its count of 101 names. Adding an entry
	/// anywhere above this one would renumber every constant after it.
	/// </summary>
	public const int drama_sub07_s07040_0360 = 100;
}
