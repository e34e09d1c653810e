/*
 * Wraps an int whose Val setter stores the value and then passes it to OnValueChange subscribers;
 * writing the public val field directly skips that notice.
 */
using System;
using UnityEngine;

[Serializable]
public class DCEncryptInt
{

	[SerializeField]
	public int val;

  [SerializeField]
  public int Val
  {
    get
    {
      return val;
    }
    set
    {
      val = value;
      if (onValueChange != null)
      {
        onValueChange(Val);
      }
    }
  }
  
  public event Action<int> OnValueChange
  {
    add { onValueChange += value; }
    remove { onValueChange -= value; }
  }
  
  private event Action<int> onValueChange;
}
