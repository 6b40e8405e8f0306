// Stands in for Unity's engine MonoBehaviour: coroutines, yield instructions, Invoke.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Coroutine handles keep a stack of iterators with a wait state for EngineHost to advance. The
	/// MonoBehaviour coroutine and Invoke methods pass work to EngineHost's lists, and remove it
	/// again by matching the owner and then the root iterator, method name or handle.
	/// </summary>
	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Wait { Frame, Seconds, EndOfFrame, Fixed, Routine }
		internal readonly MonoBehaviour mOwner;
		internal readonly IEnumerator mRoot;
		internal readonly string mMethod;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal Wait mWait;
		internal double mUntil;
		internal int mFrame;
		internal Coroutine mOn;
		internal bool mDone;
		internal Coroutine(MonoBehaviour owner, IEnumerator root, string method) { mOwner = owner; mRoot = root; mMethod = method; mStack.Push(root); }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted, mOnEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = EngineHost.FindMessage(GetType(), methodName, value);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			var e = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
			return EngineHost.StartCoroutine(this, e, methodName);
		}
		public void StopCoroutine(IEnumerator routine) { EngineHost.StopCoroutines(this, c => c.mRoot == routine); }
		public void StopCoroutine(Coroutine routine) { EngineHost.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(string methodName) { EngineHost.StopCoroutines(this, c => c.mMethod == methodName); }
		public void StopAllCoroutines() { EngineHost.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.sInvokes.Add(new EngineHost.InvokeEntry { Owner = this, Method = methodName, Due = Time.sTime + time, Rate = repeatRate });
		}
		public void CancelInvoke() { EngineHost.sInvokes.RemoveAll(i => i.Owner == (object)this); }
		public void CancelInvoke(string methodName) { EngineHost.sInvokes.RemoveAll(i => i.Owner == (object)this && i.Method == methodName); }
		public bool IsInvoking() => EngineHost.sInvokes.Exists(i => i.Owner == (object)this);
		public bool IsInvoking(string methodName) => EngineHost.sInvokes.Exists(i => i.Owner == (object)this && i.Method == methodName);

		public static void print(object message) { Debug.Log(message); }
	}
}
