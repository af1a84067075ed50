/*
 * Stamps its layer number onto the buttons beneath it and initialises them. Flush shows the group
 * only for a matching layer and then re-initialises it.
 */
using UnityEngine;
using System.Collections.Generic;

//버튼의 layer number을 대입시켜준다. 
public class UILayerTag : MonoBehaviour {

	 public int layer;
	 public List<UIButton> buttons;

	public void Init()
	{

		UIButton[] uib = GetComponentsInChildren<UIButton>();
		foreach (UIButton ub in uib)
		{
			ub.layer = layer;
			ub.Init();
			if(!buttons.Contains(ub))
				buttons.Add(ub);
		}
	}
	public void Flush(int currentLayer)
	{
		bool enable = layer == currentLayer;
		gameObject.SetActive(enable);
		if(enable)
			Init();
	}
}
