/*
 * Holds a cost type and an integer amount, can derive a discounted copy, and gives display labels
 * for the free and not-available types.
 */
using UnityEngine;

[System.Serializable]
public class DCCost
{
    public DCCostType type;

    public int amount;

    /// <summary>
    /// Defaults to a zero amount of bucks.
    /// </summary>
    public DCCost()
    {
        type = DCCostType.bucks;
        amount = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DCCost"/> class.
    /// </summary>
    /// <param name="cType">Type of define cost.</param>
    /// <param name="amt">Cost amount.</param>
    public DCCost(DCCostType cType, int amt = 0)
    {
        type = cType;
        amount = amt;
        Debug.Log("amount>>>>>>>>>>>" + amount);
    }

    /// <summary>
    /// p is the discount fraction and the result rounds up, keeping the type. Example: amount 99, p
    /// 0.25 gives 99 × 0.75 = 74.25, ceiled to 75.
    /// </summary>
    public DCCost GetSaleCost(float p)
    {
        Debug.Log("Mathf.CeilToInt((float)amount * (1f - p)>>>>>" + Mathf.CeilToInt((float)amount * (1f - p)));
        return new DCCost(type, Mathf.CeilToInt((float)amount * (1f - p)));
    }

    /// <summary>
    /// Both overloads return a label only for free and notAvailable; every other type yields an
    /// empty string.
    /// </summary>
    public string ToString(string prefix = "", string postfix = "")
    {
        switch (type)
        {
            case DCCostType.free:
                return "Free";
            case DCCostType.notAvailable:
                return "Not available";
            default:
                return string.Empty;
        }
    }

    public string ToString(int limitCost, string prefix = "", string postfix = "")
    {
        switch (type)
        {
            case DCCostType.free:
                return "Free";
            case DCCostType.notAvailable:
                return "Not available";
            default:
                return string.Empty;
        }
    }
}
