using UnityEngine;

/// <summary>
/// The game's time scale: 0 freezes play, 0.5 is slow motion.
/// </summary>
public class TimeManager {
    public static float scale
    {
        get
        {
            return Time.timeScale;
        }
        set
        {
            Time.timeScale = value;
        }
    }
}
