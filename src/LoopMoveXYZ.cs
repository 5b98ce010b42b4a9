/*
 * Moves an object back and forth forever along each local axis that moveDistance changes, after an
 * initial wait. Each axis gets its own endless sequence of an outward leg and a return leg. Each
 * leg takes that axis's speedTime in seconds and is preceded by delayTime, so different axes can
 * cycle at different rates.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LoopMoveXYZ : MonoBehaviour {

    [Header("移动距离增量，正数向正向移动，负数则相反")]
    public Vector3 moveDistance;

    [Header("X移动速度")]
    public float speedTimeX;

    [Header("Y移动速度")]
    public float speedTimeY;

    [Header("Z移动速度")]
    public float speedTimeZ;

    [Header("延迟多少秒开始执行")]
    public float waitTime;

    [Header("每一次动画运行完后等待等待时间")]
    public float delayTime;

    [Header("x轴上的动画插值类型，相当于cocos的ActionEase")]
    public Ease easeX = Ease.Linear;
    [Header("y轴上的动画插值类型，相当于cocos的ActionEase")]
    public Ease easeY = Ease.Linear;
    [Header("z轴上的动画插值类型，相当于cocos的ActionEase")]
    public Ease easeZ = Ease.Linear;

    private Vector3 startPosition;
    private Vector3 endPostion;

    IEnumerator Start()
    {
        // Start and end are captured once, relative to the parent.
        startPosition = transform.localPosition;
        endPostion = startPosition + moveDistance;

        yield return new WaitForSeconds(waitTime);

        // Axes with a zero offset get no tween. Example: moveDistance (0, 2, 0), speedTimeY 1 and
        // delayTime 0.5 give a 3-second Y cycle: wait 0.5, rise 2 over 1 second, wait 0.5, then
        // return over 1 second.
        if (endPostion.x != startPosition.x)
        {
            Sequence seq = DOTween.Sequence();
            seq.SetLoops(-1);

            seq.Append(transform.DOLocalMoveX(endPostion.x, speedTimeX).SetEase(easeX).SetDelay(delayTime));
            seq.Append(transform.DOLocalMoveX(startPosition.x, speedTimeX).SetEase(easeX).SetDelay(delayTime));
        }

        if (endPostion.y != startPosition.y)
        {
            Sequence seq = DOTween.Sequence();
            seq.SetLoops(-1);
            seq.Append(transform.DOLocalMoveY(endPostion.y, speedTimeY).SetEase(easeY).SetDelay(delayTime));
            seq.Append(transform.DOLocalMoveY(startPosition.y, speedTimeY).SetEase(easeY).SetDelay(delayTime));
        }

        if (endPostion.z != startPosition.z)
        {
            Sequence seq = DOTween.Sequence();
            seq.SetLoops(-1);

            seq.Append(transform.DOLocalMoveZ(endPostion.z, speedTimeZ).SetEase(easeZ).SetDelay(delayTime));
            seq.Append(transform.DOLocalMoveZ(startPosition.z, speedTimeZ).SetEase(easeZ).SetDelay(delayTime));
        }
    }
}
