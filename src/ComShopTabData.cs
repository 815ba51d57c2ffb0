/// <summary>
/// ショップのタブ1つ分の商品. m_ItemNum 個目までが有効で、商品が1つでも入ると m_UseFg が立つ.
/// </summary>
public class ComShopTabData
{
	public ComShopItemData[]	m_ItemData;
	public int					m_ItemNum;
	public bool					m_UseFg;

	public ComShopTabData( int item_max )
	{
		// Every slot is filled with an object up front, so SetItemDataClear and later writes never
		// meet a null, and item_max fixes the tab's capacity for good.
		m_ItemData = new ComShopItemData[item_max];
		for( int i = 0; i < m_ItemData.Length; i++ )
		{
			m_ItemData[i] = new ComShopItemData();
		}
		SetItemDataClear();
	}

	public void SetItemDataClear()
	{
		for( int i = 0; i < m_ItemData.Length; i++ )
		{
			m_ItemData[i].Clear();
		}
		m_ItemNum	= 0;
		m_UseFg		= false;
	}
}
