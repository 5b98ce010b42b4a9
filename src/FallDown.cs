/*
 * Makes an object move by moveDistance once a collider tagged PlayerCollider touches it. After
 * delayTime it moves linearly over speedTime and is then destroyed.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 当角色碰到了这个物体时，可以从某个位置降落到另一个位置
/// </summary>
public class FallDown : MonoBehaviour
{
    [Header("移动距离增量，正数向正向移动，负数则相反")]
    public Vector3 moveDistance;
    public float speedTime;
    public float delayTime;

    private Vector3 endPostion;

    void Start()
    {
        // The target is fixed at Start from the local position, so later moves of the object do
        // not change it.
        endPostion = transform.localPosition + moveDistance;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("PlayerCollider"))
        {
            Sequence sequnce = DOTween.Sequence();
            sequnce.AppendInterval(delayTime);
            sequnce.Append(transform.DOLocalMove(endPostion, speedTime).SetEase(Ease.Linear));

            //下落之后销毁物体
            sequnce.AppendCallback(() =>
            {
                Destroy(gameObject);
            });
        }
    }
}
