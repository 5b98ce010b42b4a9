/*
 * Setting AnimationSpeed changes the speed of the first Animator on this object or below.
 */
using UnityEngine;

/// <summary>
/// 设置物体动画的播放速度
/// </summary>
public class AnimationSpeedSetting : MonoBehaviour
{
    public float AnimationSpeed
    {
        set { GetComponentInChildren<Animator>().speed = value; }
    }
}
