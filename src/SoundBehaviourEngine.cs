/*
 * Plays registered sounds on a repeating timer. SoundDetail holds an AudioSource, a start delay,
 * an interval and two running counters. A lazily created SoundBehaviourEngine, kept across scene
 * loads, holds the list and advances every entry each frame. Playback goes through
 * SoundManager.PlaySound, so SoundManager must have run Awake first, and its sound switch applies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SoundDetail
{
    [HideInInspector]
    public AudioSource sound;

    [Header("间隔多少秒播放一次声音")]
    public float waitTime;

    [Header("场景加载后延迟多少秒开始播放声音")]
    public float delayTime;

    [HideInInspector]
    public float timePassAfterLastPlay;

    [HideInInspector]
    public float timeTotalPassed;
}

public class SoundBehaviourEngine : MonoBehaviour
{
    private List<SoundDetail> sounds = new List<SoundDetail>();

    private static object _lock = new object();
    private static bool isDestoryed = false;

    private static SoundBehaviourEngine instance = null;

    private static SoundBehaviourEngine Instance
    {
        get
        {
            // Once the engine object has been destroyed, add and remove calls do nothing instead
            // of building a new engine.
            if (isDestoryed)
            {
                return null;
            }

            lock (_lock)
            {
                if (instance == null)
                {
                    GameObject soundEngine = new GameObject("SoundBehaviourEngine");
                    soundEngine.AddComponent<SoundBehaviourEngine>();
                    instance = soundEngine.GetComponent<SoundBehaviourEngine>();
                    DontDestroyOnLoad(soundEngine);
                }
            }

            return instance;
        }
    }

    void OnDestroy()
    {
        isDestoryed = true;
    }

    public static void AddSoundDetail(SoundDetail detail)
    {
        // The Contains check stops an entry from being listed twice, which would advance its
        // counters twice per frame.
        if (Instance != null && detail != null && !Instance.sounds.Contains(detail))
        {
            Instance.sounds.Add(detail);
        }
    }

    public static void removeSoundDetail(SoundDetail detail)
    {
        if (Instance != null && detail != null && Instance.sounds.Contains(detail))
        {
            Instance.sounds.Remove(detail);
        }
    }

    void Update()
    {
        for (int i = 0; i < sounds.Count; i++)
        {
            SoundDetail sound = sounds[i];
            // Example with delayTime 1 and waitTime 2: about 1 s counts up timeTotalPassed, then
            // timePassAfterLastPlay must pass 2. The first play comes about 3 s after adding, then
            // roughly every 2 s.
            if (sound.timeTotalPassed > sound.delayTime)
            {
                if (sound.timePassAfterLastPlay > sound.waitTime)
                {
                    sound.timePassAfterLastPlay = 0;
                    SoundManager.Instance.PlaySound(sounds[i].sound);
                }
                else
                {
                    sound.timePassAfterLastPlay += Time.deltaTime;
                }
            }
            else
            {
                sound.timeTotalPassed += Time.deltaTime;
            }
        }
    }
}
