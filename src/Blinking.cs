/*
 * Pulses the Light on this object forever: a sequence fades its intensity up to Intensity, holds
 * for BlinkWaitTime, fades to zero, holds again, then calls RestartBlink, which builds a fresh
 * sequence for the next cycle.
 */
using UnityEngine;
using DG.Tweening;

public class Blinking : MonoBehaviour
{
    public float BlinkFadeTime;
    public float BlinkWaitTime = 1.0f;
    public float Intensity = 1.0f;
    // Use this for initialization
    void Start()
    {
        RestartBlink();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void RestartBlink()
    {
        Sequence BlinkSequence = DOTween.Sequence();
        BlinkSequence.Append(GetComponent<Light>().DOIntensity(Intensity,BlinkFadeTime));
        BlinkSequence.AppendInterval(BlinkWaitTime);
        BlinkSequence.Append(GetComponent<Light>().DOIntensity(0.0f, BlinkFadeTime));
        BlinkSequence.AppendInterval(BlinkWaitTime);
        BlinkSequence.AppendCallback(RestartBlink);
    }
}
