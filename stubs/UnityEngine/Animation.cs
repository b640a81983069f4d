// A plain stand-in for the Unity engine: animation is blank. An Animation plays any clip name
// (a clip it has not been given lasts one second) and reports it; the frame loop advances time.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) { }
		public void AddEvent(AnimationEvent evt) { }
	}

	public class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
		public float floatParameter { get; set; }
		public int intParameter { get; set; }
		public string stringParameter { get; set; }
	}

	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }
		public Keyframe(float aTime, float aValue) : this()
		{
			time = aTime;
			value = aValue;
		}
	}

	// A curve through its keys, straight between them.
	public class AnimationCurve
	{
		public Keyframe[] keys { get; set; }
		public AnimationCurve(params Keyframe[] aKeys) { keys = aKeys ?? new Keyframe[0]; }
		public int length { get { return keys.Length; } }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
				{
					float span = keys[i].time - keys[i - 1].time;
					float f = span > 0 ? (t - keys[i - 1].time) / span : 1f;
					return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * f;
				}
			return keys[keys.Length - 1].value;
		}
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return Linear(timeStart, valueStart, timeEnd, valueEnd);
		}
	}

	public class AnimationState
	{
		internal Animation m_Owner;

		public string name { get; set; }
		public AnimationClip clip { get; internal set; }
		public bool enabled { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float weight { get; set; } = 1f;
		public int layer { get; set; }
		public WrapMode wrapMode { get; set; }
		public AnimationBlendMode blendMode { get; set; }
		public float length { get { return clip.length; } }
		public float normalizedSpeed
		{
			get { return length > 0 ? speed / length : 0f; }
			set { speed = value * length; }
		}
		public float normalizedTime
		{
			get { return length > 0 ? time / length : 0f; }
			set { time = value * length; }
		}
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }
		public void RemoveMixingTransform(Transform mix) { }
	}

	public class Animation : Behaviour, IEnumerable
	{
		// Every Animation, for the frame loop to advance.
		static readonly List<Animation> s_All = new List<Animation>();

		readonly List<AnimationState> m_States = new List<AnimationState>();

		public Animation() { lock (s_All) s_All.Add(this); }

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool animatePhysics { get; set; }
		public bool animateOnlyIfVisible { get; set; } = true;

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
			s.m_Owner = this;
			s.name = aName;
			s.clip = aClip;
			s.wrapMode = aClip.wrapMode != WrapMode.Default ? aClip.wrapMode : wrapMode;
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
				s.weight = o.weight;
				s.layer = o.layer;
				s.wrapMode = o.wrapMode;
				s.blendMode = o.blendMode;
			}
		}

		// Any clip name gives a state (a blank one-second clip when none was added).
		public AnimationState this[string name] { get { return State(name, true); } }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
		public int GetClipCount() { return m_States.Count; }

		public void AddClip(AnimationClip aClip, string newName)
		{
			if (aClip == null) return;
			AnimationState s = State(newName, false);
			if (s != null) s.clip = aClip;
			else AddState(aClip, newName);
		}
		public void AddClip(AnimationClip aClip, string newName, int firstFrame, int lastFrame) { AddClip(aClip, newName); }
		public void AddClip(AnimationClip aClip, string newName, int firstFrame, int lastFrame, bool addLoopFrame) { AddClip(aClip, newName); }
		public void RemoveClip(string clipName) { m_States.RemoveAll(s => s.name == clipName); }
		public void RemoveClip(AnimationClip aClip) { m_States.RemoveAll(s => s.clip == aClip); }
		public AnimationClip GetClip(string name)
		{
			AnimationState s = State(name, false);
			return s == null ? null : s.clip;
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

		public bool Play() { return clip != null ? Play(clip.name) : m_States.Count > 0 && Play(m_States[0].name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = State(animation, true);
			foreach (AnimationState o in m_States)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) Halt(o);
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.weight = 1f;
			return true;
		}
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = State(animation, true);
			if (!s.enabled) s.time = 0f;
			s.enabled = true;
			s.weight = targetWeight;
		}
		public AnimationState PlayQueued(string animation) { Play(animation); return State(animation, true); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation, true); }
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { Play(animation, mode); return State(animation, true); }
		public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation); }

		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		public void Stop() { foreach (AnimationState s in m_States) Halt(s); }
		public void Stop(string name)
		{
			AnimationState s = State(name, false);
			if (s != null) Halt(s);
		}
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0f; }
		public void Rewind(string name)
		{
			AnimationState s = State(name, false);
			if (s != null) s.time = 0f;
		}
		public void Sample() { }
		public void SyncLayer(int layer) { }

		// Advances the playing clips of the running Animations; a clip that plays once stops at its end.
		internal static void AdvanceAll(float deltaTime)
		{
			Animation[] all;
			lock (s_All)
			{
				s_All.RemoveAll(a => a.m_Destroyed);
				all = s_All.ToArray();
			}
			foreach (Animation a in all)
			{
				if (!a.enabled || a.m_GameObject == null || a.m_GameObject.m_IsTemplate || !a.m_GameObject.activeInHierarchy) continue;
				foreach (AnimationState s in a.m_States.ToArray())
				{
					if (!s.enabled) continue;
					s.time += deltaTime * s.speed;
					WrapMode w = s.wrapMode;
					if ((w == WrapMode.Once || w == WrapMode.Default) && (s.time >= s.length || s.time < 0f)) Halt(s);
				}
			}
		}
	}

	public class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public void Play(string stateName) { }
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetFloat(string name, float value) { }
		public void SetInteger(string name, int value) { }
	}
}
