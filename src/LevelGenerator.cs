using UnityEngine;

/// <summary>
/// The level number, kept in PlayerPrefs, and the colour scheme of the current level.
/// </summary>
public class LevelGenerator : MonoBehaviour
{
    [System.Serializable]
    public class ColorSheme
    {
        public Color EnemyPathColor;
    }

    public ColorSheme[] Shemes;

    public static ColorSheme CurrentSheme;

    public int CurrentLevel;

    public void OnStart()
    {
        CurrentLevel = PlayerPrefs.GetInt("Level", 1);
        CurrentSheme = Shemes[(CurrentLevel - 1) % Shemes.Length];
    }

    public void OnLevelComplete()
    {
        PlayerPrefs.SetInt("Level", CurrentLevel + 1);
    }
}
