// Stand-in for the Unity engine (Instantiate): written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	/// <summary>
	/// Clones a GameObject tree: same components, serialized fields copied (deep for [Serializable] values), and
	/// references to objects inside the original tree remapped to their clones. The clone wakes (Awake/OnEnable)
	/// before Instantiate returns, unless it is made while a scene or prefab is being built.
	/// </summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original.m_destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component) srcRoot = ((Component)original).gameObject;
			if (srcRoot == null) return CloneAsset(original);

			var map = new Dictionary<Object, Object>();
			GameObject root;
			Player.s_dormantDepth++;
			try
			{
				root = CloneTree(srcRoot, map);
				root.name = srcRoot.name + "(Clone)";
				Func<object, object> remap = o => { Object m; return o is Object && map.TryGetValue((Object)o, out m) ? m : o; };
				foreach (var kv in map)
				{
					var sc = kv.Key as Component;
					if (sc == null) continue;
					var dc = (Component)kv.Value;
					if (Serial.IsEngineType(sc.GetType())) dc.CopyEngineState(sc, remap);
					else
					{
						var sb = sc as Behaviour;
						if (sb != null) ((Behaviour)dc).m_enabled = sb.m_enabled;
						CopyFields(sc, dc, sc.GetType(), map, 0);
					}
				}
				if (parent != null)
				{
					root.m_transform.SetParent(parent, worldPositionStays);
				}
				if (position.HasValue) root.m_transform.position = position.Value;
				if (rotation.HasValue) root.m_transform.rotation = rotation.Value;
			}
			finally { Player.s_dormantDepth--; }

			bool dormant = Player.s_dormantDepth > 0 || (parent != null && parent.gameObject.m_dormant);
			if (!dormant)
			{
				Player.SetDormant(root, false);
				if (root.activeInHierarchy) Player.Activate(root);
			}
			Object result;
			return map.TryGetValue(original, out result) ? result : root;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var dst = new GameObject(src.name);
			dst.m_activeSelf = src.m_activeSelf;
			dst.m_layer = src.m_layer;
			dst.m_tag = src.m_tag;
			dst.isStatic = src.isStatic;
			map[src] = dst;
			if (src.m_transform is RectTransform && !(dst.m_transform is RectTransform))
			{
				dst.m_components.Remove(dst.m_transform);
				dst.m_transform = (Transform)dst.AddComponentRaw(typeof(RectTransform));
				dst.m_components.Remove(dst.m_transform);
				dst.m_components.Insert(0, dst.m_transform);
			}
			map[src.m_transform] = dst.m_transform;
			dst.m_transform.CopyEngineState(src.m_transform, null);
			foreach (var c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				map[c] = dst.AddComponentRaw(c.GetType());
			}
			foreach (var ch in src.m_transform.m_children)
			{
				var cc = CloneTree(ch.gameObject, map);
				cc.m_transform.m_parent = dst.m_transform;
				dst.m_transform.m_children.Add(cc.m_transform);
			}
			return dst;
		}

		static Object CloneAsset(Object original)
		{
			var copy = original.ShallowCopy();
			copy.name = original.name + "(Clone)";
			if (original is ScriptableObject) CopyFields(original, copy, original.GetType(), new Dictionary<Object, Object>(), 0);
			return copy;
		}

		static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Serial.Fields(type))
				f.SetValue(dst, CopyValue(f.GetValue(src), f.FieldType, map, depth));
		}

		static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			var uo = v as Object;
			if (uo != null) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			var vt = v.GetType();
			if (vt.IsPrimitive || vt.IsEnum || v is string) return v;
			if (depth > 7) return null;
			if (vt.IsArray)
			{
				var a = (Array)v;
				var e = vt.GetElementType();
				var r = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), e, map, depth + 1), i);
				return r;
			}
			if (Serial.IsListType(vt))
			{
				var e = vt.GetGenericArguments()[0];
				var r = (IList)Activator.CreateInstance(vt);
				foreach (var x in (IList)v) r.Add(CopyValue(x, e, map, depth + 1));
				return r;
			}
			if (Serial.IsEngineType(vt))
			{
				var ac = v as AnimationCurve;
				if (ac != null) { var c = new AnimationCurve(ac.keys); c.preWrapMode = ac.preWrapMode; c.postWrapMode = ac.postWrapMode; return c; }
				// A UnityEvent's persistent calls go with it, their scripts remapped into the clone.
				var ue = v as Events.UnityEvent;
				if (ue != null) { var c = new Events.UnityEvent(); foreach (var p in ue.m_persistent) c.m_persistent.Add(new KeyValuePair<Object, string>((Object)CopyValue(p.Key, typeof(Object), map, depth + 1), p.Value)); return c; }
				if (vt.IsValueType) return v;
				try
				{
					// Other engine reference values come back as new blank instances, so their
					// contents are lost. Unity's Instantiate copies serialized engine types such
					// as Gradient together with their data.
					return Activator.CreateInstance(vt, true);
				}
				catch (MissingMethodException) { return v; }
			}
			if (!Serial.IsSerializableType(vt, 1)) return vt.IsValueType ? v : null;
			object dst;
			try { dst = Activator.CreateInstance(vt, true); }
			catch (MissingMethodException) { dst = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(vt); }
			CopyFields(v, dst, vt, map, depth + 1);
			return dst;
		}
	}
}
