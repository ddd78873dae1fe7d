using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        // Create your sequence of animations
        Sequence sequence = DOTween.Sequence();
        // We want to move the target up 2 units and rotate it to 135 degrees (1 second), then shrink
        // it on the Y axis for 1 second
        sequence.Append(target.DOMoveY(2, 1));
        // Join runs the rotation at the same time as the previous Append, so the move and the turn
        // share the first second.
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        sequence.Append(target.DOScaleY(.2f, 1));
        // Insert a relative move along X spanning the whole sequence
        sequence.Insert(0, target.DOMoveX(4, sequence.Duration()).SetRelative()); // Moves target X by +4

        // Set the whole sequence to loop four times, with a Yoyo cycle
        sequence.SetLoops(4, LoopType.Yoyo);
    }
}
