/*
 * Shakes whatever object it sits on by jittering its local position, and exposes this through one
 * static instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShakeEffect : MonoBehaviour
{
    public static ScreenShakeEffect instance;

    private void Start()
    {
        // A later duplicate destroys only this component, not its GameObject, and the first one to
        // register stays the instance.
        if(instance != null && instance != this)
        {
            Destroy(this); return;
        }
        else
        {
            instance = this;
        }
    }

    public static void Shake(float duration, float radius)
    {
        // Shake needs Start to have run on some instance first, because instance is still null
        // before that.
        instance.StartCoroutine(instance.ShakeEffect(duration, radius));
    }

    public IEnumerator ShakeEffect(float duration, float radius)
    {
        for(float t = 0; t < duration; t += Time.deltaTime)
        {
            transform.localPosition = Random.onUnitSphere * radius;
            yield return null;
        }

        // The shake offsets from the parent's origin and then snaps back to zero, so the object
        // has to rest at local position zero.
        transform.localPosition = Vector3.zero;
    }
}
