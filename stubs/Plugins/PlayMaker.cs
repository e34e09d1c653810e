// Replacement for the PlayMaker runtime that the game calls (PlayMakerFSM, Fsm, NamedVariable, VariableType, ActionCategory); the graphs stay scene content.
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

/// <summary>
/// A state machine component without its graph: a host or a test sets the active state (SetState) and
/// plays the graph's part; every event the game sends is recorded in SentEvents, in order.
/// </summary>
public class PlayMakerFSM : MonoBehaviour
{
	[SerializeField]
	Fsm fsm = new Fsm();

	/// <summary>Every event sent to this FSM, oldest first.</summary>
	public readonly List<string> SentEvents = new List<string>();

	public Fsm Fsm
	{
		get { return fsm; }
	}

	public string ActiveStateName
	{
		get { return fsm.ActiveStateName; }
	}

	public void SendEvent(string eventName)
	{
		SentEvents.Add(eventName);
		Debug.Log("[PlayMakerFSM] " + name + " <- " + eventName + " (in " + fsm.ActiveStateName + ")");
	}

	/// <summary>Enters a state, as the graph would on a transition.</summary>
	public void SetState(string stateName)
	{
		fsm.SetState(stateName);
	}
}

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// The state machine data: the active state and the one before the last change.
	/// </summary>
	[Serializable]
	public class Fsm
	{
		[SerializeField]
		string activeStateName = string.Empty;
		[SerializeField]
		string previousStateName = string.Empty;

		/// <summary>The template this machine belongs to, if any (set by FsmTemplate.OnEnable).</summary>
		public FsmTemplate UsedInTemplate;

		public string ActiveStateName
		{
			get { return activeStateName; }
		}

		public void SetState(string stateName)
		{
			previousStateName = activeStateName;
			activeStateName = stateName;
		}

		/// <summary>Returns to the state before the last change; that change is itself a change, so calling it twice swaps back.</summary>
		public void GotoPreviousState()
		{
			SetState(previousStateName);
		}
	}

	/// <summary>
	/// Base of the named FSM variables (FsmQuaternion, FsmRect).
	/// </summary>
	[Serializable]
	public abstract class NamedVariable
	{
		[SerializeField]
		string name;

		public NamedVariable()
		{
		}

		public NamedVariable(string name)
		{
			this.name = name;
		}

		/// <summary>Copies the name; a null source leaves it unset.</summary>
		public NamedVariable(NamedVariable source)
		{
			if(source == null)
				return;
			name = source.name;
		}

		public string Name
		{
			get { return name; }
		}

		public abstract VariableType VariableType { get; }
	}

	public enum VariableType
	{
		Quaternion,
		Rect
	}

	/// <summary>
	/// Action categories; src only names the type (ActionCategoryAttribute's enum overload).
	/// </summary>
	public enum ActionCategory
	{
	}
}
