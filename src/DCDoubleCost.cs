/*
 * Stores a cost amount as a string and reads or writes it as a double through Amount.
 */
using UnityEngine;
using System;

[System.Serializable]
public class DCDoubleCost
{
    public DCCostType type;

    public string amountS;

    public double addBase;

    public double powBase;

    public double maxAmount;

    public DCDoubleCost(DCCostType cType, double amt = 0)
    {
        type = cType;
        amountS = amt.ToString();
    }

    public double Amount
    {
      get
      {
        // If amountS does not parse (null, empty or not numeric), the getter logs and returns 0
        // instead of throwing.
        double amt = 0;
        try
        {
          amt = double.Parse(amountS);
          return amt;
        }
        catch
        {
          Debug.Log("string is not double type");
          return amt;
        }
      }
      set
      {
        amountS = value.ToString();
      }
    }
}
