/*
 * Loads every stored setting, score and unlock flag into the static CommonData fields when the
 * object wakes, copies them onto the settings controls and the menu music, and then pulses the
 * opacity of a prompt text every frame. Awake runs the loading once, before any Update. The fade
 * state in the three private fields is set there and then carried from frame to frame by
 * _ChangeTextAlfa.
 */
using UnityEngine;
using UnityEngine.UI;

public class Init : MonoBehaviour
{
    public Slider sensivitySlider;
    public Toggle toggleGameMusic;
    public Toggle toggleMenuMusic;
    public Text touchForStart;
    public AudioSource music;

    /// <summary>
    /// Alpha the prompt is currently easing toward; _ChangeTextAlfa flips it between 0.1 and 1.
    /// </summary>
    private float _targetA;
    private float _smoothTime;
    /// <summary>
    /// Rate of change that Mathf.SmoothDamp keeps between frames through its ref parameter, so it
    /// has to live in a field rather than a local.
    /// </summary>
    private float _velocityA;

    private void Awake()
    {
        _Initialization();
    }

    private void Update()
    {
        _ChangeTextAlfa();
    }

    private void _Initialization()
    {
        _InitializeCommonData();

        // SmoothDamp uses the scaled Time.deltaTime, so if a previous scene left timeScale at 0
        // the fade below would stand still.
        Time.timeScale = 1;
        _targetA = 1;
        _smoothTime = 0.5f;
        _velocityA = 0;
    }

