/*
 * Fetches another user's data by id and turns the first entry of the response's activeUnitList
 * into a standalone OwnerWeapon and OwnerChara, which callers read through ownerWeapon and
 * ownerChara. DoRequest writes the requested id into the passed UserData and sets the
 * user/getUserData call. DoDidSuccess parses the reply, so both properties stay null until a
 * successful response carries activeUnitList. DoDidError and DoDidFailure do nothing, and
 * DoRequest does not clear the fields, so values from an earlier success remain.
 */
using System;
using UnityEngine;

public class VillageQuestNetGetHelperData : NetBase
{
	private UserData m_UserData;
	private OwnerWeapon m_OwnerWeapon;
	private OwnerChara m_OwnerChara;

	public VillageQuestNetGetHelperData(){}
	public OwnerWeapon ownerWeapon{
		get{return m_OwnerWeapon;}
	}
	public OwnerChara ownerChara{
		get{return m_OwnerChara;}
	}
	
	protected override void DoRequest( params System.Object[] args ) 
	{
		// args[0] must be a UserData and args[1] a boxed long, because a boxed int fails the
		// (long) unbox with InvalidCastException. The id is written into the caller's UserData
		// object as well as sent as targetUserId.
		m_UserData = (UserData)args[0];
		m_UserData.m_UserId = (long)args[1];

		SetAction( HttpAdrData.GetCommonUrl() + "user/getUserData" );
		AddParam( "targetUserId", m_UserData.m_UserId );
	}

	protected override void DoDidSuccess( LitJson.JsonData jdata )
	{
		// Only index 0 of activeUnitList is read, and other entries are ignored. Each numeric
		// field goes through int.Parse or long.Parse, so a missing or non-numeric value throws
		// before either object is built.
		LitJson.JsonData activeUnitList = NetUtil.GetJsonArray( jdata, "activeUnitList" );
		if( activeUnitList != null )
		{
			//武器
			long weaponId = long.Parse( NetUtil.GetJsonString( activeUnitList[0], "weaponId", null ) );
			int weaponNo = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "mWeaponId", null ) );
			int weaponLv = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "weaponLevel", null ) );
			int weaponLvMax = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "weaponLevelMax", null ) );
			// weaponRank is optional. It stays 0 unless NetUtil.ChkJsonArray reports the key, and
			// int.TryParse also yields 0 when the text is not a number.
			int weaponRank	= 0 ;
			int weaponExp = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "weaponTotalExp", null ) );
			//キャラ
			int charaNo = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "mCharacterId", null ) );
			int charaLv = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "charaLevel", null ) );
			int charaExp = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "characterTotalExp", null ) );
			//パッシブスキル
			int passSkill1_1 = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "pSkill1Id", null ) );
			int passSkill1_2 = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "pSkill1Level", null ) );
			int passSkill2_1 = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "pSkill2Id", null ) );
			int passSkill2_2 = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "pSkill2Level", null ) );
			int passSkill3_1 = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "pSkill3Id", null ) );
			int passSkill3_2 = int.Parse( NetUtil.GetJsonString( activeUnitList[0], "pSkill3Level", null ) );

			//武器ランク
			if( NetUtil.ChkJsonArray( activeUnitList[0], "weaponRank" ) )
			{
			    int.TryParse( NetUtil.GetJsonString( activeUnitList[0], "weaponRank", null) , out weaponRank );
			}

			m_OwnerWeapon = new OwnerWeapon(-1);
			if( m_OwnerWeapon != null )
			{
				m_OwnerWeapon.WeaponId = weaponId;
				// The weapon is linked to no character (-1L), and Life, Atk, Def, MagAtk and
				// MagDef are set to 0 here instead of being taken from the response.
				m_OwnerWeapon.EquipCharaId = -1L;
				m_OwnerWeapon.WeaponNo = weaponNo;
				m_OwnerWeapon.Level = weaponLv;
				m_OwnerWeapon.LevelLimit = weaponLvMax;
				m_OwnerWeapon.Exp = weaponExp;
				m_OwnerWeapon.Life = 0;
				m_OwnerWeapon.Atk = 0;
				m_OwnerWeapon.Def = 0;
				m_OwnerWeapon.MagAtk = 0;
				m_OwnerWeapon.MagDef = 0;
				m_OwnerWeapon.PassSkill1_1 = passSkill1_1;
				m_OwnerWeapon.PassSkill1_2 = passSkill1_2;
				m_OwnerWeapon.PassSkill2_1 = passSkill2_1;
				m_OwnerWeapon.PassSkill2_2= passSkill2_2;
				m_OwnerWeapon.PassSkill3_1= passSkill3_1;
				m_OwnerWeapon.PassSkill3_2= passSkill3_2;
				m_OwnerWeapon.RankPoint = weaponRank;
				m_OwnerWeapon.FavoriteFg = false;
			}

			m_OwnerChara = new OwnerChara(-1);
			if( m_OwnerChara != null ){
				// Like the weapon, the character gets no equipped weapon link (-1L) and is not
				// marked favorite.
				m_OwnerChara.EquipWeaponId = -1L;
				m_OwnerChara.CharaNo = charaNo;
				m_OwnerChara.Level = charaLv;
				m_OwnerChara.Exp = charaExp;
				m_OwnerChara.FavoriteFg = false;
			}
		}
    }

	protected override void DoDidError( LitJson.JsonData jdata )
	{
	}

	protected override void DoDidFailure()
	{
	}

}
