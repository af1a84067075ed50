/*
 * Tracks a single mouse or touch press. Update samples the button, and a looping coroutine records
 * the start, current and end screen positions and places tap particles at the press point. A
 * release within 10 pixels of the start counts as a tap: it goes to TitleCam.Tap and, from the
 * dialogue layer, switches back to the title UI.
 */
using UnityEngine;
using System.Collections;

public class TouchController : MonoBehaviour 
{
	public static TouchController script;

    public ParticleSystem tapOutPar;
    public ParticleSystem tapInPar;

    void Awake()
    {
        script = this;
    }

    void Start()
    {
        StartCoroutine(TouchDetect());
    }

    public bool isTouching = false;

    public Vector2 startPos;
    public Vector2 currentPos;
    public Vector2 endPos;

    public Vector2 lastDelta;

    public bool isTouchingAnyWhere = false;

    void Update()
    {
        isTouching = Input.GetMouseButton(0);
    }
    public Vector3 projectPoint = Vector3.zero;
    IEnumerator TouchDetect()
    {
        while (true)
        {
            while (!isTouching) yield return null;

            startPos = Input.mousePosition;
            tapInPar.transform.position = projectPoint;
            tapInPar.Play();

            isTouchingAnyWhere = false;
            while (isTouching)
            {
                currentPos = Input.mousePosition;

                lastDelta = currentPos - startPos;

                // Converts the screen point to world space 1 unit in front of the camera, for
                // placing the particles.
                projectPoint = Camera.main.ScreenToWorldPoint(new Vector3(currentPos.x, currentPos.y, 1));
                tapInPar.transform.position = projectPoint;
                yield return null;
            }

            endPos = Input.mousePosition;
            lastDelta = endPos - startPos;

            tapOutPar.transform.position = projectPoint;
            tapOutPar.Play();

            // isTouchingAnyWhere is cleared at the start of each press, and a true value set
            // during the press blocks the tap.
            if (lastDelta.magnitude < 10f && !isTouchingAnyWhere)
            {
                TitleCam.instance.Tap();

                if (UIManager.currentLayer == UILayer.Dialogue)
                    UIManager.SwitchUI(UIType.Title);
            }

            startPos = Vector2.zero;
            currentPos = Vector2.zero;
            endPos = Vector2.zero;

            lastDelta = Vector2.zero;

            yield return null;
        }
    }
}
