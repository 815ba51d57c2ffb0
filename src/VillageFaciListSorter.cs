/*
 * Reorders facility list data in place, over the whole array or only its first length entries.
 * Level and symbol sorts gather entries into groups by an int field read by reflection, order the
 * groups by that value, sort each group by owner number, then write the groups back from the start
 * and null the rest. Other sort types go straight to Array.Sort with FaciComparer. The out
 * overload sorts a shallow clone and leaves the caller's array order as it was.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 施設一覧ソート処理.
/// </summary>
public class VillageFaciListSorter
{
	/// <summary>
	/// ソート.
	/// </summary>
	public void Sort(ref VillageBuildDispFaciData[] list, VillageBuildDispFaciList.eSortType type, int length = -1)
	{
		// With a length shorter than the array, only the first length entries are copied out,
		// sorted as a whole array and copied back; length 3 on a 5-entry array leaves indices 3
		// and 4 untouched.
		if (length != -1 && length < list.Length)
		{
			VillageBuildDispFaciData[] head = new VillageBuildDispFaciData[length];
			Array.Copy(list, head, length);
			Sort(ref head, type);
			Array.Copy(head, list, length);
			return;
		}
		if ((type == VillageBuildDispFaciList.eSortType.LEVEL_H) || (type == VillageBuildDispFaciList.eSortType.LEVEL_L))
		{
			// Levels form groups, ordered high first for LEVEL_H, and owner number orders entries
			// within a level: levels 2, 1, 2 with owners 5, 3, 1 become owners 1, 5, 3.
			Sort(ref list, type, VillageBuildDispFaciList.eSortType.ORDER, "m_level");
		}
		else if (type == VillageBuildDispFaciList.eSortType.SYMBOL)
		{
			Sort(ref list, type, VillageBuildDispFaciList.eSortType.ORDER, "m_symbol");
		}
		else
		{
			// A length equal to or above the array length also reaches here; above it, Array.Sort
			// throws ArgumentException. Only ORDER gives a real order on this path; other types
			// compare all pairs as equal, and Array.Sort does not keep the existing order of equal
			// entries.
			if (length == -1)
			{
				length = list.Length;
			}
			FaciComparer cmp = new FaciComparer(type);
			Array.Sort<VillageBuildDispFaciData>(list, 0, length, cmp);
		}
	}

	/// <summary>
	/// フィールド値でグループ分けし、グループ順と各グループ内でソート.
	/// </summary>
	private void Sort(ref VillageBuildDispFaciData[] list, VillageBuildDispFaciList.eSortType type1, VillageBuildDispFaciList.eSortType type2, string field)
	{
		Dictionary<int, FaciGroup> group_list = new Dictionary<int, FaciGroup>();
		foreach(VillageBuildDispFaciData data in list)
		{
			// Null slots go into no group, and the rebuilt list is written from index 0 with no
			// null entries, so old slots past the last copied entry are cleared afterwards.
			if (data == null)
			{
				continue;
			}
			Type type = data.GetType();
			// The named field must be a public instance int field of the data class, or GetField
			// returns null or the cast fails and this throws.
			int value = (int)type.GetField(field).GetValue(data);
			if (group_list.ContainsKey(value) == false)
			{
				group_list[value] = new FaciGroup(value);
			}
			group_list[value].Add(data);
		}
		// Entries within each group are ordered by type2, which both callers pass as ORDER, so by
		// owner number ascending.
		FaciComparer ecmp = new FaciComparer(type2);
		foreach (FaciGroup group in group_list.Values)
		{
			group.Sort(ecmp);
		}

		FaciGroup[] group_array = new FaciGroup[group_list.Values.Count];
		group_list.Values.CopyTo(group_array, 0);
		// Groups are ordered by their shared value: ascending for ORDER, LEVEL_L and SYMBOL,
		// descending for LEVEL_H.
		GroupComparer gcmp = new GroupComparer(type1);
		Array.Sort(group_array, gcmp);
		int start = 0;
		foreach (FaciGroup group in group_array)
		{
			VillageBuildDispFaciData[] array = group.GetDataArray();
			array.CopyTo(list, start);
			start += array.Length;
		}
		for (int i = start; i < list.Length; i++)
		{
			list[i] = null;
		}

	}

	/// <summary>
	/// ソート.
	/// </summary>
	public void Sort(VillageBuildDispFaciData[] list, out VillageBuildDispFaciData[] tmp, VillageBuildDispFaciList.eSortType type, int length = -1)
	{
		// Clone copies only the array, so tmp holds the same data objects in a new order while
		// list keeps its order.
		tmp = (VillageBuildDispFaciData[])list.Clone();
		Sort(ref tmp, type, length);
	}

	/// <summary>
	/// ソートクラス.
	/// </summary>
	private class FaciComparer : IComparer<VillageBuildDispFaciData>
	{
		private VillageBuildDispFaciList.eSortType m_SortType;

		public FaciComparer(VillageBuildDispFaciList.eSortType type)
		{
			m_SortType = type;
		}

		public int Compare(VillageBuildDispFaciData a, VillageBuildDispFaciData b)
		{
			if (a == null && b == null)
			{
				return 0;
			}
			// Null entries sort after all non-null ones.
			if (a == null) { return 1; }
			if (b == null) { return -1; }

			// ORDER ranks by owner number ascending, LEVEL_H by level descending, LEVEL_L by level
			// ascending; any other type treats all entries as equal.
			if (m_SortType == VillageBuildDispFaciList.eSortType.ORDER) { return a.m_owner_no - b.m_owner_no; }
			if (m_SortType == VillageBuildDispFaciList.eSortType.LEVEL_H) { return b.m_level - a.m_level; }
			if (m_SortType == VillageBuildDispFaciList.eSortType.LEVEL_L) { return a.m_level - b.m_level; }
			return 0;
		}
	}



	/// <summary>
	/// グループクラス.
	/// </summary>
	private class FaciGroup
	{
		public FaciGroup(int value)
		{
			m_List = new List<VillageBuildDispFaciData>();
			Value = value;
		}
		~FaciGroup()
		{
			m_List = null;
		}
		/// <summary>
		/// 追加.
		/// </summary>
		public void Add(VillageBuildDispFaciData data)
		{
			m_List.Add(data);
		}
		/// <summary>
		/// ソート.
		/// </summary>
		public void Sort(FaciComparer cmp)
		{
			m_List.Sort(cmp);
		}

		/// <summary>
		/// 配列取得.
		/// </summary>
		public VillageBuildDispFaciData[] GetDataArray()
		{
			return m_List.ToArray();
		}

		private List<VillageBuildDispFaciData> m_List;
		/// <summary>
		/// The field value shared by every entry in this group; GroupComparer orders groups by it.
		/// </summary>
		public int Value { get; set; }

	};

	/// <summary>
	/// グループソートクラス.
	/// </summary>
	private class GroupComparer : IComparer<FaciGroup>
	{
		private VillageBuildDispFaciList.eSortType m_SortType;

		public GroupComparer(VillageBuildDispFaciList.eSortType type)
		{
			m_SortType = type;
		}

		public int Compare(FaciGroup a, FaciGroup b)
		{
			if (a == null && b == null)
			{
				return 0;
			}
			if (a == null) { return 1; }
			if (b == null) { return -1; }

			if (m_SortType == VillageBuildDispFaciList.eSortType.ORDER) { return a.Value - b.Value; }
			if (m_SortType == VillageBuildDispFaciList.eSortType.LEVEL_H) { return b.Value - a.Value; }
			if (m_SortType == VillageBuildDispFaciList.eSortType.LEVEL_L) { return a.Value - b.Value; }
			if (m_SortType == VillageBuildDispFaciList.eSortType.SYMBOL) { return a.Value - b.Value; }
			return 0;
		}
	}
}
