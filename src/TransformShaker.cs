/*
 * Bobs the transform up and down on a sine wave with shakeCount cycles. The height fades from
 * distanceY to zero over shakeTime, and then the transform returns to its rest position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransformShaker : MonoBehaviour
{
    public float shakeTime = 0.5f;
    public float distanceY = 1.0f;
    public int shakeCount = 3;
    Vector3 position;
    int shaking;

    public void Shake() => StartCoroutine(Lerp());

    IEnumerator Lerp()
    {
        // Only the first of any overlapping shakes records the rest position, so a shake started
        // mid-bob still returns to the true origin.
        if (shaking++ == 0)
            position = transform.position;

        var t = 0.0f;
        while (t < 1.0f)
        {
            t += Time.smoothDeltaTime / shakeTime;

            var angle = Mathf.Lerp(0.0f, Mathf.PI * 2.0f * shakeCount, t);
            var distanceYNow = Mathf.Lerp(distanceY, 0.0f, t);

            transform.SetPositionY(position.y + Mathf.Sin(angle) * distanceYNow);
            yield return null;
        }

        shaking--;
        transform.position = position;
    }
}
