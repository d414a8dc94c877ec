// Stand-in for the rate-me prompt: no store page to send the player to, so the prompt is printed and
// closed at once.
using UnityEngine;

namespace WelbeVel.Rateme;

public class RatemeLevelHandler
{
    static RatemeLevelHandler instance = new RatemeLevelHandler();
    public static RatemeLevelHandler GetInstance() => instance;
    public void CompleteLevel(string level, System.Action done)
    {
        Debug.Log("Rate-me prompt after level " + level);
        done();
    }
}
