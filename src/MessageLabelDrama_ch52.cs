/*
 * Maps 18 labels to 0 through 17 in declaration order: c52010 takes 0 to 6 and c52015 takes 7 to
 * 17.
 */
using UnityEngine;

public class MessageLabelDrama_ch52
{
	public const int drama_ch52_c52010_0010 = 0;
	public const int drama_ch52_c52010_0020 = 1;
	public const int drama_ch52_c52010_0030 = 2;
	public const int drama_ch52_c52010_0040 = 3;
	public const int drama_ch52_c52010_0050 = 4;
	public const int drama_ch52_c52010_0060 = 5;
	public const int drama_ch52_c52010_0070 = 6;
	/// <summary>
	/// c52015 continues the count at 7 instead of restarting at zero.
	/// </summary>
	public const int drama_ch52_c52015_0010 = 7;
	public const int drama_ch52_c52015_0020 = 8;
	public const int drama_ch52_c52015_0030 = 9;
	public const int drama_ch52_c52015_0040 = 10;
	public const int drama_ch52_c52015_0050 = 11;
	public const int drama_ch52_c52015_0060 = 12;
	public const int drama_ch52_c52015_0070 = 13;
	public const int drama_ch52_c52015_0080 = 14;
	public const int drama_ch52_c52015_0090 = 15;
	public const int drama_ch52_c52015_0100 = 16;
	/// <summary>
	/// Top value, 17, so the class spans 18 indices.
	/// </summary>
	public const int drama_ch52_c52015_0110 = 17;

}
