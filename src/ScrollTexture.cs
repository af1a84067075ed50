using UnityEngine;

public class ScrollTexture : MonoBehaviour {
	private Material[] m;
	public Vector2 speed;
	// Use this for initialization
	void Start () {
		m = GetComponent<Renderer> ().materials;
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 offset = m[1].GetTextureOffset("_MainTex");
		m[1].SetTextureOffset ("_MainTex", offset + speed * Time.deltaTime);
	}
}
