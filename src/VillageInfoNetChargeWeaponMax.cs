// HTTPリクエストクラス.
using LitJson;

// 武器きろく解放
public class VillageInfoNetChargeWeaponMax : NetBase
{
	// 前の状態
	public int m_MagicStone;	// 消費マジックストーン
	public int m_WeaponMax;		// 武器所持上限

    /// <summary>
    /// Captures the current stone and weapon-limit values from ComUser, then sets the request to
    /// the common URL plus Weapon/chargeWeaponMax; args are not used.
    /// </summary>
    protected override void DoRequest(params object[] args)
    {

		m_MagicStone = ComUser.MagStoneRest;
		m_WeaponMax = ComUser.OwnerWeaponMax;


        SetAction(HttpAdrData.GetCommonUrl() + "Weapon/chargeWeaponMax");
    }

    protected override void DoDidSuccess(JsonData jdata)
    {

		// Replaces both captured values with the server's values; int.Parse throws if it receives
		// null or non-numeric text.
		m_MagicStone		= int.Parse(NetUtil.GetJsonString(jdata, "magicStone", null));		// 消費マジックストーン
		m_WeaponMax		= int.Parse(NetUtil.GetJsonString(jdata, "maxWeaponCount", null));		// 武器所持上限

    }
    // エラーコードの取得
    protected override void DoDidError(JsonData jdata)
    {
    }
    // 通信処理失敗時のコールバック.
    protected override void DoDidFailure()
    {
    }
}
