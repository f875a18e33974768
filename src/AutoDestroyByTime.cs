/*
 * Destroys its own GameObject DelayTime seconds after the script starts.
 */
using UnityEngine;

public class AutoDestroyByTime : MonoBehaviour
{
    public float DelayTime;

    void Start()
    {
        Destroy(gameObject, DelayTime);
    }
}
