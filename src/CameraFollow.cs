/*
 * Runs in LateUpdate, so the target has already moved for the frame. With no target assigned it
 * does nothing.
 */
using UnityEngine;

/// <summary>
/// 相机跟随英雄的x，保持自己的y和z
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public Transform target;

    [Header("相机与目标在x上的距离")]
    public float offsetX = 0f;

    void LateUpdate()
    {
        if (target)
        {
            transform.position = new Vector3(target.position.x + offsetX, transform.position.y, transform.position.z);
        }
    }
}
