// The engine stand-in's frame loop, which the host (and the tests) drive: a plain stand-in for
// Unity's player loop. One RunFrame is one frame of virtual time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static bool s_InFrame;

		// One frame: time, input, Start, FixedUpdate steps, Update, Invoke, coroutines, animation time,
		// LateUpdate, OnGUI, then the deferred destroys and a pending level load.
		public static void RunFrame()
		{
			if (s_InFrame) throw new InvalidOperationException("RunFrame called from inside a frame");
			s_InFrame = true;
			try
			{
				Time.BeginFrame();
				Input.BeginFrame();
				RunStarts();

				while (Time.NextFixedStep())
				{
					try { ForEachRunning("FixedUpdate"); }
					finally { Time.EndFixedStep(); }
				}

				RunStarts();
				ForEachRunning("Update");
				foreach (MonoBehaviour b in Snapshot())
					if (!Object.IsNull(b)) b.RunInvocations();
				RunCoroutines();
				Animation.AdvanceAll(Time.deltaTime);
				ForEachRunning("LateUpdate");

				GUI.BeginFrame();
				ForEachRunning("OnGUI");
				GUI.EndFrame();

				Lifecycle.ProcessDestroys();
				Application.ProcessPendingLoad();
			}
			finally
			{
				s_InFrame = false;
			}
		}

		// For tests: destroys every object (kept ones too) and resets Time, Input, GUI, the
		// pending level and the level hook. The PlayerPrefs file is left as it is.
		public static void Reset()
		{
			s_InFrame = false;
			Lifecycle.DestroyEverything();
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Application.Reset();
		}

		// Sends OnApplicationPause(paused) to every running behaviour, as a phone's pause or resume does.
		public static void SendApplicationPause(bool paused) { ForEachActive("OnApplicationPause", paused); }

		// Sends OnApplicationFocus(focused) to every running behaviour.
		public static void SendApplicationFocus(bool focused) { ForEachActive("OnApplicationFocus", focused); }

		internal static MonoBehaviour[] Snapshot() { return Lifecycle.s_Behaviours.ToArray(); }

		static bool IsRunning(MonoBehaviour b)
		{
			return !Object.IsNull(b) && b.m_Enabled && b.m_Awoken && b.m_GameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour b in Snapshot())
			{
				if (!IsRunning(b) || b.m_Started) continue;
				b.m_Started = true;
				Messages.Send(b, "Start");
			}
		}

		static void ForEachRunning(string message)
		{
			foreach (MonoBehaviour b in Snapshot())
			{
				if (!IsRunning(b) || !b.m_Started) continue;
				if (!Messages.Has(b.GetType(), message)) continue;
				Messages.Send(b, message);
			}
		}

		static void ForEachActive(string message, object arg)
		{
			foreach (MonoBehaviour b in Snapshot())
			{
				if (Object.IsNull(b) || !b.m_Awoken || !b.m_GameObject.activeInHierarchy) continue;
				Messages.Send(b, message, arg, true);
			}
		}

		static void RunCoroutines()
		{
			foreach (MonoBehaviour b in Snapshot())
			{
				if (Object.IsNull(b) || b.m_Coroutines.Count == 0) continue;
				foreach (Coroutine c in b.m_Coroutines.ToArray())
				{
					if (Object.IsNull(b)) break;
					if (c.IsReady()) c.Advance();
				}
			}
		}
	}
}
