/*
 * Shows the user's money in a text field, refreshing every half second, and opens the shop scene
 * on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class Coins : MonoBehaviour {
    public Text text;
	// Use this for initialization
	void Start () {
        InvokeRepeating("FreashCoins",0.01f,0.5f);
	}
    void FreashCoins()
    {
        text.text = string.Empty + Main.Sington().GetUserData().money;
    }
	public void OnShop()
	{
		ChangeScene.StartChange("Shop",2.0f);
	}
}
