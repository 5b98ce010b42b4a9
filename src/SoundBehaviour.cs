/*
 * Registers this object's SoundDetail with SoundBehaviourEngine while the object is enabled, only
 * when waitTime is positive, and removes it on disable. On the first enable, OnEnable runs before
 * Start, so the detail is registered before Start assigns its AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundBehaviour : MonoBehaviour
{
    public SoundDetail soundDetail;    

    void Start()
    {
        soundDetail.sound = GetComponent<AudioSource>();
    }
	
    void OnEnable()
    {
        if(soundDetail.waitTime <= 0)
        {
            return;
        }
        SoundBehaviourEngine.AddSoundDetail(soundDetail);
    }
    void OnDisable()
    {
        SoundBehaviourEngine.removeSoundDetail(soundDetail);
    }
}
