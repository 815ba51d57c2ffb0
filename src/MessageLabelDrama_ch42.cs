/*
 * Gives int names to 36 labels, 0 through 35, one per constant in declaration order. The two runs,
 * c42010 and c42015, share one unbroken count. Every MessageLabelDrama class starts its values at
 * 0, so a bare int does not tell you which class it came from.
 */
using UnityEngine;

public class MessageLabelDrama_ch42
{
	public const int drama_ch42_c42010_0010 = 0;
	public const int drama_ch42_c42010_0020 = 1;
	public const int drama_ch42_c42010_0030 = 2;
	public const int drama_ch42_c42010_0040 = 3;
	public const int drama_ch42_c42010_0050 = 4;
	public const int drama_ch42_c42010_0060 = 5;
	public const int drama_ch42_c42010_0070 = 6;
	public const int drama_ch42_c42010_0080 = 7;
	public const int drama_ch42_c42010_0090 = 8;
	public const int drama_ch42_c42010_0100 = 9;
	public const int drama_ch42_c42010_0110 = 10;
	public const int drama_ch42_c42010_0120 = 11;
	public const int drama_ch42_c42010_0130 = 12;
	public const int drama_ch42_c42010_0140 = 13;
	public const int drama_ch42_c42010_0150 = 14;
	public const int drama_ch42_c42010_0160 = 15;
	public const int drama_ch42_c42010_0170 = 16;
	public const int drama_ch42_c42010_0180 = 17;
	public const int drama_ch42_c42010_0190 = 18;
	public const int drama_ch42_c42010_0200 = 19;
	/// <summary>
	/// The c42015 run picks up at 20, one past the c42010 run's 19. To keep the count unbroken, a
	/// label inserted above here forces every later value up by one.
	/// </summary>
	public const int drama_ch42_c42015_0010 = 20;
	public const int drama_ch42_c42015_0020 = 21;
	public const int drama_ch42_c42015_0030 = 22;
	public const int drama_ch42_c42015_0040 = 23;
	public const int drama_ch42_c42015_0050 = 24;
	public const int drama_ch42_c42015_0060 = 25;
	public const int drama_ch42_c42015_0070 = 26;
	public const int drama_ch42_c42015_0080 = 27;
	public const int drama_ch42_c42015_0090 = 28;
	public const int drama_ch42_c42015_0100 = 29;
	public const int drama_ch42_c42015_0110 = 30;
	public const int drama_ch42_c42015_0120 = 31;
	public const int drama_ch42_c42015_0130 = 32;
	public const int drama_ch42_c42015_0140 = 33;
	public const int drama_ch42_c42015_0150 = 34;
	/// <summary>
	/// Last and highest value, 35, so the class spans 36 indices.
	/// </summary>
	public const int drama_ch42_c42015_0160 = 35;

}
