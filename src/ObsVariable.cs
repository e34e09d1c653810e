/*
 * Four value structs, for int and float, with and without clamping, that call their handlers with
 * the stored value every time VAL is set, even when the value is unchanged. OnAction only
 * subscribes, while JustAction subscribes and also calls the new handler at once with the current
 * value. Because these are structs, each copy keeps its own value and its own handler list, so
 * handlers added through one copy are not called by another.
 */
using UnityEngine;
using System;

public struct ObsInt
{
	private int val;
	public int VAL
	{
		get{
			return val;
		}

		set{
			val = value;
			doAction();
		}
	}

	event Action<int> onAction;
	
	public event Action<int> OnAction{
		add{
			onAction += value;
		}
		remove{
			onAction -= value;
		}
	}
	
	public event Action<int> JustAction{
		add{
			onAction += value;
			value(val);
		}
		remove{
			onAction -= value;
		}
	}

	/// <summary>
	/// Public so that callers can notify the handlers again without setting a value.
	/// </summary>
	public void doAction()
	{
		if(onAction != null)
		{
			onAction(val);
		}
	}
}

public struct ObsIntRange
{
	int val;
	public int lowLimit;
	public int highLimit;

	public int VAL
	{
		get{
			return val;
		}

		// The value is clamped after it is stored: with limits 0 and 10, setting 15 stores 10. A
		// default struct has both limits at 0, so every set stores 0.
		set{
			val = value;
			if(val < lowLimit)
			{
				val = lowLimit;
			}else if(val > highLimit)
			{
				val = highLimit;
			}
			doAction();
		}
	}
	
	event Action<int> onAction;
	
	public event Action<int> OnAction{
		add{
			onAction += value;
		}
		remove{
			onAction -= value;
		}
	}
	
	public event Action<int> JustAction{
		add{
			onAction += value;
			value(val);
		}
		remove{
			onAction -= value;
		}
	}   
	 
	public void doAction()
	{
		if(onAction != null)
		{
			onAction(val);
		}
	}
}

public struct ObsFloat
{
	private float val;
	public float VAL
	{
		get{
			return val;
		}
		
		set{
			val = value;
			doAction();
		}
	}
	
	event Action<float> onAction;

	public event Action<float> OnAction{
		add{
			onAction += value;
		}
		remove{
			onAction -= value;
		}
	}
	
	public event Action<float> JustAction{
		add{
			onAction += value;
			value(val);
		}
		remove{
			onAction -= value;
		}
	}
	
	public void doAction()
	{
		if(onAction != null)
		{
			onAction(val);
		}
	}
}

public struct ObsFloatRange
{
	private float val;
	public float lowLimit;
	public float highLimit;

	public float VAL
	{
		get{
			return val;
		}
		set{
			val = value;
			if(val < lowLimit)
			{
				val = lowLimit;
			}
			else if(val > highLimit)
			{
				val = highLimit;
			}
			doAction();
		}
	}
	
	event Action<float> onAction;
	
	public event Action<float> OnAction{
		add{
			onAction += value;
		}
		remove{
			onAction -= value;
		}
	}
	
	public event Action<float> JustAction{
		add{
			onAction += value;
			value(val);
		}
		remove{
			onAction -= value;
		}
	}
	
	public void doAction()
	{
		if(onAction != null)
		{
			onAction(val);
		}
	}
}
