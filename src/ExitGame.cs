/*
 * Quits the application on Yes; on No it destroys this dialog object.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	void Start () {
	}
    public void Yes()
    {
        Application.Quit();
    }
    public void No()
    {
        Destroy(gameObject);
    }
}
