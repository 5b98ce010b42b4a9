/*
 * Runs the coin shop dialog. Start shows the coin count and either asks CrossPlatform for the
 * details of the four store products or, if TheGame already caches them, fills the price labels.
 * All store results come back as string messages through CrossPlatform events that are registered
 * while the dialog is enabled: the product list, a purchase result, a restore and a finished
 * reward video. Coin packs and videos add coins in player prefs and confirm with an alert, while
 * the double-coin product sets the remove-ads and double-coin flags instead.
 */
using Lean;
using System.Text;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GameShopUI : MonoBehaviour {
    public GameObject GameMainDialog;
    
    public Text Price200Coin;
    public Text Price500Coin;
    public Text Price1100Coin;
    public Text PriceDoubleCoin;
    public TextMeshProUGUI CoinText;

    public AudioClip sound_coins;
    
    // Use this for initialization
    void Start () {
        UpdateCoinText();
        if (CrossPlatform.Instance.IsNetworkAvailable()) {
            // An empty cache means prices have not been loaded yet; the request is a
            // comma-separated list of identifiers, and the reply arrives in OnPurchaseItemsLoaded.
            if (TheGame.Instance.PurchaseItems.Count == 0) {
                StringBuilder sb = new StringBuilder ();
                sb.Append ("com.ixrenex.games.unity.gogogo.doublecoin");
                sb.Append (",");
                sb.Append ("com.ixrenex.games.unity.gogogo.one");
                sb.Append (",");
                sb.Append ("com.ixrenex.games.unity.gogogo.two");
                sb.Append (",");
                sb.Append ("com.ixrenex.games.unity.gogogo.four");
                CrossPlatform.Instance.GetAllPurchasableItems (sb.ToString ());
            } else {
                UpdatePrice ();
            }
        } else {
            TheGame.Instance.ShowAlertDialog("NoNetworkConnection", "OK");
        }
    }

    public void OnBack()
    {
        SoundManager.Instance.PlayClickSound();
        GameMainDialog.SetActive(true);
        gameObject.SetActive(false);
    }
    
    public void GetCoinByVideo()
    {
        SoundManager.Instance.PlayClickSound();
        // Without a loaded reward video an alert is shown instead; coins are added in
        // OnVideoWatched once the video completes.
        if (CrossPlatform.Instance.HasRewardAD())
        {
            CrossPlatform.Instance.ShowRewardAD();
        }
        else
        {
            TheGame.Instance.ShowAlertDialog("NoVideo","OK");
        }
    }

    public void RestoreIap()
    {
        SoundManager.Instance.PlayClickSound();
        CrossPlatform.Instance.RestoreItems();
    }

    public void BuyCoinByProductIdentifiers(string productIdentifiers)
    {
        SoundManager.Instance.PlayClickSound();
        // The result arrives later in OnBuyItemFinished rather than from this call.
        CrossPlatform.Instance.BuyItem (productIdentifiers);
    }

    void OnEnable()
    {
        // Listeners exist only while the dialog is enabled, so store replies that arrive while it
        // is hidden are not handled here.
        CrossPlatform.Instance.OnGetAllPurchasableItemsFinishedEvent.AddListener (OnPurchaseItemsLoaded);
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.AddListener(OnVideoWatched);
        CrossPlatform.Instance.OnBuyItemFinishedEvent.AddListener(OnBuyItemFinished);
        CrossPlatform.Instance.OnIAPRestoreFinishedEvent.AddListener(OnRestoreIAP);
    }
    
    void OnDisable()
    {
        CrossPlatform.Instance.OnGetAllPurchasableItemsFinishedEvent.RemoveListener (OnPurchaseItemsLoaded);
        CrossPlatform.Instance.OnRewardVideoCompleteEvent.RemoveListener(OnVideoWatched);
        CrossPlatform.Instance.OnBuyItemFinishedEvent.RemoveListener(OnBuyItemFinished);
        CrossPlatform.Instance.OnIAPRestoreFinishedEvent.RemoveListener (OnRestoreIAP);
    }

    public void OnBuyItemFinished(string msg)
    {
        if (msg.Length > 0)
        {
            // The message has the form identifier:status, and only status "1" counts as a success;
            // an empty message is ignored without any alert.
            string[] jsons = msg.Split(':');
            if (jsons.Length >= 2 && "1".Equals (jsons[1])) {
                if ("com.ixrenex.games.unity.gogogo.doublecoin".Equals (jsons [0])) {
                    GamePlayerPrefs.SetInt ("HasBuyRemoveAds", 1);
                    GamePlayerPrefs.SetInt ("HasBuyDoubleCoins", 1);
                    TheGame.Instance.HideBannerAd ();
                    TheGame.Instance.ShowAlertDialog ("LocalBuyOk", "OK");
                } else if ("com.ixrenex.games.unity.gogogo.one".Equals (jsons [0])) {
                    int coin = 200;
                    // The first purchase of each coin pack gives a bonus, for example 350 instead
                    // of 200 coins; the flag is set afterwards, so later packs pay the base
                    // amount.
                    if (GamePlayerPrefs.GetInt ("KeyFirstBuy200Coins") == 0) {
                        coin = 350;
                    }
                    GamePlayerPrefs.SetInt ("KeyFirstBuy200Coins", 1);
                    AddCoins (coin);
                } else if ("com.ixrenex.games.unity.gogogo.two".Equals (jsons [0])) {
                    int coin = 500;
                    if (GamePlayerPrefs.GetInt ("KeyFirstBuy500Coins") == 0) {
                        coin = 800;
                    }
                    GamePlayerPrefs.SetInt ("KeyFirstBuy500Coins", 1);
                    AddCoins (coin);
                } else if ("com.ixrenex.games.unity.gogogo.four".Equals (jsons [0])) {
                    int coin = 1100;
                    if (GamePlayerPrefs.GetInt ("KeyFirstBuy1100Coins") == 0) {
                        coin = 1700;
                    }
                    GamePlayerPrefs.SetInt ("KeyFirstBuy1100Coins", 1);
                    AddCoins (coin);
                }
            }
            else
            {
                TheGame.Instance.ShowAlertDialog("BuyFail", "OK");
            }
        }
    }
    
    public void OnRestoreIAP(string msg)
    {
        // Only the double-coin product is restored; restore messages for coin packs change
        // nothing.
        if ("com.ixrenex.games.unity.gogogo.doublecoin".Equals (msg)) {
            GamePlayerPrefs.SetInt ("HasBuyRemoveAds", 1);
            GamePlayerPrefs.SetInt ("HasBuyDoubleCoins", 1);
            TheGame.Instance.ShowAlertDialog ("LocalBuyOk", "OK");
            TheGame.Instance.HideBannerAd ();
        }
    }

    private void OnPurchaseItemsLoaded(string msg)
    {
        if (msg.Length > 0)
        {
            // Items are separated by '^' and fields by '&' in the order identifier, title,
            // description, price, as in "id&Coins&Desc&$0.99"; entries without exactly four fields
            // are dropped.
            string[] jsons = msg.Split('^');
            if (jsons.Length > 0)
            {
                // The cache is replaced rather than appended to, so a repeated load does not
                // duplicate products.
                TheGame.Instance.PurchaseItems.Clear();
                for (int i = 0; i < jsons.Length; i++)
                {
                    string[] jsonItem = jsons[i].Split('&');
                    if (jsonItem.Length == 4)
                    {
                        PurchasItem item = new PurchasItem();
                        item.Identifer = jsonItem[0];
                        item.Title = jsonItem[1];
                        item.Description = jsonItem[2];
                        item.Price = jsonItem[3];
                        TheGame.Instance.PurchaseItems.Add(item);
                    }
                }
                UpdatePrice();
            }
        }
    }
    
    private void OnVideoWatched()
    {
        AddCoins(GameData.VideoGetCoins);
    }

    private void AddCoins(int addCounts)
    {
        SoundManager.Instance.PlaySound(sound_coins);
        int current = GamePlayerPrefs.GetInt("CoinCount");
        current += addCounts;
        GamePlayerPrefs.SetInt("CoinCount", current);
        // The translated tip is used as a format string, with the added coin count as its first
        // argument.
        string tip = LeanLocalization.GetTranslation("GetCoinTip").Text;
        string ok = LeanLocalization.GetTranslation("OK").Text;
        CrossPlatform.Instance.ShowAlertDialog(string.Format(tip, addCounts),ok);
        UpdateCoinText();
    }

    private void UpdatePrice()
    {
        // Each cached product updates its own label; unknown identifiers are ignored, and labels
        // without a matching product keep their text.
        foreach (PurchasItem item in TheGame.Instance.PurchaseItems)
        {
            if ("com.ixrenex.games.unity.gogogo.doublecoin".Equals(item.Identifer))
            {
                PriceDoubleCoin.text = item.Price;
            }
            else if ("com.ixrenex.games.unity.gogogo.one".Equals(item.Identifer))
            {
                Price200Coin.text = item.Price;
            }
            else if ("com.ixrenex.games.unity.gogogo.two".Equals(item.Identifer))
            {
                Price500Coin.text = item.Price;
            }
            else if ("com.ixrenex.games.unity.gogogo.four".Equals(item.Identifer))
            {
                Price1100Coin.text = item.Price;
            }
        }
    }

    private void UpdateCoinText()
    {
        if (CoinText)
        {
            CoinText.text = GamePlayerPrefs.GetInt("CoinCount").ToString();
        }
    }
}
