using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// A FSM variable of type Rect.
	/// </summary>
	[Serializable]
	public class FsmRect : NamedVariable
	{
		[SerializeField]
		Rect value;

		public FsmRect()
		{
		}

		public FsmRect ( string name) : base(name)
		{
		}

		public FsmRect ( FsmRect source) : base(source)
		{
			// A null source leaves the value at its default. Rect is a struct, so the copy shares
			// nothing with the source.
			if(source == null)
				return;
			value = source.value;
		}

		/// <summary>
		/// The value (valType) stored by this variable.
		/// </summary>
		public Rect Value
		{
			get{ return value;}
			set{ this.value = value;}
		}

		/// <summary>
		/// Retrieves the type of variable.
		/// </summary>
		/// <returns>The type of variable.</returns>
		public override VariableType VariableType
		{ get { return VariableType.Rect; } }

		public override string ToString ()
		{
				return this.value.ToString();
		}
	}
}
