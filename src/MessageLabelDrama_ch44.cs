/*
 * Maps 22 labels to the ints 0 through 21, counting in declaration order across the c44010 and
 * c44015 runs without a gap.
 */
using UnityEngine;

public class MessageLabelDrama_ch44
{
	public const int drama_ch44_c44010_0010 = 0;
	public const int drama_ch44_c44010_0020 = 1;
	public const int drama_ch44_c44010_0030 = 2;
	public const int drama_ch44_c44010_0040 = 3;
	public const int drama_ch44_c44010_0050 = 4;
	public const int drama_ch44_c44010_0060 = 5;
	public const int drama_ch44_c44010_0070 = 6;
	public const int drama_ch44_c44010_0080 = 7;
	public const int drama_ch44_c44010_0090 = 8;
	/// <summary>
	/// The c44015 run starts at 9 because c44010 holds only nine labels, 0 through 8.
	/// </summary>
	public const int drama_ch44_c44015_0010 = 9;
	public const int drama_ch44_c44015_0020 = 10;
	public const int drama_ch44_c44015_0030 = 11;
	public const int drama_ch44_c44015_0040 = 12;
	public const int drama_ch44_c44015_0050 = 13;
	public const int drama_ch44_c44015_0060 = 14;
	public const int drama_ch44_c44015_0070 = 15;
	public const int drama_ch44_c44015_0080 = 16;
	public const int drama_ch44_c44015_0090 = 17;
	public const int drama_ch44_c44015_0100 = 18;
	public const int drama_ch44_c44015_0110 = 19;
	public const int drama_ch44_c44015_0120 = 20;
	/// <summary>
	/// 21 is the highest value, so the class spans 22 indices.
	/// </summary>
	public const int drama_ch44_c44015_0130 = 21;

}
