/*
 * Names each of 37 labels with an int constant, numbered 0 through 36 in declaration order with no
 * gaps or repeats. The labels fall into two runs, c41010 and c41015, and one count runs straight
 * through both. Because the values are const, each use gets its own copy of the number when that
 * code is compiled.
 */
using UnityEngine;

public class MessageLabelDrama_ch41
{
	public const int drama_ch41_c41010_0010 = 0;
	public const int drama_ch41_c41010_0020 = 1;
	public const int drama_ch41_c41010_0030 = 2;
	public const int drama_ch41_c41010_0040 = 3;
	public const int drama_ch41_c41010_0050 = 4;
	public const int drama_ch41_c41010_0060 = 5;
	public const int drama_ch41_c41010_0070 = 6;
	public const int drama_ch41_c41010_0080 = 7;
	public const int drama_ch41_c41010_0090 = 8;
	public const int drama_ch41_c41010_0100 = 9;
	public const int drama_ch41_c41010_0110 = 10;
	public const int drama_ch41_c41010_0120 = 11;
	public const int drama_ch41_c41010_0130 = 12;
	public const int drama_ch41_c41010_0140 = 13;
	public const int drama_ch41_c41010_0150 = 14;
	public const int drama_ch41_c41010_0160 = 15;
	public const int drama_ch41_c41010_0170 = 16;
	public const int drama_ch41_c41010_0180 = 17;
	public const int drama_ch41_c41010_0190 = 18;
	public const int drama_ch41_c41010_0200 = 19;
	public const int drama_ch41_c41010_0210 = 20;
	public const int drama_ch41_c41010_0220 = 21;
	/// <summary>
	/// The c41015 run starts at 22, right after c41010's last value of 21, rather than restarting
	/// at zero.
	/// </summary>
	public const int drama_ch41_c41015_0010 = 22;
	public const int drama_ch41_c41015_0020 = 23;
	public const int drama_ch41_c41015_0030 = 24;
	public const int drama_ch41_c41015_0040 = 25;
	public const int drama_ch41_c41015_0050 = 26;
	public const int drama_ch41_c41015_0060 = 27;
	public const int drama_ch41_c41015_0070 = 28;
	public const int drama_ch41_c41015_0080 = 29;
	public const int drama_ch41_c41015_0090 = 30;
	public const int drama_ch41_c41015_0100 = 31;
	public const int drama_ch41_c41015_0110 = 32;
	public const int drama_ch41_c41015_0120 = 33;
	public const int drama_ch41_c41015_0130 = 34;
	public const int drama_ch41_c41015_0140 = 35;
	/// <summary>
	/// 36 is the top value, so an array indexed by these values needs 37 slots.
	/// </summary>
	public const int drama_ch41_c41015_0150 = 36;

}
