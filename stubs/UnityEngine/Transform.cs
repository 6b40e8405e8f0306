// Stands in for Unity's engine Transform: hierarchy, sibling order, local and world position/rotation/scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();
		internal Vector3 mLocalPosition, mLocalScale = Vector3.one;
		internal Quaternion mLocalRotation = Quaternion.identity;

		public Vector3 localPosition { get => mLocalPosition; set => mLocalPosition = value; }
		public Quaternion localRotation { get => mLocalRotation; set => mLocalRotation = Quaternion.Normalize(value); }
		public Vector3 localScale { get => mLocalScale; set => mLocalScale = value; }
		public Vector3 localEulerAngles { get => mLocalRotation.eulerAngles; set => mLocalRotation = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => mParent == null ? mLocalPosition : mParent.TransformPoint(mLocalPosition);
			set => mLocalPosition = mParent == null ? value : mParent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => mParent == null ? mLocalRotation : mParent.rotation * mLocalRotation;
			set => localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => mParent == null ? mLocalScale : Vector3.Scale(mParent.lossyScale, mLocalScale);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = mLocalPosition + mLocalRotation * Vector3.Scale(mLocalScale, p);
			return mParent == null ? q : mParent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(mLocalRotation) * ((mParent == null ? p : mParent.InverseTransformPoint(p)) - mLocalPosition);
			return new Vector3(Div(q.x, mLocalScale.x), Div(q.y, mLocalScale.y), Div(q.z, mLocalScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		public void Translate(Vector3 d) { position += rotation * d; }
		public void Translate(Vector3 d, Transform relativeTo) { position += relativeTo != null ? relativeTo.rotation * d : d; }
		public void Rotate(Vector3 euler) { localRotation = mLocalRotation * Quaternion.Euler(euler); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 axis, float angle) { localRotation = mLocalRotation * Quaternion.AngleAxis(angle, axis); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp); }
		public void LookAt(Transform target) { if (target != null) LookAt(target.position); }

		public Transform parent { get => mParent; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (t.mParent != null) t = t.mParent; return t; } }
		public int childCount => mChildren.Count;
		public Transform GetChild(int index) => mChildren[index];
		/// <summary>
		/// A root object always reports 0, and SetSiblingIndex leaves it in place in this stub,
		/// unlike Unity, where both use its place among the scene's root objects.
		/// </summary>
		public int GetSiblingIndex() => mParent != null ? mParent.mChildren.IndexOf(this) : 0;
		public void SetSiblingIndex(int index)
		{
			if (mParent == null) return;
			var l = mParent.mChildren;
			l.Remove(this);
			l.Insert(Mathf.Clamp(index, 0, l.Count), this);
		}
		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.mParent) if (t == p) return true; return false; }
		public IEnumerator GetEnumerator() => mChildren.ToArray().GetEnumerator();
		public void DetachChildren() { foreach (var c in mChildren.ToArray()) c.SetParent(null); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				Transform next = null;
				foreach (var c in t.mChildren) if (c.gameObject.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == mParent) return;
			GameObject go = gameObject;
			bool was = go.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale; Quaternion rot = rotation;
			SetParentRaw(p);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p != null ? p.lossyScale : Vector3.one;
				mLocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			EngineHost.ActiveChanged(go, was);
		}

		internal void SetParentRaw(Transform p)
		{
			if (mParent != null) mParent.mChildren.Remove(this);
			else EngineHost.sRoots.Remove(gameObject);
			mParent = p;
			if (p != null) p.mChildren.Add(this);
			else if (gameObject.mInScene && !gameObject.mDestroyed) EngineHost.sRoots.Add(gameObject);
		}
	}
}
