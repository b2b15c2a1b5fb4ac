/// <summary>
/// The player's progress; its instance exists from the start.
/// </summary>
public class DataSaver
{
    public static DataSaver instance = new DataSaver();

    public int completedLevels;
}