    private void _InitializeCommonData()
    {
        CommonData.gameMusic = DataBaseHelper.Load_gameMusic();
        Debug.Log("gameMusic: " + CommonData.gameMusic);
        CommonData.menuMusic = DataBaseHelper.Load_menuMusic();
        Debug.Log("menuMusic: " + CommonData.menuMusic);
        CommonData.sensivity = DataBaseHelper.Load_sensivity();
        Debug.Log("sensivity: " + CommonData.sensivity);
        CommonData.scores = DataBaseHelper.Load_scores();
        Debug.Log("scores: " + CommonData.scores);
        CommonData.selectedMotorcycle = DataBaseHelper.Load_selectedMotorcycle();
        Debug.Log("selectedMotorcycle: " + CommonData.selectedMotorcycle);
        // The first motorcycle is set as owned on every start instead of being read from storage,
        // so it never appears locked.
        CommonData.firstMotorcycle = 1;
        CommonData.secondMotorcycle = DataBaseHelper.Load_secondMotorcycle();
        Debug.Log("secondMotorcycle: " + CommonData.secondMotorcycle);
        CommonData.thirdMotorcycle = DataBaseHelper.Load_thirdMotorcycle();
        Debug.Log("thirdMotorcycle: " + CommonData.thirdMotorcycle);
        CommonData.fourthMotorcycle = DataBaseHelper.Load_fourthMotorcycle();
        Debug.Log("fourthMotorcycle: " + CommonData.fourthMotorcycle);
        CommonData.fifthMotorcycle = DataBaseHelper.Load_fifthMotorcycle();
        Debug.Log("fifthMotorcycle: " + CommonData.fifthMotorcycle);
        CommonData.selectedTrace = DataBaseHelper.Load_selectedTrace();
        Debug.Log("selectedTrace: " + CommonData.selectedTrace);
        CommonData.firstTraceMorning = DataBaseHelper.Load_Trace("firstTraceMorning");
        Debug.Log("firstTraceMorning: " + CommonData.firstTraceMorning);
        // Likewise, the first trace's day variant is forced unlocked rather than loaded.
        CommonData.firstTraceDay = 1;
        CommonData.firstTraceEvening = DataBaseHelper.Load_Trace("firstTraceEvening");
        Debug.Log("firstTraceEvening: " + CommonData.firstTraceEvening);
        CommonData.firstTraceNight = DataBaseHelper.Load_Trace("firstTraceNight");
        Debug.Log("firstTraceNight: " + CommonData.firstTraceNight);
        CommonData.secondTraceMorning = DataBaseHelper.Load_Trace("secondTraceMorning");
        Debug.Log("secondTraceMorning: " + CommonData.secondTraceMorning);
        CommonData.secondTraceDay = DataBaseHelper.Load_Trace("secondTraceDay");
        Debug.Log("secondTraceDay: " + CommonData.secondTraceDay);
        CommonData.secondTraceEvening = DataBaseHelper.Load_Trace("secondTraceEvening");
        Debug.Log("secondTraceEvening: " + CommonData.secondTraceEvening);
        CommonData.secondTraceNight = DataBaseHelper.Load_Trace("secondTraceNight");
        Debug.Log("secondTraceNight: " + CommonData.secondTraceNight);
        CommonData.thirdTraceMorning = DataBaseHelper.Load_Trace("thirdTraceMorning");
        Debug.Log("thirdTraceMorning: " + CommonData.thirdTraceMorning);
        CommonData.thirdTraceDay = DataBaseHelper.Load_Trace("thirdTraceDay");
        Debug.Log("thirdTraceDay: " + CommonData.thirdTraceDay);
        CommonData.thirdTraceEvening = DataBaseHelper.Load_Trace("thirdTraceEvening");
        Debug.Log("thirdTraceEvening: " + CommonData.thirdTraceEvening);
        CommonData.thirdTraceNight = DataBaseHelper.Load_Trace("thirdTraceNight");
        Debug.Log("thirdTraceNight: " + CommonData.thirdTraceNight);
        CommonData.fourthTraceMorning = DataBaseHelper.Load_Trace("fourthTraceMorning");
        Debug.Log("fourthTraceMorning: " + CommonData.fourthTraceMorning);
        CommonData.fourthTraceDay = DataBaseHelper.Load_Trace("fourthTraceDay");
        Debug.Log("fourthTraceDay: " + CommonData.fourthTraceDay);
        CommonData.fourthTraceEvening = DataBaseHelper.Load_Trace("fourthTraceEvening");
        Debug.Log("fourthTraceEvening: " + CommonData.fourthTraceEvening);
        CommonData.fourthTraceNight = DataBaseHelper.Load_Trace("fourthTraceNight");
        Debug.Log("fourthTraceNight: " + CommonData.fourthTraceNight);
        CommonData.fifthTraceMorning = DataBaseHelper.Load_Trace("fifthTraceMorning");
        Debug.Log("fifthTraceMorning: " + CommonData.fifthTraceMorning);
        CommonData.fifthTraceDay = DataBaseHelper.Load_Trace("fifthTraceDay");
        Debug.Log("fifthTraceDay: " + CommonData.fifthTraceDay);
        CommonData.fifthTraceEvening = DataBaseHelper.Load_Trace("fifthTraceEvening");
        Debug.Log("fifthTraceEvening: " + CommonData.fifthTraceEvening);
        CommonData.fifthTraceNight = DataBaseHelper.Load_Trace("fifthTraceNight");
        Debug.Log("fifthTraceNight: " + CommonData.fifthTraceNight);

        // Play restarts a clip that is already playing from its beginning, so this check keeps a
        // running track from jumping back.
        if (!music.isPlaying)
        {
            music.Play();
        }

        // The settings screen stores menuMusic as 0 or 1, so the value doubles as the volume: 1
        // plays at full volume, and 0 leaves the source playing but silent.
        music.volume = CommonData.menuMusic;
        sensivitySlider.value = CommonData.sensivity;
        // A toggle is on only when the stored value is exactly 1; any other loaded value shows as
        // off.
        toggleGameMusic.isOn = CommonData.gameMusic == 1;
        toggleMenuMusic.isOn = CommonData.menuMusic == 1;
    }

    private void _ChangeTextAlfa()
    {
        // Unity's overloaded bool check is false both for an unassigned field and for a destroyed
        // Text, so in either case the pulse simply stops.
        if (!touchForStart)
        {
            return;
        }

        // Both thresholds sit inside the 0.1 to 1 range because SmoothDamp only approaches its
        // target and may never reach it exactly. Switching at 0.95 and 0.15 makes the direction
        // flip reliably: the text fades out to about 0.1, then back to full.
        if (touchForStart.color.a >= 0.95f)
        {
            _targetA = 0.1f;
        }
        if (touchForStart.color.a <= 0.15f)
        {
            _targetA = 1f;
        }

        // With _smoothTime at 0.5, the alpha closes most of the gap in roughly half a second. Only
        // the alpha channel changes; the RGB values are copied from the current color.
        var a = Mathf.SmoothDamp(touchForStart.color.a, _targetA, ref _velocityA, _smoothTime);
        touchForStart.color = new Color(touchForStart.color.r, touchForStart.color.g, touchForStart.color.b, a);
    }
}
