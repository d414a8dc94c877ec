/// <summary>
/// One level: its time, the seconds left that earn stars, the coins a star, the best stars so far,
/// whether it is unlocked and the scene it belongs to.
/// </summary>
public class LevelData {
    public float Time;
    public float g3st;
    public float g2st;
    public int money;
    public int nowStars;
    public bool isunlcok;
    public int belongscene;
}
