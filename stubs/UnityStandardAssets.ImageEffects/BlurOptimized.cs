// Stand-in for Unity Standard Assets' BlurOptimized image effect (the package can't be had here):
// state only; the scripts only switch it on and off.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	public class BlurOptimized : MonoBehaviour { }
}
