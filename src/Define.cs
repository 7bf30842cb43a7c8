using UnityEngine;

public class Define
{
    public const string facebookurl = "https://www.facebook.com/";

    // The store page of this app.
    public static string reviewUrl { get { return "https://play.google.com/store/apps/details?id=" + Application.identifier; } }

    /// <summary>
    /// Gold needed to strengthen an item at the given grade.
    /// </summary>
    public static long GetStgNeedGold(ItemRecord _record, int _grade)
    {
        return _record.buy_cost * _grade;
    }

    /// <summary>
    /// Selling price of a strengthened item at the given grade.
    /// </summary>
    public static long GetStgSellCost(ItemRecord _record, int _grade)
    {
        return _record.sell_cost * _grade;
    }
}
