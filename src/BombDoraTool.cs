/*
 * Data types shared by the BombDora screens: catalog entries, product slots, and the work data
 * holding their lists together with slot and facility values. A helper turns a finish time into a
 * magic-stone cost. Numeric fields use -1 as their unset value.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;

//----------------------------------------------------------//
//	爆弾ドラ焼き   ツールデータ
//----------------------------------------------------------//
public class BombDoraTool
{
  //----------------------------------------------------------//
  //  可変表示データ
  //----------------------------------------------------------//
  public class CatalogItem
  {
    public long m_ItemId = -1;
    public string m_Name = null;
    public long m_SkillLevel = -1;
    public string m_InfoText = null;
    public long m_CreateTime = -1;
    public long m_UseMaterial = -1;
    public long m_Count = -1;
    public long m_ProductCount = -1;
    public long m_CountMax = -1;
    public long m_SpriteNo = -1;

    public CatalogItem()
    {
      m_ItemId = -1;
      m_SkillLevel = -1;
      m_CreateTime = -1;
      m_UseMaterial = -1;
      m_Count = -1;
      m_ProductCount = -1;
      m_CountMax = -1;
      m_Name = null;
      m_InfoText = null;
      m_SpriteNo = -1;
    }
  }


  public class ProductItem
  {
    public long m_SaveId = -1;
    public long m_ItemId = -1;
    public string m_Name = null;
    public long m_FixTime = -1;
    public string m_InfoText = null;
    public long m_SkillLevel = -1;
    public long m_CreateTime = -1;
    public long m_SpriteNo = -1;

    public bool m_PlayFixAnimation;//0.0.3

    public ProductItem()
    {
      m_SaveId = -1;
      m_ItemId = -1;
      m_Name = null;
      m_FixTime = -1;
      m_InfoText = null;
      m_SkillLevel = -1;
      m_CreateTime = -1;
      m_SpriteNo = -1;

      m_PlayFixAnimation = false;
    }

    /// <summary>
    /// Restores every field to its constructor value, so IsEmpty returns true afterwards.
    /// </summary>
    public void SetEmpty()
    {
      m_SaveId = -1;
      m_ItemId = -1;
      m_Name = null;
      m_FixTime = -1;
      m_InfoText = null;
      m_SkillLevel = -1;
      m_CreateTime = -1;
      m_SpriteNo = -1;

      m_PlayFixAnimation = false;
    }
    /// <summary>
    /// A slot counts as empty by m_SaveId alone: any negative id is empty whatever the other fields
    /// hold.
    /// </summary>
    public bool IsEmpty()
    {
      if( m_SaveId < 0 )
      {
        return true;
      }
      return false;
    }
  }


  //----------------------------------------------------------//
  //  ワークデータ
  //----------------------------------------------------------//
  public class BombDoraWorkData : ILayoutDataWorkData
  {
    public bool m_ViewFlag;

    public long m_Fac_Level = -1;

    public List<CatalogItem> m_CatalogList;
    public List<ProductItem> m_ProductList;
    /// <summary>
    /// Kept as a separate list from m_ProductList, with the same item type.
    /// </summary>
    public List<ProductItem> m_AutoFixList;//0.0.1

    public bool m_FirstOpen;

    public long m_SlotMax = -1;
    public long m_SystemSlotMax = -1;
    public long m_ProductNow = -1;
    public long m_MagicStone_SlotMaxUp = -1;

    public BombDoraWorkData()
    {
      m_ViewFlag = false;
      m_Fac_Level = -1;

      m_CatalogList = new List<CatalogItem>();
      m_ProductList = new List<ProductItem>();
      m_AutoFixList = new List<ProductItem>();//0.0.1
      m_SlotMax = -1;
      m_SystemSlotMax = -1;
      m_ProductNow = -1;
      m_MagicStone_SlotMaxUp = -1;

      // Starts true; nothing in these types sets it back to false.
      m_FirstOpen = true;
    }

    /// <summary>
    /// Resets only m_ViewFlag and the facility level, leaving the lists and slot values as they
    /// were. With no owned FAC_PL_SKILL facility, the level falls back to 1.
    /// </summary>
    public void Create()
    {
      m_ViewFlag = false;

      OwnerFac a_facility = ComUser.GetOwnerFacFromBuildType( eBuildType.FAC_PL_SKILL );
      if( a_facility != null )
      {
        m_Fac_Level = a_facility.Level;//設備Lv
      }
      else
      {
        m_Fac_Level = 1;//設備Lv
      }
    }

    public static long CalcMagicStoneCountFinish( long a_fix_time, ref long a_out_divtime )
    {
      // The out value is 99999999 unless both a_fix_time and the server clock are positive. In
      // that case it is the UtilClock.GetDateTimeDiv difference from the server clock to the fix
      // time.
      long td_divtime = 99999999;
      {

        long td_endtime = a_fix_time;
        long td_serverclock = ComUpdate.Instance.GetServerClockLong();
        if( 0 < td_serverclock && 0 < td_endtime )
        {
          td_divtime = UtilClock.GetDateTimeDiv( td_endtime, td_serverclock, false );
        }

      }
      a_out_divtime = td_divtime;

      long td_min = 0;
      {
        if( td_divtime >= 0 )
        {
          // td_min takes the pair of digits just above the lowest two: 12345 gives 123 % 100 = 23,
          // and the fallback 99999999 gives 999999 % 100 = 99. A negative difference keeps 0.
          td_min = ( td_divtime / 100 ) % 100;
        }
      }

      return VillageDefine.GetBombChargeNeedMagStone( (int)td_min );
    }
  }
}
