// Stand-in for the Unity engine: Behaviour and MonoBehaviour with coroutines and Invoke.
// Written for this project's host from the way src/ calls it; it is not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour)
					EngineHost.Refresh(gameObject);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal float resumeAt;
		internal int yieldedFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
		{
			this.owner = owner;
			this.root = root;
			this.methodName = methodName;
			stack.Push(root);
		}

		internal bool Ready(bool endOfFrame)
		{
			if (done)
				return false;
			if (waitingFor is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (waitingFor is WaitForSeconds)
				return Time.time >= resumeAt;
			if (waitingFor is Coroutine c)
				return c.done;
			if (waitingFor is WWW w)
				return w.isDone;
			if (waitingFor is AsyncOperation a)
				return a.isDone;
			return yieldedFrame < EngineHost.frame;
		}

		// Runs the coroutine up to its next yield; a nested IEnumerator runs at once, as in Unity.
		internal void Step()
		{
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					done = true;
					EngineHost.ReportException(e, owner, methodName);
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
						done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					stack.Push(nested);
					continue;
				}
				waitingFor = y;
				yieldedFrame = EngineHost.frame;
				if (y is WaitForSeconds wait)
					resumeAt = Time.time + wait.seconds;
				return;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Invocation> invocations = new List<Invocation>();

		internal sealed class Invocation
		{
			internal string methodName;
			internal float at;
			internal float repeatRate;
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }

		public Coroutine StartCoroutine(string methodName)
		{
			return EngineHost.CallMethod(this, methodName, null, false) is IEnumerator routine ? StartCoroutine(routine, methodName) : null;
		}

		private Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName ?? routine.GetType().Name);
			coroutines.Add(c);
			c.Step();
			if (c.done)
				coroutines.Remove(c);
			return c;
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in coroutines)
				if (c.root == routine)
					c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.methodName == methodName)
					c.done = true;
			coroutines.RemoveAll(c => c.done);
		}

		internal void StopAllCoroutinesInternal()
		{
			foreach (Coroutine c in coroutines)
				c.done = true;
			coroutines.Clear();
		}

		public void Invoke(string methodName, float time)
		{
			invocations.Add(new Invocation { methodName = methodName, at = Time.time + time, repeatRate = -1 });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			invocations.Add(new Invocation { methodName = methodName, at = Time.time + time, repeatRate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			invocations.RemoveAll(i => i.methodName == methodName);
		}
	}
}
