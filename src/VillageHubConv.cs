/*
 * Maps hub menu values to village scene values by matching enum member names, and converts hub
 * values through that table. A hub value whose name has no counterpart falls back to NONE. Setup
 * has to run before ConvHubToVil, because Reset leaves the table null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 村で使うHUB変換クラス.
/// </summary>
public static class VillageHubConv {

    static Dictionary<eHubMenuType,VillageMain.eVilScene> m_Dictionary;

    public static bool m_InitFg = false;

    /// <summary>
    /// セットアップ.
    /// </summary>
    public static void Setup()
    {
        m_Dictionary = new Dictionary<eHubMenuType, VillageMain.eVilScene>();

        string[] names = Enum.GetNames(typeof(eHubMenuType));

        foreach (string name in names)
        {
            // Only names defined in both enums get an entry, so the two enums are linked purely by
            // member name.
            if (Enum.IsDefined(typeof(VillageMain.eVilScene), name))
            {
                eHubMenuType conv_src_val = (eHubMenuType)Enum.Parse(typeof(eHubMenuType), name);
                // The indexer is used rather than Add, so when several hub names share one value
                // the last one parsed overwrites the earlier ones instead of throwing.
                m_Dictionary[conv_src_val] = (VillageMain.eVilScene)Enum.Parse(typeof(VillageMain.eVilScene), name);
            }
        }
    }

    /// <summary>
    /// リセット.
    /// </summary>
    public static void Reset()
    {
        if (m_Dictionary != null)
        {
            m_Dictionary.Clear();
        }

        m_Dictionary = null;
    }

    public static VillageMain.eVilScene ConvHubToVil(eHubMenuType hub)
    {
        VillageMain.eVilScene ret;
        // Hub values left out of the table fall through to ConvNotMatch.
        if (m_Dictionary.TryGetValue(hub,out ret) == false){
            ret = ConvNotMatch(hub);
        }
        return ret;
    }

    /// <summary>
    /// 定義されていなかった時の変換値.
    /// </summary>
    /// <param name="hub"></param>
    /// <returns></returns>
    private static VillageMain.eVilScene ConvNotMatch(eHubMenuType hub)
    {
        return VillageMain.eVilScene.NONE;
    }
}
