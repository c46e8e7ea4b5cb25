// Stand-in plumbing for Unity's script messages: finds message methods by name through reflection (private ones and base classes too) and calls them; an IEnumerator result starts a coroutine; exceptions are logged as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

		// All methods of that name from the most derived type down, excluding the engine's base classes.
		static MethodInfo[] Find(Type type, string name)
		{
			MethodInfo[] found;
			if (s_Cache.TryGetValue((type, name), out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(Flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
						list.Add(m);
			found = list.ToArray();
			s_Cache[(type, name)] = found;
			return found;
		}

		static MethodInfo Pick(Type type, string name, object value, out bool withArg)
		{
			MethodInfo[] methods = Find(type, name);
			withArg = false;
			if (value != null)
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value))
					{
						withArg = true;
						return m;
					}
				}
			foreach (MethodInfo m in methods)
				if (m.GetParameters().Length == 0) return m;
			if (value == null)
				foreach (MethodInfo m in methods)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (!ps[0].ParameterType.IsValueType)
					{
						withArg = true;
						return m;
					}
				}
			return null;
		}

		internal static bool Has(Behaviour b, string name)
		{
			return Find(b.GetType(), name).Length > 0;
		}

		static object Invoke(MethodInfo m, Component target, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// A message without argument (Awake, Update...); returns whether a method was there.
		internal static bool Call(Behaviour b, string name)
		{
			bool withArg;
			MethodInfo m = Pick(b.GetType(), name, null, out withArg);
			if (m == null || withArg) return false;
			object result = Invoke(m, b, null);
			if (result is IEnumerator e && b is MonoBehaviour mb && !mb.m_Destroyed)
				World.StartCoroutine(mb, e);
			return true;
		}

		// SendMessage to every MonoBehaviour of an active object (disabled ones too).
		internal static bool Send(GameObject go, string name, object value)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool received = false;
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed) continue;
				bool withArg;
				MethodInfo m = Pick(mb.GetType(), name, value, out withArg);
				if (m == null) continue;
				received = true;
				object result = Invoke(m, mb, withArg ? new object[] { value } : null);
				if (result is IEnumerator e && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
					World.StartCoroutine(mb, e);
			}
			return received;
		}

		// Invoke / InvokeRepeating: a method without parameters.
		internal static bool CallByName(MonoBehaviour mb, string name)
		{
			foreach (MethodInfo m in Find(mb.GetType(), name))
				if (m.GetParameters().Length == 0)
				{
					object result = Invoke(m, mb, null);
					if (result is IEnumerator e && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
						World.StartCoroutine(mb, e);
					return true;
				}
			return false;
		}
	}
}
