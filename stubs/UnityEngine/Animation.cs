// A plain stand-in for the Unity engine: animation is blank. An Animation plays any clip name
// (a clip it has not been given lasts one second) and reports it; the frame loop advances time,
// and a clip's animation events are sent as messages to the object's scripts as time passes them.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	// A message that a clip sends to the scripts of its object when its time passes the event's.
	public class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public class AnimationClip : Object
	{
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public float length { get; set; } = 1f;

		// The events in the order of their times.
		public AnimationEvent[] events { get { return m_Events.ToArray(); } }

		public void AddEvent(AnimationEvent evt)
		{
			int i = m_Events.FindIndex(e => e.time > evt.time);
			m_Events.Insert(i < 0 ? m_Events.Count : i, evt);
		}
	}

	public class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public float length { get { return clip.length; } }
		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		// Every Animation, for the frame loop to advance.
		static readonly List<Animation> s_All = new List<Animation>();

		readonly List<AnimationState> m_States = new List<AnimationState>();

		public Animation() { s_All.Add(this); }

		AnimationState State(string name, bool create)
		{
			if (name == null) return null;
			foreach (AnimationState s in m_States)
				if (s.name == name) return s;
			if (!create) return null;
			AnimationClip c = new AnimationClip();
			c.name = name;
			return AddState(c, name);
		}

		AnimationState AddState(AnimationClip aClip, string aName)
		{
			AnimationState s = new AnimationState();
			s.name = aName;
			s.clip = aClip;
			m_States.Add(s);
			return s;
		}

		internal void CopyStatesFrom(Animation src)
		{
			m_States.Clear();
			foreach (AnimationState o in src.m_States)
			{
				AnimationState s = AddState(o.clip, o.name);
				s.enabled = o.enabled;
				s.time = o.time;
				s.speed = o.speed;
				s.wrapMode = o.wrapMode;
			}
		}

		// Any clip name gives a state (a blank one-second clip when none was added).
		public AnimationState this[string name] { get { return State(name, true); } }

		// What a scene's clips carry, set by a .prefab placeholder: items "ClipName@Time:FunctionName"
		// (e.g. "CameraAnimateIn@1:OnAnimationComplete") add that event to the named clip.
		internal string[] clipEvents
		{
			set
			{
				foreach (string item in value)
				{
					int at = item.IndexOf('@');
					int colon = at < 0 ? -1 : item.IndexOf(':', at);
					float time;
					if (colon < 0 || !float.TryParse(item.Substring(at + 1, colon - at - 1), NumberStyles.Float, CultureInfo.InvariantCulture, out time))
					{
						Debug.LogError("Animation: clipEvents item '" + item + "' is not ClipName@Time:FunctionName");
						continue;
					}
					AnimationEvent e = new AnimationEvent();
					e.time = time;
					e.functionName = item.Substring(colon + 1);
					this[item.Substring(0, at)].clip.AddEvent(e);
				}
			}
		}

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		public void AddClip(AnimationClip aClip, string newName)
		{
			if (aClip == null) return;
			AnimationState s = State(newName, false);
			if (s != null) s.clip = aClip;
			else AddState(aClip, newName);
		}

		public bool isPlaying
		{
			get
			{
				foreach (AnimationState s in m_States) if (s.enabled) return true;
				return false;
			}
		}
		public bool IsPlaying(string name)
		{
			AnimationState s = State(name, false);
			return s != null && s.enabled;
		}

		// Plays the clip alone (from its start unless it is already playing).
		public bool Play(string animation)
		{
			AnimationState s = State(animation, true);
			foreach (AnimationState o in m_States)
				if (o != s) Halt(o);
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			return true;
		}
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		// Plays the clip alongside the others.
		public void Blend(string animation)
		{
			AnimationState s = State(animation, true);
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
		}

		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		public void Stop() { foreach (AnimationState s in m_States) Halt(s); }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }

		// Advances the playing clips of the running Animations; a clip that plays once stops at its end.
		// The events that a clip's time passed (from its time before, included, to its time now, or
		// to its end, included, where it stopped there) are sent after, so that they may play other clips.
		internal static void AdvanceAll(float deltaTime)
		{
			s_All.RemoveAll(a => a.m_Destroyed);
			foreach (Animation a in s_All.ToArray())
			{
				if (!a.enabled || a.m_GameObject == null || a.m_GameObject.m_IsTemplate || !a.m_GameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.m_States.FindAll(o => o.enabled))
				{
					if (!s.enabled || a.m_Destroyed) continue;
					float from = s.time;
					s.time += deltaTime * s.speed;
					float to = s.time;
					bool stopped = (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default) && (s.time >= s.length || s.time < 0f);
					if (stopped) Halt(s);
					a.SendEvents(s, from, to, stopped && to >= s.length);
				}
			}
		}

		// Each event once per pass: a looping clip's events recur every length.
		void SendEvents(AnimationState s, float aFrom, float aTo, bool aEnded)
		{
			float period = s.wrapMode == WrapMode.Loop && s.length > 0 ? s.length : 0f;
			foreach (AnimationEvent e in s.clip.events)
			{
				float t = e.time;
				if (period > 0 && t < aFrom) t += Mathf.Ceil((aFrom - t) / period) * period;
				for (; t >= aFrom && (t < aTo || (aEnded && t <= s.length)); t += period)
				{
					SendEvent(e, s.name);
					if (period <= 0) break;
				}
			}
		}

		// To every script of the object, as Unity sends an animation event.
		void SendEvent(AnimationEvent e, string aClipName)
		{
			bool received = false;
			foreach (Component c in m_GameObject.m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed && Messages.Send(c, e.functionName)) received = true;
			if (!received) Debug.LogError("AnimationEvent '" + e.functionName + "' on animation '" + aClipName + "' has no receiver!");
		}
	}
}
