/*
 * Scales x by the screen aspect relative to 9:16; 1080 by 1920 keeps x, while 1440 by 1920
 * multiplies it by 1.333.
 */
using UnityEngine;

public class TextResizer : MonoBehaviour
{
    public static Vector3 ResizeScale(Vector3 scale) {
        float aspect = 0.5625f;
        float width = Screen.width; //通過此值獲得螢幕的寬度
        float height = Screen.height; //通過此值獲得螢幕的高度
        float ratio = width / height; //計算螢幕寬度和解析度的比率
        float ratio2 = ratio / aspect;
        scale = new Vector3(scale.x * ratio2, scale.y, scale.z);
        return scale;
    }
}
