/*
 * Moves an object between its start position and start plus moveDistance forever, beginning
 * waitTime seconds after Start. Each leg waits delayTime before moving, via SetDelay on the tween
 * inside the sequence. Stop kills the loop.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
///  可循环移动的物体
/// </summary>
public class LoopMove : MonoBehaviour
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

    private Sequence sequnce;

    [Header("动画插值类型，相当于cocos的ActionEase")]
    public Ease ease = Ease.Linear;

    IEnumerator Start()
    {
        startPosition = transform.localPosition;
        endPostion = startPosition + moveDistance;

        yield return new WaitForSeconds(waitTime);

        sequnce = DOTween.Sequence();

        sequnce.SetLoops(-1);
        sequnce.Append(transform.DOLocalMove(endPostion, speedTime).SetEase(ease).SetDelay(delayTime));
        sequnce.Append(transform.DOLocalMove(startPosition, speedTime).SetEase(ease).SetDelay(delayTime));
    }

    public void Stop()
    {
        // sequnce stays null until the waitTime delay has passed, so a call before then kills
        // nothing.
        if(sequnce != null)
        {
            sequnce.Kill();
        }
    }
}
