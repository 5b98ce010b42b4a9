/*
 * Slides the object by moveDistance while any finger touches the screen and back to its rest
 * position once all fingers lift, but only while the game allows touch. hasMoved makes each press
 * and each release start a single tween.
 */
using Lean.Touch;
using UnityEngine;
using DG.Tweening;

public class TouchMove : MonoBehaviour
{
    [Header("移动距离增量，正数向正向移动，负数则相反")]
    public Vector3 moveDistance;

    [Header("移动速度")]
    public float speedTime;

    private Vector3 positionOnTouch;
    private Vector3 positionOnEndTouch;
    private bool hasMoved;
    private Tweener currentTweener;

    void Start()
    {
        // Both targets are fixed from the start position.
        positionOnEndTouch = transform.localPosition;
        positionOnTouch = positionOnEndTouch + moveDistance;
    }

    void Update()
    {
        if (TheGame.Instance.IsCanTouchWhenGamePlaying())
        {
            if(LeanTouch.Fingers.Count > 0)
            {
                if (!hasMoved)
                {
                    hasMoved = true;
                    moveOnTouch();
                }
            }
            else if (LeanTouch.Fingers.Count == 0)
            {
                if (hasMoved)
                {
                    moveOnEndTouch();
                    hasMoved = false;
                }
            }
        }
    }

    private void moveOnTouch()
    {
        // Killing the running tween lets a new one start from the current position, so a quick
        // release reverses midway; the full speedTime is still used for the shorter distance.
        if (currentTweener != null)
        {
            currentTweener.Kill();
            currentTweener = null;
        }

        currentTweener = transform.DOLocalMove(positionOnTouch, speedTime).SetEase(Ease.Linear);
    }

    private void moveOnEndTouch()
    {
        if (currentTweener != null)
        {
            currentTweener.Kill();
            currentTweener = null;
        }

        currentTweener = transform.DOLocalMove(positionOnEndTouch, speedTime).SetEase(Ease.Linear);
    }
}
