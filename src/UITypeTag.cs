/*
 * Groups the layer tags for one UI state: Init finds and initialises them, and Flush activates the
 * group only for its state and then flushes each layer.
 */
using UnityEngine;

//버튼 그룹 다 켜고 끄고 하는 그런 존재
public class UITypeTag : MonoBehaviour {
	public UIType state;
	public UILayerTag[] layers;
	public void Init()
	{
		layers = GetComponentsInChildren<UILayerTag> ();
		foreach (UILayerTag l in layers) {
			l.Init();
		}
	}

	public void Flush (UIType currentState, int currentLayer)
	{
		bool enable = state == currentState;
		gameObject.SetActive(enable);
		if(enable)
		{
			foreach (UILayerTag l in layers) {
				l.Flush(currentLayer);
			}
		}
	}
}
