/*
 * Offsets this object by parallax times the title camera's distance from its rest point. At
 * parallax 0.5, a camera 10 units down moves it 5 units down.
 */
using UnityEngine;

public class TitleScroll : MonoBehaviour 
{
    private Vector3 startPos;
    private Vector3 parentAnchor = new Vector3(0, 4.25f, -10);
    private Transform parent;

    public float parallax;

	void Awake () 
	{
        startPos = transform.position;
        
	}
    void Start()
    {
        parent = TitleCam.instance.transform;
    }

	void Update () 
    {
        transform.position = startPos + (parent.position - parentAnchor) * parallax;
	}
}
