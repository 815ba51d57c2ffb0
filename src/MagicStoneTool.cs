/*
 * Holds the magic-stone counts and refund texts that the detail request fills in and that the
 * display view is built with. A charge count of -1 marks a store that was missing from the
 * response.
 */
using UnityEngine;

public class MagicStoneTool
{
	public class MagicStoneWorkData : ILayoutDataWorkData
	{
		public bool m_ViewFlag;

		public long m_Free_Count;

		public long m_Charge_Ios_Count = -1L;

		public long m_Charge_Android_Count = -1L;

		public long m_Charge_Dorbetor_Count = -1L;

		public long m_Charge_Yahoo_Count = -1L;

		public string m_RefundMessage;

		public string m_RefundAddress;

		public MagicStoneWorkData()
		{
			this.m_ViewFlag = false;
			this.m_Free_Count = 0L;
			this.m_Charge_Ios_Count = -1L;
			this.m_Charge_Android_Count = -1L;
			this.m_Charge_Dorbetor_Count = -1L;
			this.m_Charge_Yahoo_Count = -1L;
		}

		/// <summary>
		/// Restores the flag and the counts to their constructor values, while the refund texts
		/// keep their last values.
		/// </summary>
		public void Reset()
		{
			this.m_ViewFlag = false;
			this.m_Free_Count = 0L;
			this.m_Charge_Ios_Count = -1L;
			this.m_Charge_Android_Count = -1L;
			this.m_Charge_Dorbetor_Count = -1L;
			this.m_Charge_Yahoo_Count = -1L;
		}

		public void Create()
		{
		}
	}
}
