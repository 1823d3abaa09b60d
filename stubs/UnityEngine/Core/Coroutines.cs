// Part of the stand-in for the Unity engine: coroutines, yield instructions, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public partial class YieldInstruction { }

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }
	public sealed partial class WaitForFixedUpdate : YieldInstruction { }

	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() { }
	}
	public partial class WaitForSecondsRealtime : CustomYieldInstruction
	{
		float until = -1f;
		public float waitTime { get; set; }
		public WaitForSecondsRealtime(float time) { waitTime = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0f) until = Time.realtimeSinceStartup + waitTime;
				bool w = Time.realtimeSinceStartup < until;
				if (!w) until = -1f;
				return w;
			}
		}
		public override void Reset() { until = -1f; }
	}
	public sealed partial class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => !predicate();
	}
	public sealed partial class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting => predicate();
	}

	public partial class AsyncOperation : YieldInstruction
	{
		bool done;
		float prog;
		public event Action<AsyncOperation> completed
		{
			add { onCompleted += value; if (done) value?.Invoke(this); }
			remove { onCompleted -= value; }
		}
		Action<AsyncOperation> onCompleted;
		public virtual bool isDone => done;
		public virtual float progress { get => done ? 1f : prog; }
		public int priority { get; set; }
		public bool allowSceneActivation { get; set; } = true;
		internal void SetProgress(float p) { prog = p; }
		// marks the operation finished and raises completed
		internal void SetDone()
		{
			if (done) return;
			done = true; prog = 1f;
			var h = onCompleted;
			if (h != null) try { h(this); } catch (Exception e) { Messages.Report(e); }
		}
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame;
		internal float waitUntil;
		internal bool done;
		internal Coroutine() { }
		internal void Stop()
		{
			if (done) return;
			done = true;
			owner?.coroutines.Remove(this);
			Coroutines.all.Remove(this);
		}
	}

	internal static class Coroutines
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();
		internal enum Phase { Update, EndOfFrame, Fixed }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
			if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, methodName = methodName };
			c.stack.Push(routine);
			owner.coroutines.Add(c);
			all.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopAll(MonoBehaviour mb) { foreach (var c in mb.coroutines.ToArray()) c.Stop(); }

		static void Advance(Coroutine c)
		{
			c.wait = null;
			while (!c.done)
			{
				if (c.stack.Count == 0) { c.Stop(); return; }
				var top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Messages.Report(e); c.Stop(); return; }
				if (c.done) return;
				if (!moved) { c.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator e2 && !(y is CustomYieldInstruction)) { c.stack.Push(e2); continue; }
				if (y is Coroutine sub && sub.done) continue;
				c.wait = y;
				c.waitFrame = Time.frameCount;
				if (y is WaitForSeconds ws) c.waitUntil = Time.time + ws.seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.wait;
			switch (w)
			{
				case WaitForEndOfFrame _: return phase == Phase.EndOfFrame;
				case WaitForFixedUpdate _: return phase == Phase.Fixed;
			}
			if (phase != Phase.Update || Time.frameCount <= c.waitFrame) return false;
			switch (w)
			{
				case null: return true;
				case WaitForSeconds _: return Time.time >= c.waitUntil;
				case Coroutine sub: return sub.done;
				case AsyncOperation op: return op.isDone;
				case CustomYieldInstruction cy: return !cy.keepWaiting;
			}
			// Any other yielded object with a public bool keepWaiting or isDone is polled here,
			// while Unity treats an unknown yielded object as a wait of one frame.
			var p = w.GetType().GetProperty("keepWaiting", BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(bool)) return !(bool)p.GetValue(w);
			p = w.GetType().GetProperty("isDone", BindingFlags.Public | BindingFlags.Instance);
			if (p != null && p.PropertyType == typeof(bool)) return (bool)p.GetValue(w);
			return true;
		}

		internal static void Run(Phase phase)
		{
			foreach (var c in all.ToArray())
			{
				if (c.done) continue;
				var o = c.owner;
				if (o.destroyed || o.go == null || !o.go.activeState) { c.Stop(); continue; }
				bool ready;
				try { ready = Ready(c, phase); }
				catch (Exception e) { Messages.Report(e); c.Stop(); continue; }
				if (ready) Advance(c);
			}
		}
		internal static void ResetAll() { foreach (var c in all.ToArray()) c.Stop(); all.Clear(); }
	}
}
