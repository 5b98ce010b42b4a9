/*
 * After delayTime, rotates the object forever by adding startAngles and then backAngles to its
 * local rotation, each over speedTime seconds. When backAngles is the negative of startAngles the
 * object swings back and forth; otherwise the rotation accumulates every cycle.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class LoopRotate : MonoBehaviour
{
    [Header("开始的旋转过程需要的角度")]
    public Vector3 startAngles;

    [Header("回转的旋转过程需要的角度")]
    public Vector3 backAngles;

    [Header("旋转速度")]

    public float speedTime;

    [Header("延迟多少秒开始执行")]
    public float delayTime;

    [Header("动画插值类型，相当于cocos的ActionEase")]
    public Ease ease = Ease.Linear;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delayTime);

        Sequence seq = DOTween.Sequence().SetLoops(-1);

        seq.Append(transform.DOLocalRotate(startAngles, speedTime, RotateMode.LocalAxisAdd).SetEase(ease));
        seq.Append(transform.DOLocalRotate(backAngles, speedTime, RotateMode.LocalAxisAdd).SetEase(ease));
    }
}
