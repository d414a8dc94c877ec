using DG.Tweening;

public class ChangeScene {
    /// <summary>
    /// Loads the scene through Loading once the screen has faded out for the given seconds.
    /// </summary>
    public static void StartChange(string name, float time)
    {
        DOVirtual.DelayedCall(time, delegate()
        {
            Loading.LoadScene(name);
        });
    }
}
