/*
 * Reads and writes settings, points, selections and unlocks through PlayerPrefs, with a Load_ and
 * a Save_ method for each of the music settings, sensitivity, points, selections and the second to
 * fifth motorcycles. Loads return the saved value or a default and never write anything. Saves
 * take the current CommonData value, so a caller must change CommonData first and save after. The
 * track-and-time unlocks share one Load_Trace and Save_Trace pair keyed by a string the caller
 * builds.
 */
using UnityEngine;

/// <summary>
/// Saves CommonData through PlayerPrefs, each value under its own field name. Nothing saved yet
/// gives both music settings on, a sensitivity of 0.5 and 0 for the rest.
/// </summary>
public static class DataBaseHelper
{
    public static int Load_gameMusic()
    {
        // The default of 1 means a player with nothing saved has the game music on.
        return PlayerPrefs.GetInt("gameMusic", 1);
    }

    public static void Save_gameMusic()
    {
        PlayerPrefs.SetInt("gameMusic", CommonData.gameMusic);
    }

    public static int Load_menuMusic()
    {
        return PlayerPrefs.GetInt("menuMusic", 1);
    }

    public static void Save_menuMusic()
    {
        PlayerPrefs.SetInt("menuMusic", CommonData.menuMusic);
    }

    public static float Load_sensivity()
    {
        // With no saved value, sensitivity starts at the slider's middle, 0.5; the tests read it
        // back through the slider.
        return PlayerPrefs.GetFloat("sensivity", 0.5f);
    }

    public static void Save_sensivity()
    {
        PlayerPrefs.SetFloat("sensivity", CommonData.sensivity);
    }

    public static int Load_scores()
    {
        return PlayerPrefs.GetInt("scores", 0);
    }

    public static void Save_scores()
    {
        PlayerPrefs.SetInt("scores", CommonData.scores);
    }

    public static int Load_selectedMotorcycle()
    {
        // The default of 0 is the first motorcycle, since the index is 0-based.
        return PlayerPrefs.GetInt("selectedMotorcycle", 0);
    }

    public static void Save_selectedMotorcycle()
    {
        PlayerPrefs.SetInt("selectedMotorcycle", CommonData.selectedMotorcycle);
    }

    public static int Load_secondMotorcycle()
    {
        // Each motorcycle from the second on reads 0, not owned, until a purchase saves it.
        return PlayerPrefs.GetInt("secondMotorcycle", 0);
    }

    public static void Save_secondMotorcycle()
    {
        PlayerPrefs.SetInt("secondMotorcycle", CommonData.secondMotorcycle);
    }

    public static int Load_thirdMotorcycle()
    {
        return PlayerPrefs.GetInt("thirdMotorcycle", 0);
    }

    public static void Save_thirdMotorcycle()
    {
        PlayerPrefs.SetInt("thirdMotorcycle", CommonData.thirdMotorcycle);
    }

    public static int Load_fourthMotorcycle()
    {
        return PlayerPrefs.GetInt("fourthMotorcycle", 0);
    }

    public static void Save_fourthMotorcycle()
    {
        PlayerPrefs.SetInt("fourthMotorcycle", CommonData.fourthMotorcycle);
    }

    public static int Load_fifthMotorcycle()
    {
        return PlayerPrefs.GetInt("fifthMotorcycle", 0);
    }

    public static void Save_fifthMotorcycle()
    {
        PlayerPrefs.SetInt("fifthMotorcycle", CommonData.fifthMotorcycle);
    }

    public static int Load_selectedTrace()
    {
        // The default of 0 is 0 * 4 + 0: the first track in the morning.
        return PlayerPrefs.GetInt("selectedTrace", 0);
    }

    public static void Save_selectedTrace()
    {
        PlayerPrefs.SetInt("selectedTrace", CommonData.selectedTrace);
    }

    /// <summary>
    /// A track-and-time unlock, such as "secondTraceNight".
    /// </summary>
    public static int Load_Trace(string key)
    {
        // A key that was never saved reads 0, not owned.
        return PlayerPrefs.GetInt(key, 0);
    }

    /// <summary>
    /// Saves the track-and-time unlock named by key as owned, under the key that Load_Trace reads.
    /// </summary>
    public static void Save_Trace(string key)
    {
        // Always stores 1, whatever CommonData holds; nothing here writes 0 for a slot.
        PlayerPrefs.SetInt(key, 1);
    }
}
