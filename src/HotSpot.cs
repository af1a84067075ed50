/*
 * Acts as a one-shot stomp target on a platform: it registers with ownerPlat in Awake, and
 * CheckHotSpot fires at most once while available.
 */
using UnityEngine;

public class HotSpot : MonoBehaviour
{
    public bool available;
    public Plat ownerPlat;
    public ParticleSystem[] par;

    private void Awake()
    {
        ownerPlat.hotSpotScript = this;
        par = GetComponentsInChildren<ParticleSystem>();
    }

    /// <summary>
    /// return "True" if stomped.
    /// </summary>
    public bool CheckHotSpot(PlayerBehavior player)
    {
        if (available == true)
        {
            Vector3 pPos = player.transform.position;
            Vector3 hotPos = transform.position;

            // Distance ignores z: a player at (0.5, 0.4) and a spot at the origin give 0.64,
            // inside 0.7.
            float dist = Vector2.Distance(new Vector2(pPos.x, pPos.y), new Vector2(hotPos.x, hotPos.y));

            if (dist < 0.7f && player.stomp && LevelDesign.script.comboEffectPlaying == false)
            {
                player.OnHotSpot(ownerPlat);
                available = false;
                return true;
            }
        }
        return false;
    }
}
