/// <summary>
/// Holds the emblem work data passed to the views: a view flag and an emblem parameter, both
/// restored by Reset.
/// </summary>
public class SelectEmblemTool
{
	public class SelectEmblemWorkData : ILayoutDataWorkData
	{
		public bool m_ViewFlag;

		public UnionEmblemParam m_UnionEmblemParam;

		public SelectEmblemWorkData()
		{
			m_ViewFlag = false;
			m_UnionEmblemParam = new UnionEmblemParam();
		}

		public void Reset()
		{
			m_ViewFlag = false;
			m_UnionEmblemParam = new UnionEmblemParam();
		}
	}
}
