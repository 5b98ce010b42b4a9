/*
 * Fires cannon shells in rounds while the game is playing. Each frame, Update runs FireShell,
 * which advances three counters with Time.deltaTime. It waits roundWaitTime, fires countPerRound
 * shells spaced by perFireTime, then resets for the next round. Each shell is a copy of a child
 * object; a tween pushes it along local Z and then destroys it.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 大炮发射炮弹
/// </summary>
public class CannonFire : MonoBehaviour
{
    private float roundWaitTimePassed;
    private int currentFiredCount = 0;

    [Header("每发炮弹等待时间")]
    public float perFireTime;
    private float perFireTimePassed = 0;
    private Animator anim;

    private GameObject shellPrefab; 

    [Header("每轮等待时间")]
    public float roundWaitTime = 3;

    [Header("每轮发射数量")]
    public int countPerRound = 2;

    [Header("炮弹发射距离")]
    public float shellDistance = 60;

    [Header("炮弹运动到指定距离需要的时间")]
    public float shellSpeedTime = 3;

    void Start()
    {
        anim = transform.Find("Stuff_cannon").gameObject.GetComponent<Animator>();
        shellPrefab = transform.Find("Stuff_ball").gameObject;
    }

    /// <summary>
    /// 发射一个炮弹
    /// </summary>
    private IEnumerator FireShell()
    {
        // Example with roundWaitTime 3, countPerRound 2 and perFireTime 0.5: after 3 s of frames,
        // a shell goes out every 0.5 s until two are fired. The next call resets the round and the
        // 3 s wait starts over.
        if (roundWaitTimePassed >= roundWaitTime)
        {
            if (currentFiredCount < countPerRound)
            {
                if (perFireTimePassed >= perFireTime)
                {
                    // If the animator is already in Fire, it is set to Idel for one frame first,
                    // so that setting Fire again is seen as a new change.
                    if (anim.GetInteger(CannonAnimationHelper.StateName) == CannonAnimationHelper.StateValue.Fire)
                    {
                        anim.SetInteger(CannonAnimationHelper.StateName, CannonAnimationHelper.StateValue.Idel);
                        yield return new WaitForEndOfFrame();
                    }

                    anim.SetInteger(CannonAnimationHelper.StateName, CannonAnimationHelper.StateValue.Fire);

                    GameObject shell = Instantiate(shellPrefab, transform);

                    // Copies the template child's world pose, so the shell starts exactly where
                    // that child sits.
                    shell.transform.position = shellPrefab.transform.position;
                    shell.transform.rotation = shellPrefab.transform.rotation;
                    Sequence se = DOTween.Sequence();
                    // Moves along the cannon's local Z, because the shell is parented to the
                    // cannon.
                    se.Append(shell.transform.DOLocalMoveZ(shellDistance, shellSpeedTime));
                    se.AppendCallback(() =>
                    {
                        shell.transform.DOKill();
                        Destroy(shell);
                    });
                    perFireTimePassed = 0;
                    currentFiredCount += 1;
                }
                else
                {
                    perFireTimePassed += Time.deltaTime;
                }
            }
            else
            {
                roundWaitTimePassed = 0;
                currentFiredCount = 0;
            }
        }
        else
        {
            roundWaitTimePassed += Time.deltaTime;
        }
    }

    void Update()
    {
        // The counters only advance during GamePlaying, so any other status freezes the firing
        // schedule.
        if (TheGame.Instance.CurrentStatus == TheGame.GameStatus.GamePlaying)
        {
            StartCoroutine(FireShell());
        }
    }
}
