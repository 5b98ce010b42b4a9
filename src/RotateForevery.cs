/*
 * After waitTime, keeps adding angles to the local rotation at a constant rate; for example, (0,
 * 360, 0) with speedTime 2 gives one full turn every 2 seconds.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RotateForevery : MonoBehaviour {

    [Header("旋转角度")]
    public Vector3 angles;

    [Header("旋转Angles度需要的时间")]
    public float speedTime;

    [Header("延迟多少秒开始执行")]
    public float waitTime;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(waitTime);

        var seq = DOTween.Sequence().SetLoops(-1);
        seq.Append(transform.DOLocalRotate(angles, speedTime, RotateMode.LocalAxisAdd).SetEase(Ease.Linear));
    }
}
