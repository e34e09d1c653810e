using System;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// A FSM variable of type Quaternion.
	/// </summary>
	[Serializable]
	public class FsmQuaternion : NamedVariable
	{
		[SerializeField]
		Quaternion value;
		public FsmQuaternion()
		{
		}

		public FsmQuaternion ( string name) : base(name)
		{
		}

		public FsmQuaternion ( FsmQuaternion source) : base(source)
		{
			// A null source leaves the value at its default. Quaternion is a struct, so assignment
			// copies it.
			if(source == null)
				return;
			value = source.value;
		}

		/// <summary>
		/// The value (valType) stored by this variable.
		/// </summary>
		public Quaternion Value
		{
			get{ return value;}
			set{ this.value = value;}
		}

		/// <summary>
		/// Retrieves the type of variable.
		/// </summary>
		/// <returns>The type of variable.</returns>
		public override VariableType VariableType
		{ get { return VariableType.Quaternion; } }

		public override string ToString ()
		{
				// Shows Euler angles in degrees rather than the raw quaternion components.
				return this.value.eulerAngles.ToString();
		}
	}
}
