/*
 * Loops a linear local X-axis rotation by rotation degrees over duration seconds, repeating
 * forever.
 */
using UnityEngine;
using DG.Tweening;

public class RotationHelper : MonoBehaviour
{
    public float duration;
    public int rotation;

    void Start()
    {
        transform.DORotate(new Vector3(rotation, 0, 0), duration, RotateMode.LocalAxisAdd)
            .SetEase(Ease.Linear).SetLoops(-1);
    }
}
