/*
 * Clones the first child once per coin and flies each clone from this object's position to target
 * in 0.5 seconds with an InQuad ease, each starting 0.05 seconds after the previous one. Each
 * clone is then destroyed and OnUpdateCoinText raised. mFlyingCount sums all coins still flying
 * across calls, so only the last landing removes the listeners and hides the object. Three coins
 * land at 0.5, 0.55 and 0.6 seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 金币飞向金币标签的效果，每到达一个金币更新一次金币数
/// </summary>
public class CoinsFlyEffect : MonoBehaviour
{
    public UnityEvent OnUpdateCoinText = new UnityEvent();

    private int mFlyingCount;

    public void handleAnimation(int coins, Vector3 target)
    {
        GameObject coinImage = transform.GetChild(0).gameObject;
        mFlyingCount += coins;

        for (int i = 0; i < coins; i++)
        {
            GameObject coin = Instantiate(coinImage, transform);
            coin.transform.position = transform.position;
            coin.SetActive(true);

            var sequence = DOTween.Sequence();
            sequence.AppendInterval(i * 0.05f);
            sequence.Append(coin.transform.DOMove(target, 0.5f).SetEase(Ease.InQuad));
            sequence.AppendCallback(() =>
            {
                Destroy(coin);
                OnUpdateCoinText.Invoke();

                mFlyingCount--;
                if (mFlyingCount == 0)
                {
                    OnUpdateCoinText.RemoveAllListeners();
                    gameObject.SetActive(false);
                }
            });
        }
    }
}
