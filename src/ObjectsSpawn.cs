/*
 * Spawns random prefabs as children that slide carMoveDistance along local z over carSpeedTime
 * seconds and are destroyed on reaching that distance. Start pre-fills the lane at the spacing the
 * spawn interval would produce. Update emits a new object every waitTime seconds while the game is
 * playing, and removal runs every frame regardless of game state.
 */
using UnityEngine;
using DG.Tweening;

public class ObjectsSpawn : MonoBehaviour {
    [Header("间隔多少秒发射一个物体")]
    public float waitTime;

    private float passTime;

    [Header("该物体发射器能够发射的物体类型")]
    public GameObject[] carPrefabs;

    [Header("每种动物对应的动画播放速度,注意一定要和发射物体类型数组一样长")]
    public float[] animalAnimationSpeeds;

    [Header("物体移动距离")]
    public float carMoveDistance = 100f;

    [Header("物体移动速度")]
    public float carSpeedTime = 1f;

    void Start()
    {
        // The spacing equals speed times interval. Example: a distance of 100, carSpeedTime 1 and
        // waitTime 0.5 give a spacing of 50 and 2 objects, at z 0 and 50. carSpeedTime and
        // waitTime must be nonzero for this division.
        float waitDistance = carMoveDistance / carSpeedTime * waitTime;
        int count = Mathf.RoundToInt(carMoveDistance / waitDistance);
        int index = 0;
        for (int i = 0; i < count; i++)
        {
            index = Random.Range(0, carPrefabs.Length);
            Vector3 pos = new Vector3(0, 0, waitDistance * i);
            CreateOneObject(index, pos, Quaternion.identity);
        }
    }

    void Update()
    {
        if(TheGame.Instance.CurrentStatus == TheGame.GameStatus.GamePlaying)
        {
            if (passTime >= waitTime)
            {
                // Resetting to 0 drops any time past waitTime, so each interval runs slightly
                // longer than waitTime.
                passTime = 0;
                int index = Random.Range(0, carPrefabs.Length);
                this.CreateOneObject(index, Vector3.zero, Quaternion.identity);
            }
            else
            {
                passTime += Time.deltaTime;
            }
        }

        for(int i = transform.childCount - 1; i > -1; i--)
        {
            Transform trans = transform.GetChild(i);
            if(trans.localPosition.z >= carMoveDistance)
            {
                // The tween is killed before destroying, so it does not keep driving a destroyed
                // transform.
                trans.DOKill();
                Destroy(trans.gameObject);
            }
        }
    }

    private GameObject CreateOneObject(int index, Vector3 pos, Quaternion rotate)
    {
        GameObject obj = Instantiate(carPrefabs[index], transform);
        obj.transform.localPosition = pos;
        obj.transform.localRotation = rotate;
        // When speeds are given, the array is indexed with the prefab index, so it needs the same
        // length and each prefab needs an AnimationSpeedSetting.
        if(animalAnimationSpeeds.Length > 0)
        {
            obj.GetComponent<AnimationSpeedSetting>().AnimationSpeed = animalAnimationSpeeds[index];
        }

        Sequence seq = DOTween.Sequence();
        seq.Append(obj.transform.DOLocalMoveZ(obj.transform.localPosition.z + carMoveDistance, carSpeedTime).SetEase(Ease.Linear));
        return obj;
    }
}
