/*
 * A button behaviour whose click action does nothing.
 */
using UnityEngine;

public class DCButtonToInitGame : DCButtonToAction
{
	public override void ButtonAct ()
	{
	}
}
