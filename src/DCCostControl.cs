/*
 * Binds a cost to a UI label and an optional type icon: assigning Cost or CostDouble stores the
 * value and rewrites the text and icon right away. Not-available shows "-", free hides the icon,
 * and any other type shows the amount plus a sprite fetched from SpriteProvider by the type's
 * name. The getters only return the stored object, so changing it afterwards does not refresh the
 * UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class DCCostControl : MonoBehaviour
{
  public Image costType;

  public Text amountText;

  //payItem 이 기본값보다 커질 경우에 축약해서 보여줄지 정의.
  public int shortingLimit;

  public string prefixString;

  private DCCost cost;

  private DCDoubleCost costDouble;

  public DCCost Cost
  {
    get
    {
      return cost;
    }
    set
    {
      cost = value;
      // The assigned cost must be non-null, as its type is read first.
      if (cost.type == DCCostType.notAvailable)
      {
        amountText.text = "-";
        if (costType != null)
        {
          costType.gameObject.SetActive(false);
        }
      }
      else if (cost.type == DCCostType.free)
      {
        // A free cost shows "FREE" only when it still carries a positive amount; a free cost of
        // zero leaves the label blank.
        if (cost.amount > 0)
        {
          amountText.text = "FREE";
        }
        else
        {
          amountText.text = string.Empty;
        }
        if (costType != null)
        {
          costType.gameObject.SetActive(false);
        }
      }
      else
      {

        // Abbreviation wins over prefixString: with shortingLimit 1000, amount 2500 goes through
        // intToSimple with no prefix, while amount 800 shows prefixString followed by "800". A
        // shortingLimit of zero or less turns abbreviation off.
        if (shortingLimit > 0 && cost.amount > shortingLimit)
        {
          amountText.text = DCUtility.intToSimple(cost.amount, true);
        }
        else if (string.IsNullOrEmpty(prefixString))
        {
          amountText.text = cost.amount.ToString();
        }
        else
        {
          amountText.text = prefixString + cost.amount.ToString();
        }
        if (costType != null)
        {
          costType.gameObject.SetActive(true);
          // The sprite is looked up by the enum member's name, so each shown cost type needs a
          // sprite of exactly that name.
          costType.sprite = SpriteProvider.Instance.GetSprite(cost.type.ToString());
          if (costType.preserveAspect == false)
          {
            costType.SetNativeSize();
          }
        }
      }
    }
  }

  public DCDoubleCost CostDouble
  {
    get
    {
      return costDouble;
    }
    set
    {
      costDouble = value;
      if (costDouble.type == DCCostType.notAvailable)
      {
        amountText.text = "-";
        if (costType != null)
        {
          costType.gameObject.SetActive(false);
        }
      }
      else if (costDouble.type == DCCostType.free)
      {
        // Unlike Cost, a free double cost always blanks the label whatever its amount.
        amountText.text = string.Empty;
        if (costType != null)
        {
          costType.gameObject.SetActive(false);
        }
      }
      else
      {

        // Both branches format with intToSimple; the limit only decides whether prefixString is
        // put in front.
        if (shortingLimit > 0 && costDouble.Amount > shortingLimit)
        {
          amountText.text = DCUtility.intToSimple(costDouble.Amount, true);
        }
        else
        {
          amountText.text = prefixString + DCUtility.intToSimple(costDouble.Amount, true);
        }
        if (costType != null)
        {
          costType.gameObject.SetActive(true);
          costType.sprite = SpriteProvider.Instance.GetSprite(costDouble.type.ToString());
          if (costType.preserveAspect == false)
          {
            costType.SetNativeSize();
          }
        }
      }
    }
  }
}
