using UnityEngine;
using Billing;

// The shop's money purchases: sends them to the billing store and applies what was bought.
public class SS_OpenIAB : MonoBehaviour {

    public static SS_OpenIAB Instance;

    public static int ScoreDoubler_Purchased = 1;

    const int bonusPackAmount = 10;

    void Awake () {
        Instance = this;
    }

    void Start () {
        if (PlayerData.Instance.IsScoreDoubler_Purchased())
            ScoreDoubler_Purchased = 2;
    }

    // Called by the shop's buttons with the item's name: no_ads, score_doubler, open_all_missions,
    // thank_us, bonuses_0, bonuses_1 or bonuses_2.
    public void Purchase(string sku)
    {
        BillingStore.Purchase(sku, PurchaseSucceeded, PurchaseFailed);
    }

    void PurchaseSucceeded(string sku)
    {
        switch (sku)
        {
            case "no_ads":
                PlayerData.Instance.Set_NoAds_Purchased();
                break;
            case "score_doubler":
                PlayerData.Instance.Set_ScoreDoubler_Purchased();
                ScoreDoubler_Purchased = 2;
                break;
            case "open_all_missions":
                PlayerData.Instance.Set_OpenAllMissions_Purchased();
                break;
            case "thank_us":
                Shop.Instance.Gift();
                break;
            default:
                Shop.Instance.BuyBonusForMoney(int.Parse(sku.Substring("bonuses_".Length)), bonusPackAmount);
                break;
        }
        Settings_Game.Instance.Message("PurchaseSucceded");
    }

    void PurchaseFailed(string sku, string error)
    {
        Settings_Game.Instance.Message("PurchaseFailed");
    }
}
