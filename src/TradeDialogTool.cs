/*
 * Holds the data for one trade dialog. DialogParam describes the item being obtained (the To
 * fields), the source options as parallel From arrays, and the weapons chosen per source.
 * TradeDialogWorkData pairs it with a display flag. A value of -1 or null marks a field that has
 * not been set.
 */
using System.Collections.Generic;
using UnityEngine;

public class TradeDialogTool
{
	// ------------------------------------------------------------
	// パラメータ
	
	public class DialogParam
	{
		public long TradeEventId = -1L;
		public LayoutParam_WeaponAndChara Param_WAC_To = null;
		public long IconNo_To = -1L;
		public string Name_To = null;
		public long ItemMasterId_To = -1L;
		public long GetCount_To = -1L;
		public long HaveCount_To = -1L;
		public long HaveMaxCount_To = -1L;
		public string Title_To = null;

		public long[] IconNo_From = null;
		public string[] Title_From = null;
		public long[] NeedPoint_From = null;
		public long[] HaveCount_From = null;
		public long[] HavePoint_From = null;
		public long[] SelectPoint_From = null;
		public long[] ItemMasterId_From = null;
		/// <summary>
		/// One list per source slot; the net request sends index i as userWeaponIdList(i+1), using
		/// each item's weaponsaveid.
		/// </summary>
		public List<SelectWeaponItem>[] SelectWeaponList = null;

		public class	SelectWeaponItem
		{
			public long weaponsaveid = -1L;
			public long point = -1L;

			public SelectWeaponItem( long a_weaponsaveid, long a_point )
			{
				this.weaponsaveid = a_weaponsaveid;
				this.point = a_point;
			}
		}
	}

	public class	TradeDialogWorkData : ILayoutDataWorkData
	{
		public bool m_ViewFlag = false;	// 表示ON/OFF
		public DialogParam	m_DialogParam = null;

		public TradeDialogWorkData()
		{
			this.m_ViewFlag = false;
			this.m_DialogParam = null;
		}
		
		/// <summary>
		/// Only the reference is cleared; the DialogParam object itself is left as it was for any
		/// other holder.
		/// </summary>
		public void	Reset()
		{
			this.m_ViewFlag = false;
			this.m_DialogParam = null;
		}
	}
}
