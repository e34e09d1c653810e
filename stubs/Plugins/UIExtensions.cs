// Replaces the Unity UI Extensions components UICircle and TextPic: values are kept, nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// A circle graphic (the round gauge of the shot timer).
	/// </summary>
	public class UICircle : MaskableGraphic
	{
	}

	/// <summary>
	/// A Text that can hold links; a click on a link sends the link's name through onHrefClick.
	/// </summary>
	public class TextPic : Text
	{
		[Serializable]
		public class HrefClickEvent : UnityEvent<string> { }

		public HrefClickEvent onHrefClick = new HrefClickEvent();
	}
}
