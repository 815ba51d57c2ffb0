/*
 * Adjusts the shared money and material counts on ComUser, keeping each between zero and its
 * maximum, and checks whether both counts cover a cost.
 */
using UnityEngine;

public class VillageMaterials
{
    private VillageMain m_Parent;

    public VillageMaterials(VillageMain parent)
    {
        this.m_Parent = parent;
    }

    /// <summary>
    /// Adds a signed amount, then clamps: with MoneyRest 90 and MoneyMax 100, adding 30 gives 100
    /// and adding -200 gives 0.
    /// </summary>
    public void SetMoneyPlus(int money)
    {
        global::ComUser.MoneyRest += money;
        if (global::ComUser.MoneyRest > global::ComUser.MoneyMax)
        {
            global::ComUser.MoneyRest = global::ComUser.MoneyMax;
        }
        if (global::ComUser.MoneyRest < 0)
        {
            global::ComUser.MoneyRest = 0;
        }
    }

    public void SetMaterialsPlus(int material)
    {
        global::ComUser.MaterialRest += material;
        if (global::ComUser.MaterialRest > global::ComUser.MaterialMax)
        {
            global::ComUser.MaterialRest = global::ComUser.MaterialMax;
        }
        if (global::ComUser.MaterialRest < 0)
        {
            global::ComUser.MaterialRest = 0;
        }
    }

    /// <summary>
    /// Only compares and deducts nothing; true needs both counts at least the given amounts.
    /// </summary>
    public bool ChkSatisfaction(int money, int material)
    {
        if (global::ComUser.MoneyRest < money)
        {
            return false;
        }
        if (global::ComUser.MaterialRest < material)
        {
            return false;
        }
        return true;
    }
}
