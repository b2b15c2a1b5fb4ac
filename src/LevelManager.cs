/// <summary>
/// The number of the level being played, counted from 1.
/// </summary>
public class LevelManager
{
    public static int LevelInt = 1;
}
