/*
 * Walks an animal along a route using one DOTween sequence that is built in Start and loops
 * forever. The animal turns and walks to each StayPosition in parent-local space, then idles
 * there. It then returns to where it stood at Start, idles, and turns back toward the first point.
 * Callbacks placed between the tweens set the Animator state and speed for each leg.
 */
using System;
using DG.Tweening;
using UnityEngine;

[Serializable]
public class StayPosition
{
    [Header("移动到该位置需要的时间")]
    public float moveToTime = 2;

    [Header("移动到该位置时动画播放速度")]
    public float moveAnimationSpeed = 2;

    [Header("在该位置停留的时间")]
    public int stayTime = 2; 

    [Header("停留在该位置时动画播放速度")]
    public float stayAnimationSpeed = 1;

    [Header("移动到改点前转身需要的时间")]
    public float rotateTime = 0.3f;

    [Header("位置坐标")]
    public Vector3 position = Vector3.zero;
}

public class AnimalBehaviru : MonoBehaviour
{
    [Header("动物行走时停留的位置点，最后会回到动物最开始摆放的位置")]
    public StayPosition[] positions;

    [Header("移动到开始位置需要的时间")]
    public float moveToStartTime = 2;

    [Header("移动到开始位置时动画播放速度")]
    public float moveToStartAnimationSpeed = 2;

    [Header("在开始位置停留的时间")]
    public int stayOnStartTime = 2;

    [Header("停留在开始位置时动画播放速度")]
    public float stayOnStartAnimationSpeed = 1;

    [Header("移动到开始位置前转身需要的时间")]
    public float rotateTime = 0.3f;

    void Start()
    {
        Sequence squence = DOTween.Sequence();
        squence.SetLoops(-1);

        Animator anim = GetComponent<Animator>();
        // Positions are local to the parent, so they are turned into world points for LookAt. The
        // first leg is faced here because the loop skips the turn for entry 0. positions must hold
        // at least one entry.
        transform.LookAt(transform.parent.TransformPoint(positions[0].position));
        anim.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Run);
        anim.speed = positions[0].moveAnimationSpeed;
        for (int i=0; i<positions.Length; i++)
        {
            // Declared inside the loop so that each callback captures its own entry and not the
            // last one.
            StayPosition sp = positions[i];
            if(i > 0)
            {
                squence.AppendCallback(() =>
                {
                    anim.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Run);
                    anim.speed = sp.moveAnimationSpeed;
                });
                squence.Append(transform.DOLookAt(transform.parent.TransformPoint(sp.position), sp.rotateTime));
            }  

            squence.Append(transform.DOLocalMove(sp.position, sp.moveToTime).SetEase(Ease.Linear));
            squence.AppendCallback(() =>
            {
                anim.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Idel);
                anim.speed = sp.stayAnimationSpeed; 
            });
            // stayTime is an int, so the pauses at each point are whole seconds.
            squence.AppendInterval(sp.stayTime);
        }

        squence.AppendCallback(() =>
        {
            anim.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Run);
            anim.speed = moveToStartAnimationSpeed;
        });

        // transform.position and localPosition are read now, while the sequence is built, so these
        // tweens return to the start pose and not to wherever the animal is when they run.
        squence.Append(transform.DOLookAt(transform.position, rotateTime));
        squence.Append(transform.DOLocalMove(transform.localPosition, moveToStartTime).SetEase(Ease.Linear));
        squence.AppendCallback(() =>
        {
            anim.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Idel);
            anim.speed = stayOnStartAnimationSpeed;
        });
        squence.AppendInterval(stayOnStartTime);

        StayPosition startSP = positions[0];
        squence.AppendCallback(() =>
        {
            anim.SetInteger(AnimalAnimationHelper.StateName, AnimalAnimationHelper.StateValue.Run);
            anim.speed = startSP.moveAnimationSpeed;
        });
        // Turns toward entry 0 at the end of each pass, because the next pass begins with the walk
        // to entry 0 and has no turn of its own.
        squence.Append(transform.DOLookAt(transform.parent.TransformPoint(startSP.position), startSP.rotateTime));
        
    }
}
