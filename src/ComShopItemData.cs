/// <summary>
/// ショップの商品1つ分. ComNetShopGetItemList(アイテム)と ComNetShopGetMStoneList(魔法石)が埋める.
/// m_ChargeId が 0 以上なら魔法石の商品(ストアで買う)、負ならサーバーで買うアイテム.
/// </summary>
public class ComShopItemData
{
	public int		m_ShopKind;			// ショップの種類(サーバーの shopKind).
	public int		m_LineupId;			// 陳列ID(購入時に送る).
	public int		m_LineupNo;			// 陳列番号.
	public string	m_LineupName;		// 商品名.
	public int		m_ItemIconNo1;		// アイコン.
	public int		m_ItemIconNo2;		// アイコン(まとめた絵).
	public int		m_ItemPrice;		// 価格.
	public int		m_ItemUseItemId;	// 支払いに使うアイテム(-1 はなし).
	public int		m_ItemKind;			// 獲得物の種類.
	public int		m_ItemMasterId;		// 獲得物の番号.
	public int		m_ItemSetNum;		// 獲得数.
	public int		m_ItemSetExNum;		// おまけの獲得数(無料分).
	public long		m_ShowEndDate;		// 表示終了日時(-1 はなし).
	public int		m_ChargeId;			// 課金ID(魔法石の商品).
	public string	m_GoodsId;			// ストアの商品ID(魔法石の商品).

	public ComShopItemData()
	{
		Clear();
	}

	public void Clear()
	{
		m_ShopKind		= 0;
		m_LineupId		= -1;
		m_LineupNo		= -1;
		m_LineupName	= string.Empty;
		m_ItemIconNo1	= 0;
		m_ItemIconNo2	= 0;
		m_ItemPrice		= 0;
		m_ItemUseItemId	= -1;
		m_ItemKind		= -1;
		m_ItemMasterId	= -1;
		m_ItemSetNum	= 0;
		m_ItemSetExNum	= 0;
		m_ShowEndDate	= -1;
		m_ChargeId		= -1;
		m_GoodsId		= null;
	}
}
