/*
 * Lays out the continue-game dialog's coin and video options at start. When only one option is
 * usable (a rewarded ad with too few coins, or enough coins with no ad), the other is hidden, the
 * remaining one is centered and the tip is lowered from y 250 to 144; otherwise both options stay
 * in place. The tip is hidden once the saved continue flag is nonzero.
 */
using UnityEngine;

public class GameContinueUI : MonoBehaviour {

    public GameObject coinImage;
    public GameObject videoImage;
    public GameObject continueTip;

	// Use this for initialization
	void Start () {
        if(coinImage && videoImage)
        {
            int coinCount = GamePlayerPrefs.GetInt("CoinCount");
            continueTip.transform.localPosition = new Vector3(-41, 250, 0);
            if (CrossPlatform.Instance.HasRewardAD() && coinCount < GameData.ContinuePlayCoins)
            {
                coinImage.SetActive(false);
                videoImage.transform.localPosition = new Vector3(0, 0, 0);
                continueTip.transform.localPosition = new Vector3(-41, 144, 0);
            }
            else if(!CrossPlatform.Instance.HasRewardAD() && coinCount >= GameData.ContinuePlayCoins)
            {
                videoImage.SetActive(false);
                coinImage.transform.localPosition = new Vector3(0, 0, 0);
                continueTip.transform.localPosition = new Vector3(-41, 144, 0);
            }

            if(GamePlayerPrefs.GetInt("KeyHasContinueGame") != 0)
            {
                continueTip.SetActive(false);
            }
        }
    }
}
