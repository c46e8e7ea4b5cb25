// Stand-in of Unity's Instantiate: clones a GameObject hierarchy with fresh components and copies the fields Unity serializes
// (public and [SerializeField] ones; arrays, List<T> and [Serializable] classes copied); references into the original hierarchy point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Cloning a GameObject, or a component's GameObject, runs in a fixed order. First the whole
	/// tree is built with fresh, unconfigured components, and each original is recorded against its
	/// copy in a map. Only after that are every component's fields copied through the map, so each
	/// reference into the tree can find its copy wherever it sits. The root is then named, placed
	/// and handed to World.Activate last, after all fields are set. An Object with no GameObject
	/// gets a field copy alone. Fields of types from this engine assembly are copied whatever their
	/// visibility, readonly included, with dictionaries and delegates remapped too.
	/// </summary>
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 10;

		static readonly Assembly s_Engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject;
			if (source == null && original is Component) source = ((Component)original).m_GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			if (source == null)
			{
				Object copy = (Object)CreateInstance(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, map, 0);
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}

			GameObject clone = CloneObject(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform) || pair.Key is RectTransform)
					CopyFields(pair.Key, pair.Value, map, 0);
			clone.m_Name = source.m_Name + "(Clone)";

			Transform ct = clone.m_Transform;
			ct.m_LocalPosition = position;
			ct.m_LocalRotation = Quaternion.Normalize(rotation);
			ct.m_LocalScale = source.m_Transform.lossyScale;
			World.Activate(clone);
			return original is GameObject ? clone : map[original];
		}

		static void Attach(Transform t, Transform parent)
		{
			if (parent == null) return;
			t.m_Parent = parent;
			parent.m_Children.Add(t);
		}

		// Objects and fresh components, no messages yet.
		static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = source.m_Transform is RectTransform ? new GameObject(source.m_Name, typeof(RectTransform)) : new GameObject(source.m_Name);
			go.m_ActiveSelf = source.m_ActiveSelf;
			go.tag = source.tag;
			go.layer = source.layer;
			map[source] = go;
			Transform st = source.m_Transform, t = go.m_Transform;
			map[st] = t;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			Attach(t, parent);
			foreach (Component c in source.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)CreateInstance(c.GetType());
				n.m_GameObject = go;
				if (c is Behaviour b) ((Behaviour)n).m_Enabled = b.m_Enabled;
				go.m_Components.Add(n);
				World.Register(n);
				map[c] = n;
			}
			foreach (Transform child in st.m_Children)
				CloneObject(child.m_GameObject, t, map);
			return go;
		}

		static object CreateInstance(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}

		static bool IsEngineBase(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject) || t == typeof(object);
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && !IsEngineBase(t); t = t.BaseType)
			{
				bool engine = t.Assembly == s_Engine;
				foreach (FieldInfo f in t.GetFields(Flags))
				{
#pragma warning disable SYSLIB0050 // [NonSerialized] is what Unity reads too
					if (f.IsLiteral || f.IsNotSerialized) continue;
#pragma warning restore SYSLIB0050
					if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
					bool ok;
					object value = CopyValue(f.GetValue(from), f.FieldType, map, depth, engine, out ok);
					if (ok) f.SetValue(to, value);
				}
			}
		}

		// ok = false when Unity would not serialize the value (the fresh instance keeps its own).
		static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth, bool engine, out bool ok)
		{
			ok = true;
			if (value == null) return null;
			Type type = value.GetType();
			if (value is Object o)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			if (type.IsValueType || value is string) return value;
			if (depth >= MaxDepth)
			{
				ok = false;
				return null;
			}
			if (value is Delegate d)
			{
				ok = engine;
				return engine ? RemapDelegate(d, map) : null;
			}
			if (type.IsArray)
			{
				Array src = (Array)value;
				if (src.Rank != 1) return engine ? value : Skip(out ok);
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					bool elemOk;
					object e = CopyValue(src.GetValue(i), type.GetElementType(), map, depth + 1, engine, out elemOk);
					dst.SetValue(elemOk ? e : src.GetValue(i), i);
				}
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(type);
				Type elem = type.GetGenericArguments()[0];
				foreach (object item in src)
				{
					bool elemOk;
					object e = CopyValue(item, elem, map, depth + 1, engine, out elemOk);
					dst.Add(elemOk ? e : item);
				}
				return dst;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				if (!engine) return Skip(out ok);
				IDictionary src = (IDictionary)value;
				IDictionary dst = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry entry in src)
				{
					bool elemOk;
					object e = CopyValue(entry.Value, typeof(object), map, depth + 1, engine, out elemOk);
					dst[entry.Key] = elemOk ? e : entry.Value;
				}
				return dst;
			}
			bool serializable = type.IsDefined(typeof(SerializableAttribute), false) || type.Assembly == s_Engine;
			if (!serializable) return engine ? value : Skip(out ok);
			object copy = CreateInstance(type);
			CopyFields(value, copy, map, depth + 1);
			return copy;
		}

		static object Skip(out bool ok)
		{
			ok = false;
			return null;
		}

		static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate result = null;
			foreach (Delegate single in d.GetInvocationList())
			{
				Delegate part = single;
				Object target = single.Target as Object;
				Object mapped;
				if (target != null && map.TryGetValue(target, out mapped))
					part = Delegate.CreateDelegate(single.GetType(), mapped, single.Method);
				result = Delegate.Combine(result, part);
			}
			return result;
		}
	}
}
