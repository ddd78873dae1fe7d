using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    // Here you can assign two cubes and animate them separately
    public Transform cubeA, cubeB;

    /// <summary>
    /// Init must run before the tweens below are built so that safe mode and error-only logging
    /// apply to them.
    /// </summary>
    void Start()
    {
        // Initialize DOTween with safe mode on and only errors logged
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);
        // Simply call DOMove on it and set the settings
        cubeA
            .DOMove(new Vector3(-2, 2, 0f), 1f)
                .SetRelative()
                    .SetLoops(-1, LoopType.Yoyo);
        // The same animation written with the generic way
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0f), 1)
                .SetRelative()
                    .SetLoops(-1, LoopType.Yoyo);
    }
}
