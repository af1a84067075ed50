/*
 * Steps the main texture offset through frame equal cells at v cells per second. With frame 4 and
 * v 10, 0.25 s gives cell 2, offset 0.5.
 */
using UnityEngine;

// texture에 쓰이는 image를 오른쪽에서 왼쪽으로 일정한 구간에 대해서 이동시키는 역할
public class Wawa : MonoBehaviour {

	public int frame;
	public float v = 10;
	float progress;
	Material m;
	float flickDistance;

	void Start()
	{
		m = GetComponent<Renderer> ().material;
		flickDistance = 1f / frame;
	}
	void Update () {
		progress += Time.deltaTime * v;
		progress %= frame;
		int f = (int)Mathf.Floor(progress);
		m.SetTextureOffset ("_MainTex", new Vector2 (f * flickDistance, 0));
	}
}
