//Actively stores the player name and overall highscore
public static class PlayerData
{
    public static string PlayerName;
    /// <summary>
    /// Static fields outlive scene loads, so the high score lasts until the application exits.
    /// </summary>
    public static int HighScore = 0;
}
