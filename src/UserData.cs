/// <summary>
/// The player's coins and the level, car and scene that are played.
/// </summary>
public class UserData {
    public int money;
    public int nowlevel = 1;
    public int nowcar = 1;
    public int nowScene = 1;
}
