/*
 * Assigns the ints 0 through 22 to 23 labels, one per constant, in the order they are declared
 * across the c45010 and c45015 runs.
 */
using UnityEngine;

public class MessageLabelDrama_ch45
{
	public const int drama_ch45_c45010_0010 = 0;
	public const int drama_ch45_c45010_0020 = 1;
	public const int drama_ch45_c45010_0030 = 2;
	public const int drama_ch45_c45010_0040 = 3;
	public const int drama_ch45_c45010_0050 = 4;
	public const int drama_ch45_c45010_0060 = 5;
	public const int drama_ch45_c45010_0070 = 6;
	public const int drama_ch45_c45010_0080 = 7;
	public const int drama_ch45_c45010_0090 = 8;
	public const int drama_ch45_c45010_0100 = 9;
	public const int drama_ch45_c45010_0110 = 10;
	public const int drama_ch45_c45010_0120 = 11;
	public const int drama_ch45_c45010_0130 = 12;
	public const int drama_ch45_c45010_0140 = 13;
	/// <summary>
	/// c45015 continues at 14 after c45010's fourteen labels, 0 through 13. Its name suffixes
	/// restart at 0010, but the values do not.
	/// </summary>
	public const int drama_ch45_c45015_0010 = 14;
	public const int drama_ch45_c45015_0020 = 15;
	public const int drama_ch45_c45015_0030 = 16;
	public const int drama_ch45_c45015_0040 = 17;
	public const int drama_ch45_c45015_0050 = 18;
	public const int drama_ch45_c45015_0060 = 19;
	public const int drama_ch45_c45015_0070 = 20;
	public const int drama_ch45_c45015_0080 = 21;
	/// <summary>
	/// Highest value, 22, giving 23 indices in all.
	/// </summary>
	public const int drama_ch45_c45015_0090 = 22;

}
