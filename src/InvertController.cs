/*
 * Runs in the editor too, writing InvertRate eased by InQuint into every channel of _Color, so 0.5
 * becomes 0.03125.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InvertController : MonoBehaviour
{
    public float InvertRate;
    public Material InvertMaterial;

    void Update()
    {
        float invertRate = DG.Tweening.DOVirtual.EasedValue(0, 1, InvertRate, DG.Tweening.Ease.InQuint);
        Color invertColor = new Color(invertRate, invertRate, invertRate, invertRate);

        InvertMaterial.SetColor("_Color", invertColor);
    }
}
