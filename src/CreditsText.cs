/*
 * Every frame it recolors the attached TextMesh to the main camera background or ColorChanger's
 * colorA, and it opens its link when SlideInput reports a tap on it.
 */
using UnityEngine;

public class CreditsText : MonoBehaviour
{
    public ColorType isChangeColor;
    public string goToUrl = " ";

    TextMesh text;
    Collider2D coll;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<TextMesh>();
        coll = GetComponent<Collider2D>();
    }
    // Update is called once per frame
    void Update()
    {
        switch (isChangeColor)
        {
            case ColorType.NONE:
                break;
            case ColorType.BACKGROUND:
                text.color = Camera.main.backgroundColor;
                break;
            case ColorType.COLORA:
                text.color = ColorChanger.script.colorA;
                break;
            default:
                break;
        }
    }

    public void Pressed()
    {
        // The single-space default means no link; any other value is opened.
        if (goToUrl != " ")
        {
            Application.OpenURL(goToUrl);
        }
    }
}
