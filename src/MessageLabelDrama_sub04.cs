/// <summary>
/// Assigns 93 public integer constants the consecutive values 0 through 92, one per name, in
/// declaration order. Names sharing a middle segment form five contiguous runs, each beginning one
/// past the end of the run before it. The numbering restarts at 0 in this class, so the same
/// integer also appears in the other label classes, and a bare value does not show which class it
/// came from.
/// </summary>
public class MessageLabelDrama_sub04
{
	/// <summary>
	/// The first run is the longest here, at 29 entries from 0 to 28, with the suffix running from
	/// 0010 to 0290.
	/// </summary>
	public const int drama_sub04_s04010_0010 = 0;

	public const int drama_sub04_s04010_0020 = 1;

	public const int drama_sub04_s04010_0030 = 2;

	public const int drama_sub04_s04010_0040 = 3;

	public const int drama_sub04_s04010_0050 = 4;

	public const int drama_sub04_s04010_0060 = 5;

	public const int drama_sub04_s04010_0070 = 6;

	public const int drama_sub04_s04010_0080 = 7;

	public const int drama_sub04_s04010_0090 = 8;

	public const int drama_sub04_s04010_0100 = 9;

	public const int drama_sub04_s04010_0110 = 10;

	public const int drama_sub04_s04010_0120 = 11;

	public const int drama_sub04_s04010_0130 = 12;

	public const int drama_sub04_s04010_0140 = 13;

	public const int drama_sub04_s04010_0150 = 14;

	public const int drama_sub04_s04010_0160 = 15;

	public const int drama_sub04_s04010_0170 = 16;

	public const int drama_sub04_s04010_0180 = 17;

	public const int drama_sub04_s04010_0190 = 18;

	public const int drama_sub04_s04010_0200 = 19;

	public const int drama_sub04_s04010_0210 = 20;

	public const int drama_sub04_s04010_0220 = 21;

	public const int drama_sub04_s04010_0230 = 22;

	public const int drama_sub04_s04010_0240 = 23;

	public const int drama_sub04_s04010_0250 = 24;

	public const int drama_sub04_s04010_0260 = 25;

	public const int drama_sub04_s04010_0270 = 26;

	public const int drama_sub04_s04010_0280 = 27;

	public const int drama_sub04_s04010_0290 = 28;

	/// <summary>
	/// This run starts at 29 because the previous run has 29 entries. Value = 29 + suffix / 10 - 1,
	/// so 0150 maps to 43.
	/// </summary>
	public const int drama_sub04_s04020_0010 = 29;

	public const int drama_sub04_s04020_0020 = 30;

	public const int drama_sub04_s04020_0030 = 31;

	public const int drama_sub04_s04020_0040 = 32;

	public const int drama_sub04_s04020_0050 = 33;

	public const int drama_sub04_s04020_0060 = 34;

	public const int drama_sub04_s04020_0070 = 35;

	public const int drama_sub04_s04020_0080 = 36;

	public const int drama_sub04_s04020_0090 = 37;

	public const int drama_sub04_s04020_0100 = 38;

	public const int drama_sub04_s04020_0110 = 39;

	public const int drama_sub04_s04020_0120 = 40;

	public const int drama_sub04_s04020_0130 = 41;

	public const int drama_sub04_s04020_0140 = 42;

	public const int drama_sub04_s04020_0150 = 43;

	/// <summary>
	/// This run has 16 entries, 44 to 59. Changing the length of any earlier run moves all of them,
	/// and because const values are compiled into callers, code built against the old numbers keeps
	/// those numbers until it is rebuilt.
	/// </summary>
	public const int drama_sub04_s04030_0010 = 44;

	public const int drama_sub04_s04030_0020 = 45;

	public const int drama_sub04_s04030_0030 = 46;

	public const int drama_sub04_s04030_0040 = 47;

	public const int drama_sub04_s04030_0050 = 48;

	public const int drama_sub04_s04030_0060 = 49;

	public const int drama_sub04_s04030_0070 = 50;

	public const int drama_sub04_s04030_0080 = 51;

	public const int drama_sub04_s04030_0090 = 52;

	public const int drama_sub04_s04030_0100 = 53;

	public const int drama_sub04_s04030_0110 = 54;

	public const int drama_sub04_s04030_0120 = 55;

	public const int drama_sub04_s04030_0130 = 56;

	public const int drama_sub04_s04030_0140 = 57;

	public const int drama_sub04_s04030_0150 = 58;

	public const int drama_sub04_s04030_0160 = 59;

	/// <summary>
	/// The shortest run here, seven entries from 60 to 66.
	/// </summary>
	public const int drama_sub04_s04040_0010 = 60;

	public const int drama_sub04_s04040_0020 = 61;

	public const int drama_sub04_s04040_0030 = 62;

	public const int drama_sub04_s04040_0040 = 63;

	public const int drama_sub04_s04040_0050 = 64;

	public const int drama_sub04_s04040_0060 = 65;

	public const int drama_sub04_s04040_0070 = 66;

	/// <summary>
	/// The final run spans 67 to 92, 26 entries; for example, 0130 gives 67 + 13 - 1 = 79.
	/// </summary>
	public const int drama_sub04_s04045_0010 = 67;

	public const int drama_sub04_s04045_0020 = 68;

	public const int drama_sub04_s04045_0030 = 69;

	public const int drama_sub04_s04045_0040 = 70;

	public const int drama_sub04_s04045_0050 = 71;

	public const int drama_sub04_s04045_0060 = 72;

	public const int drama_sub04_s04045_0070 = 73;

	public const int drama_sub04_s04045_0080 = 74;

	public const int drama_sub04_s04045_0090 = 75;

	public const int drama_sub04_s04045_0100 = 76;

	public const int drama_sub04_s04045_0110 = 77;

	public const int drama_sub04_s04045_0120 = 78;

	public const int drama_sub04_s04045_0130 = 79;

	public const int drama_sub04_s04045_0140 = 80;

	public const int drama_sub04_s04045_0150 = 81;

	public const int drama_sub04_s04045_0160 = 82;

	public const int drama_sub04_s04045_0170 = 83;

	public const int drama_sub04_s04045_0180 = 84;

	public const int drama_sub04_s04045_0190 = 85;

	public const int drama_sub04_s04045_0200 = 86;

	public const int drama_sub04_s04045_0210 = 87;

	public const int drama_sub04_s04045_0220 = 88;

	public const int drama_sub04_s04045_0230 = 89;

	public const int drama_sub04_s04045_0240 = 90;

	public const int drama_sub04_s04045_0250 = 91;

	/// <summary>
	/// 92 is the highest value in the class, one less than the total count of 93. An entry appended
	/// after this line would take 93 without disturbing any existing value.
	/// </summary>
	public const int drama_sub04_s04045_0260 = 92;
}
