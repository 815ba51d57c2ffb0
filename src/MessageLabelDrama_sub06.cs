/// <summary>
/// Assigns 143 public integer constants the consecutive values 0 through 142 in declaration order,
/// each value used once. Names sharing a middle segment form six contiguous runs. Every run starts
/// one past the last value of the run above it, so a run's start is the sum of the lengths of the
/// runs before it. As const fields, the values are baked into calling code when it is compiled, so
/// renumbering requires rebuilding every user. Numbering begins again at 0 in this class, so equal
/// integers in other label classes stand for different names.
/// </summary>
public class MessageLabelDrama_sub06
{
	/// <summary>
	/// The first run is the longest in the class, at 45 entries from 0 to 44, with value = suffix /
	/// 10 - 1; 0450 gives 44.
	/// </summary>
	public const int drama_sub06_s06010_0010 = 0;

	public const int drama_sub06_s06010_0020 = 1;

	public const int drama_sub06_s06010_0030 = 2;

	public const int drama_sub06_s06010_0040 = 3;

	public const int drama_sub06_s06010_0050 = 4;

	public const int drama_sub06_s06010_0060 = 5;

	public const int drama_sub06_s06010_0070 = 6;

	public const int drama_sub06_s06010_0080 = 7;

	public const int drama_sub06_s06010_0090 = 8;

	public const int drama_sub06_s06010_0100 = 9;

	public const int drama_sub06_s06010_0110 = 10;

	public const int drama_sub06_s06010_0120 = 11;

	public const int drama_sub06_s06010_0130 = 12;

	public const int drama_sub06_s06010_0140 = 13;

	public const int drama_sub06_s06010_0150 = 14;

	public const int drama_sub06_s06010_0160 = 15;

	public const int drama_sub06_s06010_0170 = 16;

	public const int drama_sub06_s06010_0180 = 17;

	public const int drama_sub06_s06010_0190 = 18;

	public const int drama_sub06_s06010_0200 = 19;

	public const int drama_sub06_s06010_0210 = 20;

	public const int drama_sub06_s06010_0220 = 21;

	public const int drama_sub06_s06010_0230 = 22;

	public const int drama_sub06_s06010_0240 = 23;

	public const int drama_sub06_s06010_0250 = 24;

	public const int drama_sub06_s06010_0260 = 25;

	public const int drama_sub06_s06010_0270 = 26;

	public const int drama_sub06_s06010_0280 = 27;

	public const int drama_sub06_s06010_0290 = 28;

	/// <summary>
	/// The rule still holds once the suffix reaches 0300: 0300 gives 30 - 1 = 29.
	/// </summary>
	public const int drama_sub06_s06010_0300 = 29;

	public const int drama_sub06_s06010_0310 = 30;

	public const int drama_sub06_s06010_0320 = 31;

	public const int drama_sub06_s06010_0330 = 32;

	public const int drama_sub06_s06010_0340 = 33;

	public const int drama_sub06_s06010_0350 = 34;

	public const int drama_sub06_s06010_0360 = 35;

	public const int drama_sub06_s06010_0370 = 36;

	public const int drama_sub06_s06010_0380 = 37;

	public const int drama_sub06_s06010_0390 = 38;

	public const int drama_sub06_s06010_0400 = 39;

	public const int drama_sub06_s06010_0410 = 40;

	public const int drama_sub06_s06010_0420 = 41;

	public const int drama_sub06_s06010_0430 = 42;

	public const int drama_sub06_s06010_0440 = 43;

	public const int drama_sub06_s06010_0450 = 44;

	/// <summary>
	/// This run has 23 entries, 45 to 67. Its start of 45 equals the first run's length, and 0230
	/// gives 45 + 23 - 1 = 67.
	/// </summary>
	public const int drama_sub06_s06020_0010 = 45;

	public const int drama_sub06_s06020_0020 = 46;

	public const int drama_sub06_s06020_0030 = 47;

	public const int drama_sub06_s06020_0040 = 48;

	public const int drama_sub06_s06020_0050 = 49;

	public const int drama_sub06_s06020_0060 = 50;

	public const int drama_sub06_s06020_0070 = 51;

	public const int drama_sub06_s06020_0080 = 52;

	public const int drama_sub06_s06020_0090 = 53;

	public const int drama_sub06_s06020_0100 = 54;

	public const int drama_sub06_s06020_0110 = 55;

	/// <summary>
	/// An entry inserted anywhere in the first run would push all 23 values of this run up by one,
	/// along with every run below.
	/// </summary>
	public const int drama_sub06_s06020_0120 = 56;

	public const int drama_sub06_s06020_0130 = 57;

	public const int drama_sub06_s06020_0140 = 58;

	public const int drama_sub06_s06020_0150 = 59;

	public const int drama_sub06_s06020_0160 = 60;

	public const int drama_sub06_s06020_0170 = 61;

	public const int drama_sub06_s06020_0180 = 62;

	public const int drama_sub06_s06020_0190 = 63;

	public const int drama_sub06_s06020_0200 = 64;

	public const int drama_sub06_s06020_0210 = 65;

	public const int drama_sub06_s06020_0220 = 66;

	public const int drama_sub06_s06020_0230 = 67;

	/// <summary>
	/// This run has 11 entries, 68 to 78, the shortest run here.
	/// </summary>
	public const int drama_sub06_s06030_0010 = 68;

