// A plain stand-in for the Unity engine: animation is blank. An Animation plays any clip name
// (a clip it has not been given lasts one second) and reports it; the frame loop advances time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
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
		internal static void AdvanceAll(float deltaTime)
		{
			s_All.RemoveAll(a => a.m_Destroyed);
			foreach (Animation a in s_All.ToArray())
			{
				if (!a.enabled || a.m_GameObject == null || a.m_GameObject.m_IsTemplate || !a.m_GameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.m_States.ToArray())
				{
					if (!s.enabled) continue;
					s.time += deltaTime * s.speed;
					if ((s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default) && (s.time >= s.length || s.time < 0f)) Halt(s);
				}
			}
		}
	}
}
