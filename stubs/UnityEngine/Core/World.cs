// Stand-in of the engine's player loop and object registry: Awake/OnEnable/Start/Update/FixedUpdate (with the lasting contacts' Stay)/LateUpdate/OnGUI/OnDisable/OnDestroy, Invoke, coroutines, end-of-frame Destroy and level loads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class World
	{
		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
			public bool cancelled;
		}

		enum Phase { Fixed, Update }

		static readonly List<GameObject> s_Objects = new List<GameObject>();
		static readonly List<Component> s_Components = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> s_PendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly List<Invocation> s_Invokes = new List<Invocation>();
		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		static bool s_Building;
		static int s_PendingLoad = -1;
		static int s_FixedSteps;

		internal static int s_LoadedLevel;
		internal static string s_LoadedLevelName = "";
		internal static bool s_QuitRequested;

		internal static void Reset()
		{
			// The world ends as a quitting game does: its objects get OnDisable and OnDestroy.
			foreach (GameObject root in Roots())
				DestroyNow(root);
			foreach (GameObject go in s_Objects) go.m_Destroyed = true;
			foreach (Component c in s_Components) c.m_Destroyed = true;
			s_Objects.Clear();
			s_Components.Clear();
			s_PendingDestroy.Clear();
			s_Invokes.Clear();
			foreach (Coroutine co in s_Coroutines) co.m_Done = true;
			s_Coroutines.Clear();
			s_Scenes.Clear();
			s_Building = false;
			s_PendingLoad = -1;
			s_FixedSteps = 0;
			s_LoadedLevel = 0;
			s_LoadedLevelName = "";
			s_QuitRequested = false;
		}

		// ---- registry ----

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		internal static void Register(Component c) { s_Components.Add(c); }
		internal static void Unregister(Component c) { s_Components.Remove(c); }

		internal static List<GameObject> LiveObjects() { return s_Objects; }

		internal static List<GameObject> Roots()
		{
			List<GameObject> roots = new List<GameObject>();
			foreach (GameObject go in s_Objects)
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null) roots.Add(go);
			return roots;
		}

		internal static IEnumerable<Object> FindActive(Type type)
		{
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in s_Objects.ToArray())
					if (!go.m_Destroyed && go.activeInHierarchy) yield return go;
				yield break;
			}
			foreach (Component c in s_Components.ToArray())
				if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy) yield return c;
		}

		// A name, or a path "a/b/c" (leading "/" = from a root) matched against the object's ancestors.
		internal static GameObject FindByPath(string path, bool includeInactive)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path[0] == '/';
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || go.m_Name != parts[parts.Length - 1]) continue;
				if (!includeInactive && !go.activeInHierarchy) continue;
				Transform t = go.m_Transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.m_Parent;
					ok = t != null && t.m_GameObject.m_Name == parts[i];
				}
				if (ok && rooted && t.m_Parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}

		// ---- activation ----

		internal static void OnActiveChanged(GameObject go, bool nowActive)
		{
			if (nowActive) Activate(go);
			else Deactivate(go);
		}

		internal static void Activate(GameObject go)
		{
			if (s_Building || go.m_Destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is Behaviour b) ActivateBehaviour(b);
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				Activate(child.m_GameObject);
		}

		static void ActivateBehaviour(Behaviour b)
		{
			if (b.m_Destroyed || !b.m_GameObject.activeInHierarchy) return;
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Messages.Call(b, "Awake");
			}
			if (b.m_Enabled && !b.m_EnableSent && !b.m_Destroyed && b.m_GameObject.activeInHierarchy)
			{
				b.m_EnableSent = true;
				Messages.Call(b, "OnEnable");
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c is Behaviour b && b.m_EnableSent)
				{
					b.m_EnableSent = false;
					Messages.Call(b, "OnDisable");
				}
				if (c is MonoBehaviour mb) StopCoroutines(mb, null);
			}
			foreach (Transform child in go.m_Transform.m_Children.ToArray())
				if (child.m_GameObject.m_ActiveSelf) Deactivate(child.m_GameObject);
		}

		internal static void OnBehaviourEnabledChanged(Behaviour b)
		{
			if (!b.m_Awoken || b.m_Destroyed || b.m_GameObject == null || !b.m_GameObject.activeInHierarchy) return;
			if (b.m_Enabled && !b.m_EnableSent)
			{
				b.m_EnableSent = true;
				Messages.Call(b, "OnEnable");
			}
			else if (!b.m_Enabled && b.m_EnableSent)
			{
				b.m_EnableSent = false;
				Messages.Call(b, "OnDisable");
			}
		}

		internal static void OnComponentAdded(Component c)
		{
			if (!s_Building && c is Behaviour b) ActivateBehaviour(b);
		}

		// After a scene builder: Awake/OnEnable in creation order for what is active and not yet awake.
		static void FlushDeferred()
		{
			foreach (Component c in s_Components.ToArray())
				if (c is Behaviour b && !b.m_Awoken) ActivateBehaviour(b);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_PendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + Math.Max(0f, delay)));
		}

		static void ProcessDestroys()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
					if (s_PendingDestroy[i].Value <= Time.s_Time)
					{
						due.Insert(0, s_PendingDestroy[i].Key);
						s_PendingDestroy.RemoveAt(i);
					}
				if (due.Count == 0) break;
				foreach (Object o in due) DestroyNow(o);
			}
			Compact();
		}

		static void Compact()
		{
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Components.RemoveAll(c => c.m_Destroyed);
			s_Invokes.RemoveAll(i => i.cancelled || i.owner.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Component c) DestroyComponent(c);
			else obj.m_Destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			if (go.activeInHierarchy) Deactivate(go);
			List<GameObject> all = new List<GameObject>();
			go.CollectObjects(all);
			foreach (GameObject g in all)
				foreach (Component c in g.m_Components.ToArray())
					if (c is Behaviour b && b.m_Awoken && !b.m_Destroyed)
						Messages.Call(b, "OnDestroy");
			Transform t = go.m_Transform;
			if (t.m_Parent != null)
			{
				t.m_Parent.m_Children.Remove(t);
				t.m_Parent = null;
			}
			foreach (GameObject g in all)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Components)
				{
					c.m_Destroyed = true;
					if (c is MonoBehaviour mb) ForgetScripts(mb);
				}
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is Transform)
			{
				Debug.LogError("Destroying the transform component is not allowed. Destroy the GameObject instead.");
				return;
			}
			if (c is Behaviour b)
			{
				if (b.m_EnableSent)
				{
					b.m_EnableSent = false;
					Messages.Call(b, "OnDisable");
				}
				if (b.m_Awoken) Messages.Call(b, "OnDestroy");
			}
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb) ForgetScripts(mb);
			if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
		}

		static void ForgetScripts(MonoBehaviour mb)
		{
			StopCoroutines(mb, null);
			CancelInvokes(mb);
		}

		// ---- Invoke ----

		static double Now { get { return Time.s_InFixedStep ? Time.s_FixedTime : Time.s_Time; } }

		internal static void AddInvoke(MonoBehaviour mb, string method, float delay)
		{
			Invocation inv = new Invocation();
			inv.owner = mb;
			inv.method = method;
			inv.time = Now + Math.Max(0f, delay);
			s_Invokes.Add(inv);
		}

		static void CancelInvokes(MonoBehaviour mb)
		{
			foreach (Invocation inv in s_Invokes)
				if (inv.owner == (object)mb) inv.cancelled = true;
		}

		static void ProcessInvokes()
		{
			foreach (Invocation inv in s_Invokes.ToArray())
			{
				if (inv.cancelled || inv.owner.m_Destroyed || inv.time > Time.s_Time) continue;
				inv.cancelled = true;
				if (!Messages.CallByName(inv.owner, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
			s_Invokes.RemoveAll(i => i.cancelled);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = mb;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		// All of mb's coroutines (routine null) or that one.
		internal static void StopCoroutines(MonoBehaviour mb, Coroutine routine)
		{
			foreach (Coroutine co in s_Coroutines)
				if (co.m_Owner == (object)mb && (routine == null || co == routine))
					co.m_Done = true;
		}

		static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					co.m_Done = true;
					return;
				}
				if (co.m_Done) return;
				if (!moved)
				{
					co.m_Stack.Pop();
					if (co.m_Stack.Count == 0)
					{
						co.m_Done = true;
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					co.m_Stack.Push(nested);
					continue;
				}
				co.m_Wait = y;
				co.m_WaitFrame = Time.s_FrameCount;
				co.m_WaitFixedStep = s_FixedSteps;
				if (y is WaitForSeconds w) co.m_WaitUntil = Now + w.m_Seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co.m_Wait;
			switch (phase)
			{
				case Phase.Fixed:
					return w is WaitForFixedUpdate && s_FixedSteps > co.m_WaitFixedStep;
				default:
					if (w is WaitForFixedUpdate) return false;
					if (Time.s_FrameCount <= co.m_WaitFrame) return false;
					if (w is WaitForSeconds) return Time.s_Time >= co.m_WaitUntil;
					if (w is Coroutine other) return other.m_Done;
					return true;
			}
		}

		static void ResumeCoroutines(Phase phase)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) continue;
				if (co.m_Owner.m_Destroyed)
				{
					co.m_Done = true;
					continue;
				}
				if (!Ready(co, phase)) continue;
				co.m_Wait = null;
				Advance(co);
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// ---- frame loop ----

		static bool Runs(Behaviour b)
		{
			return !b.m_Destroyed && b.m_Enabled && b.m_Awoken && b.m_GameObject.activeInHierarchy;
		}

		static void RunStarts()
		{
			foreach (Component c in s_Components.ToArray())
				if (c is Behaviour b && !b.m_Started && Runs(b))
				{
					b.m_Started = true;
					Messages.Call(b, "Start");
				}
		}

		static void Broadcast(string message)
		{
			foreach (Component c in s_Components.ToArray())
				if (c is Behaviour b && b.m_Started && Runs(b) && Messages.Has(b, message))
					Messages.Call(b, message);
		}

		internal static void Step(float frameTime)
		{
			Time.s_FrameCount++;
			Time.s_UnscaledDeltaTime = frameTime;
			Time.s_UnscaledTime += frameTime;
			// Frame time is scaled with no upper limit. Unity also caps deltaTime at
			// Time.maximumDeltaTime, so a long frame gives a larger deltaTime here.
			Time.s_DeltaTime = frameTime * Time.timeScale;
			Time.s_Time += Time.s_DeltaTime;
			Input.BeginFrame();

			RunStarts();
			double fixedStep = Time.fixedDeltaTime;
			// This runs as many fixed steps as the scaled clock has passed, with no limit. Unity
			// stops a frame's fixed steps at Time.maximumDeltaTime, so after a long frame more
			// FixedUpdate calls can run here than in Unity.
			while (Time.s_FixedTime + fixedStep <= Time.s_Time + 1E-9)
			{
				Time.s_FixedTime += fixedStep;
				s_FixedSteps++;
				Time.s_InFixedStep = true;
				try
				{
					Broadcast("FixedUpdate");
					EngineHost.StayContacts();
					ResumeCoroutines(Phase.Fixed);
				}
				finally
				{
					Time.s_InFixedStep = false;
				}
				RunStarts();
			}

			Broadcast("Update");
			ProcessInvokes();
			ResumeCoroutines(Phase.Update);
			Broadcast("LateUpdate");
			// OnGUI is sent once per frame, after LateUpdate. Unity calls OnGUI several times per
			// frame, once for each GUI event such as layout, repaint and input.
			Broadcast("OnGUI");

			ProcessDestroys();
			if (s_PendingLoad >= 0)
			{
				int index = s_PendingLoad;
				s_PendingLoad = -1;
				LoadNow(index);
			}
		}

		// ---- scenes ----

		internal static void RegisterScene(string name, Action build)
		{
			s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < s_Scenes.Count; i++)
				if (s_Scenes[i].Key == name) return i;
			return -1;
		}

		internal static void RequestLoad(int index, string asked)
		{
			if (index < 0 || index >= s_Scenes.Count)
			{
				Debug.LogError("Scene '" + asked + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			s_PendingLoad = index;
		}

		internal static void LoadNow(int index)
		{
			if (index < 0 || index >= s_Scenes.Count)
			{
				Debug.LogError("Scene '" + index + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (GameObject root in Roots())
				if (!root.m_DontDestroyOnLoad) DestroyNow(root);
			Compact();
			s_LoadedLevel = index;
			s_LoadedLevelName = s_Scenes[index].Key;
			s_Building = true;
			try
			{
				s_Scenes[index].Value();
			}
			finally
			{
				s_Building = false;
			}
			FlushDeferred();
			foreach (GameObject go in s_Objects.ToArray())
				Messages.Send(go, "OnLevelWasLoaded", index);
		}
	}
}
