/*
 * Schedules this object's destruction time seconds after Start, and again each frame while
 * stats.reset is true.
 */
using UnityEngine;

public class destryontime : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds before destruction; the default of 7 removes the object seven seconds after
    /// Start.
    /// </summary>
    public float time = 7f;
    void Start()
    {
        Destroy(gameObject, time);
    }

    void Update()
    {
        if(stats.reset){
            Destroy(gameObject, time);
        }
    }
}
