// Stand-in for Pigeon Coop Toolkit's Better Trails TrailRenderer_Base (the package can't be had
// here): state only; ClearSystem drops the trail and sets whether it goes on emitting.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails {
	public class TrailRenderer_Base : MonoBehaviour {
		public bool Emit = true;

		public void ClearSystem(bool emitState) { Emit = emitState; }
	}
}
