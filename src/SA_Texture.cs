/*
 * Replaces the renderer's material with a new copy on wake; the texture property then reads or
 * writes that copy's main texture.
 */
using UnityEngine;

public class SA_Texture : MonoBehaviour {

	
	void Awake () {
		GetComponent<Renderer>().material = new Material(GetComponent<Renderer>().material);
	}
	
	public Texture texture {
		get{
			return  GetComponent<Renderer>().material.mainTexture;
		}

		set{
			GetComponent<Renderer>().material.mainTexture = value;
		} 
	}
}