	public const int drama_sub06_s06030_0020 = 69;

	public const int drama_sub06_s06030_0030 = 70;

	public const int drama_sub06_s06030_0040 = 71;

	public const int drama_sub06_s06030_0050 = 72;

	/// <summary>
	/// In this run, 0060 gives 68 + 6 - 1 = 73, which matches the declared value.
	/// </summary>
	public const int drama_sub06_s06030_0060 = 73;

	public const int drama_sub06_s06030_0070 = 74;

	public const int drama_sub06_s06030_0080 = 75;

	public const int drama_sub06_s06030_0090 = 76;

	public const int drama_sub06_s06030_0100 = 77;

	public const int drama_sub06_s06030_0110 = 78;

	/// <summary>
	/// This run has 18 entries, 79 to 96. Its start is 79 = 45 + 23 + 11.
	/// </summary>
	public const int drama_sub06_s06035_0010 = 79;

	public const int drama_sub06_s06035_0020 = 80;

	public const int drama_sub06_s06035_0030 = 81;

	public const int drama_sub06_s06035_0040 = 82;

	public const int drama_sub06_s06035_0050 = 83;

	public const int drama_sub06_s06035_0060 = 84;

	public const int drama_sub06_s06035_0070 = 85;

	public const int drama_sub06_s06035_0080 = 86;

	public const int drama_sub06_s06035_0090 = 87;

	public const int drama_sub06_s06035_0100 = 88;

	public const int drama_sub06_s06035_0110 = 89;

	/// <summary>
	/// Here 0120 gives 79 + 12 - 1 = 90.
	/// </summary>
	public const int drama_sub06_s06035_0120 = 90;

	public const int drama_sub06_s06035_0130 = 91;

	public const int drama_sub06_s06035_0140 = 92;

	public const int drama_sub06_s06035_0150 = 93;

	public const int drama_sub06_s06035_0160 = 94;

	public const int drama_sub06_s06035_0170 = 95;

	public const int drama_sub06_s06035_0180 = 96;

	/// <summary>
	/// This run has 16 entries, 97 to 112. The value 100 at 0040 is the first three-digit value: 97
	/// + 4 - 1.
	/// </summary>
	public const int drama_sub06_s06040_0010 = 97;

	public const int drama_sub06_s06040_0020 = 98;

	public const int drama_sub06_s06040_0030 = 99;

	public const int drama_sub06_s06040_0040 = 100;

	public const int drama_sub06_s06040_0050 = 101;

	public const int drama_sub06_s06040_0060 = 102;

	public const int drama_sub06_s06040_0070 = 103;

	public const int drama_sub06_s06040_0080 = 104;

	public const int drama_sub06_s06040_0090 = 105;

	public const int drama_sub06_s06040_0100 = 106;

	public const int drama_sub06_s06040_0110 = 107;

	public const int drama_sub06_s06040_0120 = 108;

	public const int drama_sub06_s06040_0130 = 109;

	public const int drama_sub06_s06040_0140 = 110;

	public const int drama_sub06_s06040_0150 = 111;

	public const int drama_sub06_s06040_0160 = 112;

	/// <summary>
	/// The final run holds 30 entries, 113 to 142; for example, 0150 gives 113 + 15 - 1 = 127.
	/// </summary>
	public const int drama_sub06_s06045_0010 = 113;

	public const int drama_sub06_s06045_0020 = 114;

	public const int drama_sub06_s06045_0030 = 115;

	public const int drama_sub06_s06045_0040 = 116;

	public const int drama_sub06_s06045_0050 = 117;

	public const int drama_sub06_s06045_0060 = 118;

	public const int drama_sub06_s06045_0070 = 119;

	public const int drama_sub06_s06045_0080 = 120;

	public const int drama_sub06_s06045_0090 = 121;

	public const int drama_sub06_s06045_0100 = 122;

	public const int drama_sub06_s06045_0110 = 123;

	public const int drama_sub06_s06045_0120 = 124;

	public const int drama_sub06_s06045_0130 = 125;

	public const int drama_sub06_s06045_0140 = 126;

	public const int drama_sub06_s06045_0150 = 127;

	public const int drama_sub06_s06045_0160 = 128;

	public const int drama_sub06_s06045_0170 = 129;

	public const int drama_sub06_s06045_0180 = 130;

	public const int drama_sub06_s06045_0190 = 131;

	public const int drama_sub06_s06045_0200 = 132;

	public const int drama_sub06_s06045_0210 = 133;

	public const int drama_sub06_s06045_0220 = 134;

	public const int drama_sub06_s06045_0230 = 135;

	public const int drama_sub06_s06045_0240 = 136;

	public const int drama_sub06_s06045_0250 = 137;

	public const int drama_sub06_s06045_0260 = 138;

	public const int drama_sub06_s06045_0270 = 139;

	public const int drama_sub06_s06045_0280 = 140;

	public const int drama_sub06_s06045_0290 = 141;

	/// <summary>
	/// 142 is the largest value in the class, one less than the total of 143 names. Appending a
	/// name after this line would take 143 and shift nothing else, whereas an insertion anywhere
	/// above shifts every later value.
	/// </summary>
	public const int drama_sub06_s06045_0300 = 142;
}
