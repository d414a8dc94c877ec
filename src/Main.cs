/// <summary>
/// The game's data for every scene: the player's UserData and the level table.
/// </summary>
public class Main {
    static Main instance;
    UserData userData = new UserData();
    // Time is the level's seconds; g3st and g2st are the seconds left that earn a star, and money
    // is the coins paid for each star.
    LevelData[] levels = new LevelData[]
    {
        new LevelData { Time = 120, g3st = 60, g2st = 30, money = 100, belongscene = 1, isunlcok = true },
        new LevelData { Time = 150, g3st = 75, g2st = 40, money = 150, belongscene = 1 },
        new LevelData { Time = 180, g3st = 90, g2st = 50, money = 200, belongscene = 2 },
    };
    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
        }
        return instance;
    }
    public UserData GetUserData()
    {
        return userData;
    }
    /// <summary>
    /// Levels count from 1; null past the last level.
    /// </summary>
    public LevelData GetNowLevelData(int level)
    {
        if (level > levels.Length)
        {
            return null;
        }
        return levels[level - 1];
    }
}
