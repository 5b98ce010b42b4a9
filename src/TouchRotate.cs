/*
 * Rotates the object by rotateAngels while any finger is down and back once all fingers lift, but
 * only while the game allows touch. The touched angle is fixed once in Start, and on release the
 * object aims for that angle minus the increment, which is its starting angles.
 */
using Lean.Touch;
using UnityEngine;
using DG.Tweening;

public class TouchRotate : MonoBehaviour {

    [Header("旋转增量，正数向正向旋转，负数则相反")]
    public Vector3 rotateAngels;

    [Header("旋转速度")]
    public float speedTime;

    private Vector3 angleOnTouch;
    private bool hasRotated;
    private Tweener currentTweener;

    void Start()
    {
        angleOnTouch = transform.localEulerAngles + rotateAngels;
    }

    void Update()
    {
        if (TheGame.Instance.IsCanTouchWhenGamePlaying())
        {
            if(LeanTouch.Fingers.Count > 0)
            {
                if (!hasRotated)
                {
                    hasRotated = true;
                    rotateOnTouch();
                }
            }
            else if (LeanTouch.Fingers.Count == 0)
            {
                if (hasRotated)
                {
                    rotateOnEndTouch();
                    hasRotated = false;
                }
            }
        }
    }

    private void rotateOnTouch()
    {
        if (currentTweener != null)
        {
            // The previous tween is killed first so two rotations never fight over the transform.
            currentTweener.Kill();
            currentTweener = null;
        }

        // Uses DOTween's default rotate mode, which reaches the target euler angles by the
        // shortest route, so increments above 180 degrees turn the other way.
        currentTweener = transform.DOLocalRotate(angleOnTouch, speedTime);
    }

    private void rotateOnEndTouch()
    {
        if (currentTweener != null)
        {
            currentTweener.Kill();
            currentTweener = null;
        }

        currentTweener = transform.DOLocalRotate(angleOnTouch - rotateAngels, speedTime);
    }
}
