/*
 * Each frame sets x to 2.5% of the player's x while keeping y and z, so a player x of 4 gives 0.1.
 */
using UnityEngine;

public class FakeParallax : MonoBehaviour
{
    Transform target;

    private void Update()
    {
        if (target == null)
        {
            target = PlayerBehavior.instance.transform;
        }
        Vector3 current = transform.position;
        Vector3 tar = target.position;

        float pos = 0.025f * tar.x;
        Vector3 p = new Vector3(pos, current.y, current.z);

        transform.position = p;
    }
}
