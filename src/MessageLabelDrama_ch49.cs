/*
 * Binds 42 labels to the ints 0 through 41, one per constant in the order written, with no value
 * used twice. The c49010 run holds 22 labels and the c49015 run holds 20, and the count carries
 * over between them. The same small numbers appear in every MessageLabelDrama class, so a value
 * means something only together with the class it came from.
 */
using UnityEngine;

public class MessageLabelDrama_ch49
{
	public const int drama_ch49_c49010_0010 = 0;
	public const int drama_ch49_c49010_0020 = 1;
	public const int drama_ch49_c49010_0030 = 2;
	public const int drama_ch49_c49010_0040 = 3;
	public const int drama_ch49_c49010_0050 = 4;
	public const int drama_ch49_c49010_0060 = 5;
	public const int drama_ch49_c49010_0070 = 6;
	public const int drama_ch49_c49010_0080 = 7;
	public const int drama_ch49_c49010_0090 = 8;
	public const int drama_ch49_c49010_0100 = 9;
	public const int drama_ch49_c49010_0110 = 10;
	public const int drama_ch49_c49010_0120 = 11;
	public const int drama_ch49_c49010_0130 = 12;
	public const int drama_ch49_c49010_0140 = 13;
	public const int drama_ch49_c49010_0150 = 14;
	public const int drama_ch49_c49010_0160 = 15;
	public const int drama_ch49_c49010_0170 = 16;
	public const int drama_ch49_c49010_0180 = 17;
	public const int drama_ch49_c49010_0190 = 18;
	public const int drama_ch49_c49010_0200 = 19;
	public const int drama_ch49_c49010_0210 = 20;
	public const int drama_ch49_c49010_0220 = 21;
	/// <summary>
	/// Starts the c49015 run at 22. For example, c49015_0100 works out to 22 + 9 = 31.
	/// </summary>
	public const int drama_ch49_c49015_0010 = 22;
	public const int drama_ch49_c49015_0020 = 23;
	public const int drama_ch49_c49015_0030 = 24;
	public const int drama_ch49_c49015_0040 = 25;
	public const int drama_ch49_c49015_0050 = 26;
	public const int drama_ch49_c49015_0060 = 27;
	public const int drama_ch49_c49015_0070 = 28;
	public const int drama_ch49_c49015_0080 = 29;
	public const int drama_ch49_c49015_0090 = 30;
	public const int drama_ch49_c49015_0100 = 31;
	public const int drama_ch49_c49015_0110 = 32;
	public const int drama_ch49_c49015_0120 = 33;
	public const int drama_ch49_c49015_0130 = 34;
	public const int drama_ch49_c49015_0140 = 35;
	public const int drama_ch49_c49015_0150 = 36;
	public const int drama_ch49_c49015_0160 = 37;
	public const int drama_ch49_c49015_0170 = 38;
	public const int drama_ch49_c49015_0180 = 39;
	public const int drama_ch49_c49015_0190 = 40;
	/// <summary>
	/// 41 is the highest value here, so the class spans 42 indices.
	/// </summary>
	public const int drama_ch49_c49015_0200 = 41;

}
