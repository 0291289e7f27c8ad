/// <summary>
/// The saved progress.
/// </summary>
public class SaveData
{
    public static SaveData Instance;

    // Highest unlocked level.
    public int Level = 1;
}
