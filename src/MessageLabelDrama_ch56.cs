/*
 * Maps 33 labels to the ints 0 through 32 in declaration order, with 17 in the c56010 run and 16
 * in the c56015 run, counted as one unbroken sequence. The values are const, so each caller holds
 * a copy fixed at compile time.
 */
using UnityEngine;

public class MessageLabelDrama_ch56
{
	public const int drama_ch56_c56010_0010 = 0;
	public const int drama_ch56_c56010_0020 = 1;
	public const int drama_ch56_c56010_0030 = 2;
	public const int drama_ch56_c56010_0040 = 3;
	public const int drama_ch56_c56010_0050 = 4;
	public const int drama_ch56_c56010_0060 = 5;
	public const int drama_ch56_c56010_0070 = 6;
	public const int drama_ch56_c56010_0080 = 7;
	public const int drama_ch56_c56010_0090 = 8;
	public const int drama_ch56_c56010_0100 = 9;
	public const int drama_ch56_c56010_0110 = 10;
	public const int drama_ch56_c56010_0120 = 11;
	public const int drama_ch56_c56010_0130 = 12;
	public const int drama_ch56_c56010_0140 = 13;
	public const int drama_ch56_c56010_0150 = 14;
	public const int drama_ch56_c56010_0160 = 15;
	public const int drama_ch56_c56010_0170 = 16;
	/// <summary>
	/// c56015 begins at 17. For example, c56015_0090 is 17 + 8 = 25.
	/// </summary>
	public const int drama_ch56_c56015_0010 = 17;
	public const int drama_ch56_c56015_0020 = 18;
	public const int drama_ch56_c56015_0030 = 19;
	public const int drama_ch56_c56015_0040 = 20;
	public const int drama_ch56_c56015_0050 = 21;
	public const int drama_ch56_c56015_0060 = 22;
	public const int drama_ch56_c56015_0070 = 23;
	public const int drama_ch56_c56015_0080 = 24;
	public const int drama_ch56_c56015_0090 = 25;
	public const int drama_ch56_c56015_0100 = 26;
	public const int drama_ch56_c56015_0110 = 27;
	public const int drama_ch56_c56015_0120 = 28;
	public const int drama_ch56_c56015_0130 = 29;
	public const int drama_ch56_c56015_0140 = 30;
	public const int drama_ch56_c56015_0150 = 31;
	/// <summary>
	/// 32 is the last and highest value, covering 33 indices.
	/// </summary>
	public const int drama_ch56_c56015_0160 = 32;

}
