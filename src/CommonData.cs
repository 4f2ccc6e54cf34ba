/// <summary>
/// The settings, points and unlocks shared by the scenes. Init fills them from DataBaseHelper.
/// Unlocks are 1 when owned.
/// </summary>
public static class CommonData
{
    public static int gameMusic;
    public static int menuMusic;
    public static float sensivity;
    public static int scores;

    /// <summary>
    /// 0-based index into the motorcycles, 0 to 4.
    /// </summary>
    public static int selectedMotorcycle;
    public static int firstMotorcycle;
    public static int secondMotorcycle;
    public static int thirdMotorcycle;
    public static int fourthMotorcycle;
    public static int fifthMotorcycle;

    /// <summary>
    /// track * 4 + time, with the times in the order morning, day, night, evening.
    /// </summary>
    public static int selectedTrace;
    public static int firstTraceMorning;
    public static int firstTraceDay;
    public static int firstTraceEvening;
    public static int firstTraceNight;
    public static int secondTraceMorning;
    public static int secondTraceDay;
    public static int secondTraceEvening;
    public static int secondTraceNight;
    public static int thirdTraceMorning;
    public static int thirdTraceDay;
    public static int thirdTraceEvening;
    public static int thirdTraceNight;
    public static int fourthTraceMorning;
    public static int fourthTraceDay;
    public static int fourthTraceEvening;
    public static int fourthTraceNight;
    public static int fifthTraceMorning;
    public static int fifthTraceDay;
    public static int fifthTraceEvening;
    public static int fifthTraceNight;
}
