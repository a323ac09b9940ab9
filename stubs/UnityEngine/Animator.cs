// Stand-in for the Unity engine's Animator: its parameters, and a few states in place of the
// controller asset. It plays no animation.
using System.Collections.Generic;

namespace UnityEngine {

	public struct AnimatorStateInfo {
		internal string name;
		public bool IsName(string name) { return this.name == name; }
	}

	public class StateMachineBehaviour {
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour {
		class State {
			public string name, parameter;
			public float length;
			public StateMachineBehaviour[] behaviours;
		}

		public float speed = 1;
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		HashSet<string> triggers = new HashSet<string>();
		List<State> states = new List<State>();
		State current;
		float state_time;

		internal override Component Copy() {
			Animator a = (Animator)base.Copy();
			a.floats = new Dictionary<string, float>(floats);
			a.bools = new Dictionary<string, bool>(bools);
			a.triggers = new HashSet<string>(triggers);
			a.current = null;
			return a;
		}

		/// <summary>
		/// The first state added is the default. A state is entered when its bool is true or its
		/// trigger is set (and consumed); it is left for the default when its bool turns false or,
		/// for a trigger, after length seconds.
		/// </summary>
		public void AddState(string name, string parameter, float length, params StateMachineBehaviour[] behaviours) {
			states.Add(new State { name = name, parameter = parameter, length = length, behaviours = behaviours });
		}

		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetTrigger(string name) { triggers.Add(name); }
		public void ResetTrigger(string name) { triggers.Remove(name); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
			return new AnimatorStateInfo { name = current == null ? null : current.name };
		}

		void Go(State s) {
			if (current != null)
				foreach (StateMachineBehaviour b in current.behaviours)
					b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
			current = s;
			state_time = 0;
			foreach (StateMachineBehaviour b in s.behaviours)
				b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
		}

		internal void Step() {
			if (states.Count == 0)
				return;
			if (current == null)
				Go(states[0]);
			// A trigger's state plays out; the default and bool states give way at once.
			bool is_bool = current != states[0] && bools.ContainsKey(current.parameter);
			State next = null;
			if (current == states[0] || is_bool)
				next = states.Find(s => s != current && s != states[0] && (bools.ContainsKey(s.parameter) ? bools[s.parameter] : triggers.Remove(s.parameter)));
			if (next != null)
				Go(next);
			else if (current != states[0] && (is_bool ? !bools[current.parameter] : state_time >= current.length))
				Go(states[0]);
			foreach (StateMachineBehaviour b in current.behaviours)
				b.OnStateUpdate(this, GetCurrentAnimatorStateInfo(0), 0);
			state_time += Time.deltaTime * speed;
		}
	}
}
