// Stand-in for PlayMaker (HutongGames.PlayMaker): a small state machine runtime; states hold actions, events follow transitions.
using System;
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Only six categories are defined here, while PlayMaker's ActionCategory has many more, such
	/// as Animation, Audio and Logic.
	/// </summary>
	public enum ActionCategory { GUI, GUIControl, Vector3, Color, Physics, Camera }
	public enum UIHint { None, Variable }
	public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public ActionCategoryAttribute(ActionCategory category) { Category = category; }
		public ActionCategory Category { get; }
	}
	public sealed class TooltipAttribute : Attribute
	{
		public TooltipAttribute(string text) { Text = text; }
		public string Text { get; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHintAttribute(UIHint hint) { Hint = hint; }
		public UIHint Hint { get; }
	}
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CheckForComponentAttribute : Attribute
	{
		public CheckForComponentAttribute(Type type) { Type = type; }
		public Type Type { get; }
	}

	// Variables are shared by reference: actions holding the same object see the same value.
	public abstract class NamedVariable
	{
		public string Name = "";
		public bool UseVariable { get; set; }
	}
	public class FsmFloat : NamedVariable
	{
		public float Value { get; set; }
		public static implicit operator FsmFloat(float value) => new FsmFloat { Value = value };
	}
	public class FsmBool : NamedVariable
	{
		public bool Value { get; set; }
		public static implicit operator FsmBool(bool value) => new FsmBool { Value = value };
	}
	public class FsmString : NamedVariable
	{
		public string Value { get; set; } = "";
		public static implicit operator FsmString(string value) => new FsmString { Value = value };
	}
	public class FsmVector3 : NamedVariable
	{
		public Vector3 Value { get; set; }
		public static implicit operator FsmVector3(Vector3 value) => new FsmVector3 { Value = value };
	}
	public class FsmGameObject : NamedVariable
	{
		public GameObject Value { get; set; }
		public static implicit operator FsmGameObject(GameObject value) => new FsmGameObject { Value = value };
	}
	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption = OwnerDefaultOption.SpecifyGameObject;
		public FsmGameObject GameObject = new FsmGameObject();
	}

	public class FsmEvent
	{
		public static readonly FsmEvent Finished = new FsmEvent("FINISHED");
		public FsmEvent(string name) { Name = name; }
		public string Name { get; }
	}
	public class FsmTransition
	{
		public FsmEvent FsmEvent;
		public string ToState;
	}
	public class FsmState
	{
		public FsmState(string name) { Name = name; }
		public string Name { get; }
		public FsmStateAction[] Actions = new FsmStateAction[0];
		public FsmTransition[] Transitions = new FsmTransition[0];
	}

	public abstract class FsmStateAction
	{
		public Fsm Fsm { get; internal set; }
		public GameObject Owner => Fsm?.GameObject;
		public bool Finished { get; private set; }
		internal void Begin(Fsm fsm) { Fsm = fsm; Finished = false; }
		public void Finish() { Finished = true; }
		public virtual void Reset() { }
		public virtual void OnEnter() { }
		public virtual void OnUpdate() { }
		public virtual void OnExit() { }
		public virtual void OnGUI() { }
	}

	public class Fsm
	{
		public string Name = "FSM";
		public bool RestartOnEnable = true;
		public string StartState;
		public FsmState[] States = new FsmState[0];
		public GameObject GameObject { get; internal set; }
		public FsmState ActiveState { get; private set; }
		public string ActiveStateName => ActiveState?.Name;

		public FsmState GetState(string stateName) => States.FirstOrDefault(s => s.Name == stateName);
		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault) => ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? GameObject : ownerDefault.GameObject.Value;

		// Follows the active state's transition for the event, if it has one.
		public void Event(FsmEvent fsmEvent)
		{
			FsmState state = ActiveState;
			if (fsmEvent == null || state == null) return;
			FsmTransition t = state.Transitions.FirstOrDefault(x => x.FsmEvent != null && x.FsmEvent.Name == fsmEvent.Name);
			if (t == null) return;
			FsmState to = GetState(t.ToState);
			if (to == null) Debug.LogError($"{Name}: no state '{t.ToState}' for event {fsmEvent.Name}");
			Exit();
			Enter(to);
		}

		internal void Start(GameObject owner)
		{
			GameObject = owner;
			Exit();
			Enter(GetState(StartState) ?? States.FirstOrDefault());
		}

		internal void Exit()
		{
			FsmState state = ActiveState;
			ActiveState = null;
			if (state != null) foreach (FsmStateAction a in state.Actions) a.OnExit();
		}

		void Enter(FsmState state)
		{
			ActiveState = state;
			if (state == null) return;
			foreach (FsmStateAction a in state.Actions) a.Begin(this);
			foreach (FsmStateAction a in state.Actions)
			{
				a.OnEnter();
				if (ActiveState != state) return;
			}
			CheckFinished(state);
		}

		internal void Update()
		{
			FsmState state = ActiveState;
			if (state == null) return;
			foreach (FsmStateAction a in state.Actions)
			{
				if (!a.Finished) a.OnUpdate();
				if (ActiveState != state) return;
			}
			CheckFinished(state);
		}

		internal void OnGUI()
		{
			if (ActiveState != null) foreach (FsmStateAction a in ActiveState.Actions) a.OnGUI();
		}

		// A state whose actions have all finished sends FINISHED.
		void CheckFinished(FsmState state)
		{
			if (ActiveState == state && state.Actions.All(a => a.Finished)) Event(FsmEvent.Finished);
		}
	}
}

// The component that runs one Fsm on its GameObject.
public class PlayMakerFSM : MonoBehaviour
{
	[SerializeField] HutongGames.PlayMaker.Fsm fsm = new HutongGames.PlayMaker.Fsm();
	bool started;

	public HutongGames.PlayMaker.Fsm Fsm => fsm;

	void Start() { started = true; fsm.Start(gameObject); }
	void OnEnable() { if (started && fsm.RestartOnEnable) fsm.Start(gameObject); }
	void OnDisable() { if (fsm.RestartOnEnable) fsm.Exit(); }
	void Update() => fsm.Update();
	void OnGUI() => fsm.OnGUI();
}
