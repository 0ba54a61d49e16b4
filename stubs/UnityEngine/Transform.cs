// Stand-in for the Unity engine (Transform, RectTransform): written from the game's callers, not from Unity's source.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	/// <summary>Position, rotation, scale and the parent/children hierarchy.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		internal Vector3 m_localPosition = Vector3.zero;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;

		public Vector3 localPosition { get { return m_localPosition; } set { m_localPosition = value; hasChanged = true; } }
		public Quaternion localRotation { get { return m_localRotation; } set { m_localRotation = value; hasChanged = true; } }
		public Vector3 localScale { get { return m_localScale; } set { m_localScale = value; hasChanged = true; } }
		public Vector3 localEulerAngles { get { return m_localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public bool hasChanged { get; set; }

		public Vector3 position
		{
			get { return m_parent == null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale
		{
			// Scales multiply per axis and ignore rotation in this stub, unlike Unity, whose
			// lossyScale comes from the full world matrix, so it differs under rotated,
			// non-uniformly scaled parents.
			get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }


		public Vector3 TransformPoint(Vector3 p)
		{
			var v = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? v : m_parent.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = m_parent == null ? p : m_parent.InverseTransformPoint(p);
			v = Quaternion.Inverse(m_localRotation) * (v - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}
		public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformVector(Vector3 v) { return InverseTransformPoint(v) - InverseTransformPoint(Vector3.zero); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(Vector3 translation, Space relativeTo)
		{
			if (relativeTo == Space.World) position += translation;
			else position += TransformDirection(translation);
		}
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
		public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self) localRotation = m_localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { rotation = Quaternion.LookRotation(worldPosition - position, worldUp); }

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		/// <summary>
		/// The enumerator walks a copy of the children taken when it is created, so reparenting
		/// during a foreach skips nothing here, unlike Unity's enumerator, which reads the live
		/// child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_children.ToArray().GetEnumerator(); }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this) return;
			if (ReferenceEquals(p, null) == false && p.m_destroyed) p = null;
			Vector3 wp = Vector3.zero, ws = Vector3.one; Quaternion wr = Quaternion.identity;
			if (worldPositionStays) { wp = position; wr = rotation; ws = lossyScale; }
			bool was = gameObject.activeInHierarchy;
			if (m_parent != null) m_parent.m_children.RemoveAll(x => ReferenceEquals(x, this));
			m_parent = p;
			if (p != null) p.m_children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				if (p == null) m_localScale = ws;
				else { var ps = p.lossyScale; m_localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z)); }
			}
			hasChanged = true;
			Player.ParentChanged(gameObject, was);
		}
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.m_children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		[Obsolete] public Transform FindChild(string name) { return Find(name); }
		public int GetSiblingIndex() { return m_parent == null ? Player.RootIndex(this) : m_parent.m_children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			// A root transform is left where it is in this stub, and SetAsFirstSibling and
			// SetAsLastSibling do nothing on it either, while Unity reorders root objects within
			// their scene.
			if (m_parent == null) return;
			var l = m_parent.m_children;
			l.RemoveAll(x => ReferenceEquals(x, this));
			if (index < 0) index = 0;
			if (index > l.Count) index = l.Count;
			l.Insert(index, this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { if (m_parent != null) SetSiblingIndex(m_parent.m_children.Count); }

		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			var s = (Transform)source;
			m_localPosition = s.m_localPosition; m_localRotation = s.m_localRotation; m_localScale = s.m_localScale;
		}
	}

	/// <summary>A transform with a 2D rectangle (only the fields callers set).</summary>
	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// This stub maps anchoredPosition straight to localPosition x and y, while Unity measures
		/// it from the anchors to the pivot, so the two agree only when the anchors make that
		/// offset zero.
		/// </summary>
		public Vector2 anchoredPosition { get { return new Vector2(localPosition.x, localPosition.y); } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
		public Vector2 pivot { get; set; }
		/// <summary>
		/// Width and height come from sizeDelta alone in this stub, while Unity adds the parent
		/// size times (anchorMax - anchorMin), so stretched anchors give a different rect.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
