// Stand-in for UnityEngine's YieldInstruction, WaitForSeconds(Realtime) and Coroutine (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime : YieldInstruction {
		internal readonly float seconds;
		public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of enumerators (a yielded IEnumerator runs nested) and what it waits for.
	public sealed class Coroutine : YieldInstruction {
		readonly MonoBehaviour owner;
		readonly int epoch;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		Func<bool> ready;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) {
			this.owner = owner;
			epoch = owner.epoch;
			stack.Push(routine);
		}

		// Once a frame: stops when its object went inactive or was destroyed, else resumes when ready.
		internal void Tick() {
			if (owner.destroyed || owner.epoch != epoch) done = true;
			else if (ready()) Run();
		}

		internal void Run() {
			while (true) {
				IEnumerator top = stack.Peek();
				try {
					if (!top.MoveNext()) {
						stack.Pop();
						if (stack.Count == 0) { done = true; return; }
						continue;
					}
				} catch (Exception e) {
					Debug.Log(e);
					done = true;
					return;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				ready = Until(y);
				return;
			}
		}

		// null (or anything else) waits a frame; WaitForSeconds scaled time, WaitForSecondsRealtime real time; WWW its download; a Coroutine its end.
		static Func<bool> Until(object y) {
			switch (y) {
				case WaitForSeconds w: double end = Time.now + w.seconds - 1e-6; return () => Time.now >= end;
				case WaitForSecondsRealtime r: float at = Time.realtimeSinceStartup + r.seconds; return () => Time.realtimeSinceStartup >= at;
				case WWW www: return () => www.isDone;
				case Coroutine c: return () => c.done;
				default: int frame = Time.frameCount; return () => Time.frameCount > frame;
			}
		}
	}
}
