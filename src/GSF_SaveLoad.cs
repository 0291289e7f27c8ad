using UnityEngine;

/// <summary>
/// Keeps SaveData.Instance in PlayerPrefs.
/// </summary>
public static class GSF_SaveLoad
{
    const string LevelKey = "Level";

    public static void SaveProgress()
    {
        PlayerPrefs.SetInt(LevelKey, SaveData.Instance.Level);
        PlayerPrefs.Save();
    }

    // A new save keeps the defaults of SaveData.
    public static void LoadProgress()
    {
        if (PlayerPrefs.HasKey(LevelKey))
        {
            SaveData.Instance.Level = PlayerPrefs.GetInt(LevelKey);
        }
    }

    public static void DeleteProgress()
    {
        PlayerPrefs.DeleteKey(LevelKey);
        PlayerPrefs.Save();
    }
}
