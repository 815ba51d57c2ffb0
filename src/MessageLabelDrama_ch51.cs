/*
 * Numbers 39 labels 0 through 38, adding one per constant in the order declared. The c51010 run
 * has 16 labels and c51015 has 23, and the second run picks up where the first stops. Since the
 * values are const, each use holds its own copy of the number, fixed when that code is compiled.
 */
using UnityEngine;

public class MessageLabelDrama_ch51
{
	public const int drama_ch51_c51010_0010 = 0;
	public const int drama_ch51_c51010_0020 = 1;
	public const int drama_ch51_c51010_0030 = 2;
	public const int drama_ch51_c51010_0040 = 3;
	public const int drama_ch51_c51010_0050 = 4;
	public const int drama_ch51_c51010_0060 = 5;
	public const int drama_ch51_c51010_0070 = 6;
	public const int drama_ch51_c51010_0080 = 7;
	public const int drama_ch51_c51010_0090 = 8;
	public const int drama_ch51_c51010_0100 = 9;
	public const int drama_ch51_c51010_0110 = 10;
	public const int drama_ch51_c51010_0120 = 11;
	public const int drama_ch51_c51010_0130 = 12;
	public const int drama_ch51_c51010_0140 = 13;
	public const int drama_ch51_c51010_0150 = 14;
	public const int drama_ch51_c51010_0160 = 15;
	/// <summary>
	/// c51015 starts at 16. For instance, c51015_0200 is 16 + 19 = 35.
	/// </summary>
	public const int drama_ch51_c51015_0010 = 16;
	public const int drama_ch51_c51015_0020 = 17;
	public const int drama_ch51_c51015_0030 = 18;
	public const int drama_ch51_c51015_0040 = 19;
	public const int drama_ch51_c51015_0050 = 20;
	public const int drama_ch51_c51015_0060 = 21;
	public const int drama_ch51_c51015_0070 = 22;
	public const int drama_ch51_c51015_0080 = 23;
	public const int drama_ch51_c51015_0090 = 24;
	public const int drama_ch51_c51015_0100 = 25;
	public const int drama_ch51_c51015_0110 = 26;
	public const int drama_ch51_c51015_0120 = 27;
	public const int drama_ch51_c51015_0130 = 28;
	public const int drama_ch51_c51015_0140 = 29;
	public const int drama_ch51_c51015_0150 = 30;
	public const int drama_ch51_c51015_0160 = 31;
	public const int drama_ch51_c51015_0170 = 32;
	public const int drama_ch51_c51015_0180 = 33;
	public const int drama_ch51_c51015_0190 = 34;
	public const int drama_ch51_c51015_0200 = 35;
	public const int drama_ch51_c51015_0210 = 36;
	public const int drama_ch51_c51015_0220 = 37;
	/// <summary>
	/// Highest value, 38, so these labels index 39 positions.
	/// </summary>
	public const int drama_ch51_c51015_0230 = 38;

}
