/*
 * Paces an animal back and forth forever. After waitTime it builds a looping sequence: walk to
 * startPosition plus moveDistance, idle for delayTime, turn 180 degrees on local Y, walk back,
 * idle, and turn back. The Idel and Run switches are added only when delayTime is above zero;
 * otherwise the animator keeps the state it already has.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 可循环移动并转向带有动画的动物
/// </summary>
public class LoopAnimalMove : MonoBehaviour
{
    [Header("移动距离增量，正数向正向移动，负数则相反")]
    public Vector3 moveDistance;

    [Header("移动速度")]
    public float speedTime;

    [Header("延迟多少秒开始执行")]
    public float waitTime;

    [Header("每一次动画运行完后等待等待时间")]
    public float delayTime;

    private Vector3 startPosition;
    private Vector3 endPostion;

    private Animator animator;

    [Header("动画插值类型，相当于cocos的ActionEase")]
    public Ease ease = Ease.Linear;

    private Vector3 rotate = new Vector3(0, 180f, 0);
    private Vector3 rotateRev = new Vector3(0, -180f, 0);

    IEnumerator Start()
    {
        startPosition = transform.localPosition;
        // Both ends are taken before the wait, so the route uses the position at Start even if the
        // animal is moved during waitTime.
        endPostion = startPosition + moveDistance;

        yield return new WaitForSeconds(waitTime);

        Sequence sequnce = DOTween.Sequence();

        animator = gameObject.GetComponent<Animator>();

        //循环运动并播放动画
        sequnce.SetLoops(-1);
        sequnce.Append(transform.DOLocalMove(endPostion, speedTime).SetEase(ease));

        //待机动画
        if (delayTime > 0)
        {
            sequnce.AppendCallback(() =>
            {
                animator.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Idel);
            });
        }
     
        // With delayTime 0 this interval adds no time, so the turn follows the walk at once.
        sequnce.AppendInterval(delayTime);

        //运动动画
        if (delayTime > 0)
        {
            sequnce.AppendCallback(() =>
            {
                animator.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Run);
            });
        }

        // LocalAxisAdd adds 180 degrees to the current rotation. The -180 turn at the end cancels
        // it, so each pass ends facing the way it began.
        sequnce.Append(transform.DOLocalRotate(rotate, 0.2f, RotateMode.LocalAxisAdd).SetEase(ease));
        sequnce.Append(transform.DOLocalMove(startPosition, speedTime).SetEase(ease));

        if (delayTime > 0)
        {
            sequnce.AppendCallback(() =>
            {
                animator.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Idel);
            });
        }

        sequnce.AppendInterval(delayTime);

        //运动动画

        if (delayTime > 0)
        {
            sequnce.AppendCallback(() =>
            {
                animator.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Run);
            });
        }

        sequnce.Append(transform.DOLocalRotate(rotateRev, 0.2f, RotateMode.LocalAxisAdd).SetEase(ease));
    }
}
