// Stand-in for UnityEngine.Input (Unity's device layer can't be had here): the host sets the touches
// and keys of each frame; the first touch also drives the mouse, as Unity does on a phone.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only four keys, numbered 0 to 3 in this order, whereas Unity's KeyCode holds many more and
	/// gives these keys other values, such as 32 for Space.
	/// </summary>
	public enum KeyCode { None, Space, Escape, Z }

	public struct Touch {
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		static bool hostTouching, hostDown, hostUp;
		static Vector2 hostPosition;
		static bool touching, mouseDown, mouseUp, mouseHeld;
		static Touch touch;
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pendingDown = new HashSet<KeyCode>(), pendingUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount { get { return touching ? 1 : 0; } }

		public static Touch GetTouch(int index) {
			if (index != 0 || !touching) throw new ArgumentException("Index out of bounds.");
			return touch;
		}
		/// <summary>
		/// Only button 0 can report here, driven by the first touch; buttons 1 and 2 always give
		/// false, though Unity reports them from a real mouse.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

		internal static void Reset() {
			hostTouching = hostDown = hostUp = touching = mouseDown = mouseUp = mouseHeld = false;
			down.Clear(); up.Clear(); pendingDown.Clear(); pendingUp.Clear();
		}

		internal static void TouchDown(Vector2 position) {
			hostPosition = position;
			hostTouching = true;
			hostDown = true;
		}
		internal static void TouchMove(Vector2 position) { hostPosition = position; }
		internal static void TouchUp() { hostUp = true; }
		internal static void KeyDown(KeyCode key) { pendingDown.Add(key); }
		internal static void KeyUp(KeyCode key) { pendingUp.Add(key); }

		// Turns what the host set since the last frame into this frame's input.
		internal static void BeginFrame() {
			mouseDown = mouseUp = false;
			if (touching && touch.phase == TouchPhase.Ended) touching = false;
			if (hostDown) {
				hostDown = false;
				touching = true;
				mouseDown = mouseHeld = true;
				touch = new Touch { position = hostPosition, phase = TouchPhase.Began };
			} else if (touching && hostUp) {
				hostUp = hostTouching = false;
				mouseUp = true;
				mouseHeld = false;
				touch = new Touch { position = hostPosition, deltaPosition = hostPosition - touch.position, phase = TouchPhase.Ended };
			} else if (touching) {
				Vector2 delta = hostPosition - touch.position;
				touch = new Touch { position = hostPosition, deltaPosition = delta, phase = delta == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved };
			} else hostUp = false;
			if (touching) mousePosition = touch.position;
			down.Clear();
			up.Clear();
			foreach (KeyCode k in pendingDown) down.Add(k);
			pendingDown.Clear();
			foreach (KeyCode k in pendingUp) {
				if (down.Contains(k)) continue;
				up.Add(k);
			}
			pendingUp.RemoveWhere(k => up.Contains(k));
		}
	}
}
