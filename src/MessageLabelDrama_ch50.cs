/*
 * Assigns 0 through 19 to 20 labels in declaration order, 11 in the c50010 run and 9 in the c50015
 * run.
 */
using UnityEngine;

public class MessageLabelDrama_ch50
{
	public const int drama_ch50_c50010_0010 = 0;
	public const int drama_ch50_c50010_0020 = 1;
	public const int drama_ch50_c50010_0030 = 2;
	public const int drama_ch50_c50010_0040 = 3;
	public const int drama_ch50_c50010_0050 = 4;
	public const int drama_ch50_c50010_0060 = 5;
	public const int drama_ch50_c50010_0070 = 6;
	public const int drama_ch50_c50010_0080 = 7;
	public const int drama_ch50_c50010_0090 = 8;
	public const int drama_ch50_c50010_0100 = 9;
	public const int drama_ch50_c50010_0110 = 10;
	/// <summary>
	/// The c50015 run opens at 11, right after c50010's last value, 10.
	/// </summary>
	public const int drama_ch50_c50015_0010 = 11;
	public const int drama_ch50_c50015_0020 = 12;
	public const int drama_ch50_c50015_0030 = 13;
	public const int drama_ch50_c50015_0040 = 14;
	public const int drama_ch50_c50015_0050 = 15;
	public const int drama_ch50_c50015_0060 = 16;
	public const int drama_ch50_c50015_0070 = 17;
	public const int drama_ch50_c50015_0080 = 18;
	/// <summary>
	/// 19 is the largest value, making 20 indices in all.
	/// </summary>
	public const int drama_ch50_c50015_0090 = 19;

}
