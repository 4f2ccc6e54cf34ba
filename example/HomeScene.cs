/*
 * Builds the Home screen's objects as bare GameObjects, with one component each where a script
 * needs one, hands them to AU, Init and UserActions_Home through their public fields, and then
 * lets the host drive them. The constructor must run before Awake, and Awake before any Frame,
 * because Awake and Update read the fields set here. The music source and the three settings
 * controls are single objects shared by Init and UserActions_Home, so a change made through one
 * script is what the other reads. Each new HomeScene makes fresh objects but leaves CommonData and
 * PlayerPrefs untouched.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part for the Home scene: builds its objects as a fresh Home screen, wires them into
/// the scripts' public fields as the editor does, and sends Awake and Update by name.
/// </summary>
public class HomeScene
{
    /// <summary>
    /// Kept so Awake and Update can be sent to it; the host also reads its touchForStart text.
    /// </summary>
    public readonly Init init;
    /// <summary>
    /// Exposed so the host and the tests can call its Action_ methods and read its controls.
    /// </summary>
    public readonly UserActions_Home home;

    public HomeScene()
    {
        // One AudioSource shared by AU, Init and UserActions_Home, so a volume set by any of them
        // is the one the others and the printout see.
        var music = _Component<AudioSource>("music");
        var sensivitySlider = _Component<Slider>("sensivitySlider");
        var toggleGameMusic = _Component<Toggle>("toggleGameMusic");
        var toggleMenuMusic = _Component<Toggle>("toggleMenuMusic");

        var au = _Component<AU>("AU");
        au.music = music;

        init = _Component<Init>("Init");
        init.sensivitySlider = sensivitySlider;
        init.toggleGameMusic = toggleGameMusic;
        init.toggleMenuMusic = toggleMenuMusic;
        init.touchForStart = _Component<Text>("touchForStart");
        // Starts fully opaque white; HomeTests expects the alpha to be below 1 after the first
        // frame and to change on the next.
        init.touchForStart.color = new Color(1, 1, 1, 1);
        init.music = music;

        home = _Component<UserActions_Home>("UserActions_Home");
        // One image for each 0-based index 0 to 4 of CommonData.selectedMotorcycle; they start
        // active, and the printout treats the first active one as the motorcycle shown.
        home.imagesMoto = new GameObject[5];
        for (var i = 0; i < home.imagesMoto.Length; i++)
        {
            home.imagesMoto[i] = new GameObject("imageMoto" + (i + 1));
        }
        // Plain GameObjects start active, while the _Hidden ones start inactive, as panels that a
        // click opens later.
        home.buttonForStart = new GameObject("buttonForStart");
        home.imageBorder = _Hidden("imageBorder");
        home.loadingCanvas = _Hidden("loadingCanvas");
        home.progressBar = _Component<Image>("progressBar");
        home.textScores = _Component<Text>("textScores");
        home.textPrice = _Component<Text>("textPrice");
        home.textPriceTrace = _Component<Text>("textPriceTrace");
        home.textExitButton = _Component<Text>("textExitButton");
        // The starting label; the tests expect Next to change it to BACK and Exit on the track
        // screen to restore EXIT.
        home.textExitButton.text = "EXIT";
        home.canvasMotos = new GameObject("canvasMotos");
        home.canvasTraces = _Hidden("canvasTraces");
        home.canvasBack = _Hidden("canvasBack");
        home.canvasSetTrace = _Hidden("canvasSetTrace");
        home.canvasSetTime = _Hidden("canvasSetTime");
        home.canvasBuyTrace = _Hidden("canvasBuyTrace");
        home.canvasSettings = _Hidden("canvasSettings");
        home.giftMore = _Hidden("giftMore");
        home.giftGames = _Hidden("giftGames");
        home.giftClose = _Hidden("giftClose");
        home.imageLock = new GameObject("imageLock");
        home.imageLockMorning = new GameObject("imageLockMorning");
        home.imageLockDay = new GameObject("imageLockDay");
        home.imageLockEvening = new GameObject("imageLockEvening");
        home.imageLockNight = new GameObject("imageLockNight");
        home.buttonNext = new GameObject("buttonNext");
        // The Button component carries interactable, which the printout and the tests read to tell
        // whether Next is enabled.
        home.buttonNext.AddComponent<Button>();
        home.buttonGame = _Hidden("buttonGame");
        home.togglesTrace = new Toggle[5];
        for (var i = 0; i < home.togglesTrace.Length; i++)
        {
            home.togglesTrace[i] = _Component<Toggle>("toggleTrace" + (i + 1));
        }
        // In the order of Action_BuyTrace_0 to _3.
        home.togglesTime = new[]
        {
            _Component<Toggle>("toggleMorning"), _Component<Toggle>("toggleDay"),
            _Component<Toggle>("toggleNight"), _Component<Toggle>("toggleEvening")
        };
        // These are the same objects given to Init above, so both scripts work on one set of
        // settings controls and one music source.
        home.au = au;
        home.sensivitySlider = sensivitySlider;
        home.toggleGameMusic = toggleGameMusic;
        home.toggleMenuMusic = toggleMenuMusic;
        home.music = music;
    }

    /// <summary>
    /// Init first, as it fills CommonData that UserActions_Home renders.
    /// </summary>
    public void Awake()
    {
        _Send(init, "Awake");
        _Send(home, "Awake");
    }

    /// <summary>
    /// One frame. Keys pressed for it are released after it.
    /// </summary>
    public void Frame()
    {
        _Send(init, "Update");
        _Send(home, "Update");
        Input.keysDown.Clear();
    }

    private static void _Send(MonoBehaviour behaviour, string message)
    {
        // Finds the method by name, public or not, and calls it with no arguments; GetMethod gives
        // null when the script has no such method, and Invoke then throws NullReferenceException.
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(behaviour, null);
    }

    private static T _Component<T>(string name) where T : Component, new()
    {
        // Returns the component, not the GameObject, which is not kept anywhere else here.
        return new GameObject(name).AddComponent<T>();
    }

    private static GameObject _Hidden(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }
}
