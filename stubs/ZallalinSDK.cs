// Stand-in for the ad and billing SDK: no ads or store here. An ad is printed until ads are closed;
// billing answers unpaid unless a test's own call sets answerPaid.
using UnityEngine;

public class ZallalinSDK
{
    static ZallalinSDK instance = new ZallalinSDK();
    public bool answerPaid;
    public bool adsClosed;
    public static ZallalinSDK Instance() => instance;
    public void BillItem(ZallalinComponent buyer, string key)
    {
        Debug.Log("Billing " + key + (answerPaid ? ": paid" : ": unpaid"));
        if (answerPaid) buyer.BuySucceeded();
    }
    public void ShowInterstisialAdmob()
    {
        if (!adsClosed) Debug.Log("Ad shows");
    }
    public void CloseAdMobeInterstitialAllTheTime() => adsClosed = true;
}

public class ZallalinComponent : MonoBehaviour
{
    public virtual void BuySucceeded() { }
}
