/// <summary>
/// The game's settings.
/// </summary>
public class DataManager {
    /// <summary>
    /// The ad version: trucks are bought with coins and reward videos are offered.
    /// </summary>
    public static bool isAdVersion = true;
}
