/*
 * Wraps a float whose Val setter stores the value and then passes it to OnValueChange subscribers;
 * writing the public val field directly skips that notice.
 */
using System;
using UnityEngine;

[Serializable]
public class DCEncryptFloat
{

	[SerializeField]
	public float val;

	[SerializeField]
	public float Val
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

  public event Action<float> OnValueChange
  {
    add { onValueChange += value; }
    remove { onValueChange -= value; }
  }

  private event Action<float> onValueChange;
}
