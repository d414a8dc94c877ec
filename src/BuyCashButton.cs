/*
 * Starts an in-app purchase for its key. On success it adds AddCoin to the user's money and, if
 * removeAd is set, turns off interstitial ads.
 */
using UnityEngine;

public class BuyCashButton : ZallalinComponent {
    public string key;
    public int AddCoin;
    public bool removeAd;
	void Start () {
	}
	
	public void ClickBuy(){
		ZallalinSDK.Instance().BillItem(this, key);
	}
	
	public override void BuySucceeded(){
        Main.Sington().GetUserData().money += AddCoin;
        Debug.Log("BuyOK");
        if (removeAd)
        {
            ZallalinSDK.Instance().CloseAdMobeInterstitialAllTheTime();
        }
	}
}
