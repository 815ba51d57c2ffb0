/*
 * Assigns the ints 0 through 26 to 27 labels, one per constant in the order written. Unlike the
 * other MessageLabelDrama classes here, every label belongs to a single c53010 run, so each value
 * equals the suffix divided by ten, minus one.
 */
using UnityEngine;

public class MessageLabelDrama_ch53
{
	public const int drama_ch53_c53010_0010 = 0;
	public const int drama_ch53_c53010_0020 = 1;
	public const int drama_ch53_c53010_0030 = 2;
	public const int drama_ch53_c53010_0040 = 3;
	public const int drama_ch53_c53010_0050 = 4;
	public const int drama_ch53_c53010_0060 = 5;
	public const int drama_ch53_c53010_0070 = 6;
	public const int drama_ch53_c53010_0080 = 7;
	public const int drama_ch53_c53010_0090 = 8;
	public const int drama_ch53_c53010_0100 = 9;
	public const int drama_ch53_c53010_0110 = 10;
	public const int drama_ch53_c53010_0120 = 11;
	/// <summary>
	/// For example, c53010_0130 gives 130 / 10 - 1 = 12.
	/// </summary>
	public const int drama_ch53_c53010_0130 = 12;
	public const int drama_ch53_c53010_0140 = 13;
	public const int drama_ch53_c53010_0150 = 14;
	public const int drama_ch53_c53010_0160 = 15;
	public const int drama_ch53_c53010_0170 = 16;
	public const int drama_ch53_c53010_0180 = 17;
	public const int drama_ch53_c53010_0190 = 18;
	public const int drama_ch53_c53010_0200 = 19;
	public const int drama_ch53_c53010_0210 = 20;
	public const int drama_ch53_c53010_0220 = 21;
	public const int drama_ch53_c53010_0230 = 22;
	public const int drama_ch53_c53010_0240 = 23;
	public const int drama_ch53_c53010_0250 = 24;
	public const int drama_ch53_c53010_0260 = 25;
	/// <summary>
	/// 26 is the highest value, making 27 indices in all.
	/// </summary>
	public const int drama_ch53_c53010_0270 = 26;

}
