// Stand-in for the Unity engine (which fields Unity's serializer keeps): written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	/// <summary>Unity's serialization rules, as the cloner and prefab builder need them.</summary>
	internal static class Serial
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

		internal static bool IsEngineType(Type t) { return t.Namespace != null && (t.Namespace == "UnityEngine" || t.Namespace.StartsWith("UnityEngine.")); }

		/// <summary>The serialized fields of a script or [Serializable] class: public or [SerializeField], not static, readonly, const or [NonSerialized], of a serializable type; base classes' first.</summary>
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] r;
			if (s_fields.TryGetValue(type, out r)) return r;
			var chain = new List<Type>();
			for (var t = type; t != null && t != typeof(object) && !IsEngineType(t); t = t.BaseType) chain.Insert(0, t);
			var list = new List<FieldInfo>();
			foreach (var t in chain)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0) continue;
					if (!IsSerializableType(f.FieldType, 0)) continue;
					list.Add(f);
				}
			r = list.ToArray();
			s_fields[type] = r;
			return r;
		}

		internal static bool IsListType(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
		internal static Type ElementType(Type t) { return t.IsArray ? t.GetElementType() : IsListType(t) ? t.GetGenericArguments()[0] : null; }

		internal static bool IsSerializableType(Type t, int depth)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer || t == typeof(object)) return false;
			if ((t.IsArray && t.GetArrayRank() == 1) || IsListType(t))
			{
				var e = ElementType(t);
				return depth == 0 && !e.IsArray && !IsListType(e) && IsSerializableType(e, depth + 1);
			}
			if (t.IsArray) return false;
			if (IsEngineType(t)) return t.IsValueType || t.IsSerializable;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			if (t.IsAbstract || (t.IsGenericType && !t.IsValueType)) return false;
			return t.IsSerializable;
		}
	}
}
