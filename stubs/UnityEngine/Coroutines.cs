// The stand-in engine's coroutine scheduler (not part of Unity's API): resumes each routine after
// what it yielded, in the frame phases that Unity documents.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	internal static class Coroutines {
		static readonly List<Coroutine> live = new List<Coroutine>();

		internal static void Reset() { live.Clear(); }

		internal static void Step(Coroutine c) {
			if (!live.Contains(c)) live.Add(c);
			bool more;
			try {
				more = c.routine.MoveNext();
			} catch (Exception e) {
				Engine.Error(e);
				more = false;
			}
			if (c.done) return;
			if (!more) {
				Finish(c);
				return;
			}
			object y = c.routine.Current;
			if (y is IEnumerator nested) y = c.owner.StartCoroutine(nested);
			c.waitingOn = y;
			c.resumeFrame = Time.frameCount + 1;
			if (y is WaitForSeconds w) c.resumeTime = Time.time + w.seconds;
			if (y is Coroutine child) {
				if (child.done) c.waitingOn = null;
				else child.parent = c;
			}
		}

		static void Finish(Coroutine c) {
			Stop(c);
			if (c.parent != null && !c.parent.done) Step(c.parent);
		}

		internal static void Stop(Coroutine c) {
			c.done = true;
			c.owner.coroutines.Remove(c);
			live.Remove(c);
		}

		internal static void Resume(bool endOfFrame) {
			foreach (Coroutine c in live.ToArray()) {
				if (c.done) continue;
				object y = c.waitingOn;
				bool ready;
				if (endOfFrame) ready = y is WaitForEndOfFrame;
				else if (y is WaitForEndOfFrame || y is Coroutine) ready = false;
				else if (y is WaitForSeconds) ready = Time.time >= c.resumeTime;
				else if (y is AsyncOperation op) ready = op.isDone;
				else ready = Time.frameCount >= c.resumeFrame;
				if (ready) Step(c);
			}
		}
	}
}
