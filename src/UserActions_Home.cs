/*
 * Drives the home menu: choosing and buying motorcycles, choosing and buying a trace with a time
 * variant, the settings and gift panels, exit confirmation, and finally loading the Trace scene.
 * Each purchase deducts from CommonData.scores and immediately writes both the score and the new
 * unlock flag through DataBaseHelper. Every frame, Update redraws the score, the shown motorcycle
 * and its lock, plus the loading progress once a load has started. A track choice is encoded as
 * one integer, selectedTrace = trace index * 4 + time index (0 to 19); _FirstRender decodes it
 * into the two toggle groups at Awake, and Action_Game encodes it back from them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class UserActions_Home : MonoBehaviour
{
    public GameObject[] imagesMoto;
    public GameObject buttonForStart;
    public GameObject imageBorder;
    public GameObject loadingCanvas;
    public Image progressBar;
    public Text textScores;
    public Text textPrice;
    public Text textPriceTrace;
    public Text textExitButton;
    /// <summary>
    /// Null until Action_Game starts the scene load; Update reads its progress for the bar.
    /// </summary>
    public AsyncOperation asyncOperator;
    public GameObject canvasMotos;
    public GameObject canvasTraces;
    public GameObject canvasBack;
    public GameObject canvasSetTrace;
    public GameObject canvasSetTime;
    public GameObject canvasBuyTrace;
    public GameObject canvasSettings;
    public GameObject giftMore;
    public GameObject giftGames;
    public GameObject giftClose;
    public GameObject imageLock;
    public GameObject imageLockMorning;
    public GameObject imageLockDay;
    public GameObject imageLockEvening;
    public GameObject imageLockNight;
    public GameObject buttonNext;
    public GameObject buttonGame;
    /// <summary>
    /// Trace toggles in trace order; _FirstRender indexes entries 0 to 4 directly, and the position
    /// of the selected one is the high part of selectedTrace.
    /// </summary>
    public Toggle[] togglesTrace;
    /// <summary>
    /// Time-of-day toggles; the position in this array is the low part, selectedTrace % 4, of the
    /// encoded choice.
    /// </summary>
    public Toggle[] togglesTime;
    public AU au;
    public Slider sensivitySlider;
    public Toggle toggleGameMusic;
    public Toggle toggleMenuMusic;
    public AudioSource music;

    private void Awake()
    {
        _FirstRender();
    }

    private void Update()
    {
        // Escape, which Unity also reports for the Android back button, always opens the exit
        // confirmation. The on-screen Action_Exit instead steps back from the trace screen first.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _Exit();
        }

        _RenderUI();

        // Until Action_Game assigns asyncOperator, this access throws on null and the empty catch
        // swallows it every frame, so the bar stays unchanged until a load exists.
        try
        {
            progressBar.fillAmount = asyncOperator.progress;
        }
        catch (Exception)
        {

        }
    }

    public void Action_GetMoney()
    {
        // The reward is registered as the controller's onVideoFinished callback before the video
        // is requested, so _GetMoney runs only through that callback and never directly from this
        // button.
        AdsController.Instance().onVideoFinished = _GetMoney;
        AdsController.Instance().TryToShowVideoBanner();
    }
    private void _GetMoney()
    {
        // Adds 3000 points and saves them at once, so the reward is already stored if the player
        // quits right after.
        CommonData.scores += 3000;
        DataBaseHelper.Save_scores();
    }

    public void Action_Settings()
    {
        canvasSettings.SetActive(true);
    }

    public void Action_SettingOk()
    {
        // Reads every control back into CommonData and saves each value. The music toggles are
        // stored as 1 or 0, the same encoding Init turns into a volume.
        CommonData.sensivity = sensivitySlider.value;
        DataBaseHelper.Save_sensivity();
        CommonData.gameMusic = toggleGameMusic.isOn ? 1 : 0;
        DataBaseHelper.Save_gameMusic();
        CommonData.menuMusic = toggleMenuMusic.isOn ? 1 : 0;
        DataBaseHelper.Save_menuMusic();
        au.SwitchMusic();
        canvasSettings.SetActive(false);
    }

    public void Action_GiftClose()
    {
        giftMore.SetActive(false);
        giftGames.SetActive(false);
        giftClose.SetActive(false);
    }

    public void Action_Gift()
    {
        giftMore.SetActive(true);
        giftGames.SetActive(true);
        giftClose.SetActive(true);
    }

    public void Action_CloseBuyTrace()
    {
        canvasBuyTrace.SetActive(false);
    }

    public void Action_BuyMoto()
    {
        // Index 0 has no case, so only motorcycles 1 to 4 can be bought here, at the prices
        // _RenderUI displays. With too few points nothing changes. Example: with 60000 points and
        // motorcycle 2 selected, scores drops to 10000 and thirdMotorcycle becomes 1.
        switch (CommonData.selectedMotorcycle)
        {
            case 1:
                if (CommonData.scores >= 20000)
                {
                    CommonData.scores -= 20000;
                    DataBaseHelper.Save_scores();
                    CommonData.secondMotorcycle = 1;
                    DataBaseHelper.Save_secondMotorcycle();
                    // Hiding the lock here matches what _RenderUI would do anyway, since it
                    // recomputes the lock from the flag every frame.
                    imageLock.SetActive(false);
                }
                break;
            case 2:
                if (CommonData.scores >= 50000)
                {
                    CommonData.scores -= 50000;
                    DataBaseHelper.Save_scores();
                    CommonData.thirdMotorcycle = 1;
                    DataBaseHelper.Save_thirdMotorcycle();
                    imageLock.SetActive(false);
                }
                break;
            case 3:
                if (CommonData.scores >= 100000)
                {
                    CommonData.scores -= 100000;
                    DataBaseHelper.Save_scores();
                    CommonData.fourthMotorcycle = 1;
                    DataBaseHelper.Save_fourthMotorcycle();
                    imageLock.SetActive(false);
                }
                break;
            case 4:
                if (CommonData.scores >= 500000)
                {
                    CommonData.scores -= 500000;
                    DataBaseHelper.Save_scores();
                    CommonData.fifthMotorcycle = 1;
                    DataBaseHelper.Save_fifthMotorcycle();
                    imageLock.SetActive(false);
                }
                break;
        }
    }

    public void Action_BuyTrace()
    {
        // The price is read back from the dialog text set by the Action_BuyTrace_N methods. "Buy
        // for 6000" splits on spaces into Buy, for, 6000, and element 2 is parsed, so the label
        // must keep the number as its third space-separated word. Convert.ToInt32 throws if that
        // word is not a number.
        var price = Convert.ToInt32(textPriceTrace.text.Split(' ')[2]);
        if (CommonData.scores >= price)
        {
            CommonData.scores -= price;
            DataBaseHelper.Save_scores();
            // Every price is a distinct multiple of 1000, so price / 1000 identifies the slot. The
            // _0 button yields 1, 5, 9, 13, 17; _2 yields 2, 6, 10, 14, 18; _3 yields 3, 7, 11,
            // 15, 19; and _1 yields 4, 8, 12, 16. Example: 6000 gives 6, which unlocks
            // secondTraceNight.
            var num = price / 1000;
            Debug.Log(num);
            // The cases pair the _0 button's prices with Morning flags, _1 with Day, _2 with Night
            // and _3 with Evening. There is no case for the first trace's Day, which Init always
            // sets unlocked.
            switch (num)
            {
                case 1:
                    CommonData.firstTraceMorning = 1;
                    DataBaseHelper.Save_Trace("firstTraceMorning");
                    imageLockMorning.SetActive(false);
                    break;
                case 2:
                    CommonData.firstTraceNight = 1;
                    DataBaseHelper.Save_Trace("firstTraceNight");
                    imageLockNight.SetActive(false);
                    break;
                case 3:
                    CommonData.firstTraceEvening = 1;
                    DataBaseHelper.Save_Trace("firstTraceEvening");
                    imageLockEvening.SetActive(false);
                    break;
                case 4:
                    CommonData.secondTraceDay = 1;
                    DataBaseHelper.Save_Trace("secondTraceDay");
                    imageLockDay.SetActive(false);
                    break;
                case 5:
                    CommonData.secondTraceMorning = 1;
                    DataBaseHelper.Save_Trace("secondTraceMorning");
                    imageLockMorning.SetActive(false);
                    break;
                case 6:
                    CommonData.secondTraceNight = 1;
                    DataBaseHelper.Save_Trace("secondTraceNight");
                    imageLockNight.SetActive(false);
                    break;
                case 7:
                    CommonData.secondTraceEvening = 1;
                    DataBaseHelper.Save_Trace("secondTraceEvening");
                    imageLockEvening.SetActive(false);
                    break;
                case 8:
                    CommonData.thirdTraceDay = 1;
                    DataBaseHelper.Save_Trace("thirdTraceDay");
                    imageLockDay.SetActive(false);
                    break;
                case 9:
                    CommonData.thirdTraceMorning = 1;
                    DataBaseHelper.Save_Trace("thirdTraceMorning");
                    imageLockMorning.SetActive(false);
                    break;
                case 10:
                    CommonData.thirdTraceNight = 1;
                    DataBaseHelper.Save_Trace("thirdTraceNight");
                    imageLockNight.SetActive(false);
                    break;
                case 11:
                    CommonData.thirdTraceEvening = 1;
                    DataBaseHelper.Save_Trace("thirdTraceEvening");
                    imageLockEvening.SetActive(false);
                    break;
                case 12:
                    CommonData.fourthTraceDay = 1;
                    DataBaseHelper.Save_Trace("fourthTraceDay");
                    imageLockDay.SetActive(false);
                    break;
                case 13:
                    CommonData.fourthTraceMorning = 1;
                    DataBaseHelper.Save_Trace("fourthTraceMorning");
                    imageLockMorning.SetActive(false);
                    break;
                case 14:
                    CommonData.fourthTraceNight = 1;
                    DataBaseHelper.Save_Trace("fourthTraceNight");
                    imageLockNight.SetActive(false);
                    break;
                case 15:
                    CommonData.fourthTraceEvening = 1;
                    DataBaseHelper.Save_Trace("fourthTraceEvening");
                    imageLockEvening.SetActive(false);
                    break;
                case 16:
                    CommonData.fifthTraceDay = 1;
                    DataBaseHelper.Save_Trace("fifthTraceDay");
                    imageLockDay.SetActive(false);
                    break;
                case 17:
                    CommonData.fifthTraceMorning = 1;
                    DataBaseHelper.Save_Trace("fifthTraceMorning");
                    imageLockMorning.SetActive(false);
                    break;
                case 18:
                    CommonData.fifthTraceNight = 1;
                    DataBaseHelper.Save_Trace("fifthTraceNight");
                    imageLockNight.SetActive(false);
                    break;
                case 19:
                    CommonData.fifthTraceEvening = 1;
                    DataBaseHelper.Save_Trace("fifthTraceEvening");
                    imageLockEvening.SetActive(false);
                    break;
            }
            // The dialog closes only after a successful purchase; with too few points it stays
            // open.
            canvasBuyTrace.SetActive(false);
        }
    }

    /// <summary>
    /// Day prices are 4000, 8000, 12000 and 16000 for the selectedTrace blocks up to 7, 8 to 11, 12
    /// to 15 and 16 to 19, which match cases 4, 8, 12 and 16. Values below 4 also fall into the
    /// first branch, and values of 20 or more leave the dialog closed.
    /// </summary>
    public void Action_BuyTrace_1()
    {
        if (CommonData.selectedTrace < 8)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 4000;
        }
        else if (CommonData.selectedTrace < 12)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 8000;
        }
        else if (CommonData.selectedTrace < 16)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 12000;
        }
        else if (CommonData.selectedTrace < 20)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 16000;
        }
    }

    /// <summary>
    /// The price in thousands is block start + 1. Example: selectedTrace 9 lies in block 8 to 11,
    /// giving 9000 and later case 9, thirdTraceMorning. Values of 20 or more leave the dialog
    /// closed and the text unchanged.
    /// </summary>
    public void Action_BuyTrace_0()
    {
        if (CommonData.selectedTrace < 4)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 1000;
        }
        else if (CommonData.selectedTrace < 8)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 5000;
        }
        else if (CommonData.selectedTrace < 12)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 9000;
        }
        else if (CommonData.selectedTrace < 16)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 13000;
        }
        else if (CommonData.selectedTrace < 20)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 17000;
        }
    }

    /// <summary>
    /// Same layout with offset 2 (2000 to 18000), all of which Action_BuyTrace maps to Night flags.
    /// </summary>
    public void Action_BuyTrace_2()
    {
        if (CommonData.selectedTrace < 4)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 2000;
        }
        else if (CommonData.selectedTrace < 8)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 6000;
        }
        else if (CommonData.selectedTrace < 12)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 10000;
        }
        else if (CommonData.selectedTrace < 16)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 14000;
        }
        else if (CommonData.selectedTrace < 20)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 18000;
        }
    }

    /// <summary>
    /// Same layout with offset 3 (3000 to 19000), all of which Action_BuyTrace maps to Evening
    /// flags.
    /// </summary>
    public void Action_BuyTrace_3()
    {
        if (CommonData.selectedTrace < 4)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 3000;
        }
        else if (CommonData.selectedTrace < 8)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 7000;
        }
        else if (CommonData.selectedTrace < 12)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 11000;
        }
        else if (CommonData.selectedTrace < 16)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 15000;
        }
        else if (CommonData.selectedTrace < 20)
        {
            canvasBuyTrace.SetActive(true);
            textPriceTrace.text = "Buy for " + 19000;
        }
    }

    public void Action_SetTraceOk()
    {
        canvasSetTrace.SetActive(false);
    }

    public void Action_SetTimeOk()
    {
        canvasSetTime.SetActive(false);
    }

    public void Action_Exit()
    {
        // On the trace screen the button acts as BACK: it undoes Action_Next by restoring the
        // motorcycle screen, its Next button and the EXIT label. On the motorcycle screen it asks
        // for exit confirmation instead.
        if (canvasTraces.activeSelf)
        {
            canvasTraces.SetActive(false);
            canvasMotos.SetActive(true);
            buttonNext.SetActive(true);
            buttonGame.SetActive(false);
            textExitButton.text = "EXIT";
        }
        else
        {
            canvasBack.SetActive(true);
        }
    }

    public void Action_ExitYes()
    {
        Application.Quit();
    }

    public void Action_ExitNo()
    {
        canvasBack.SetActive(false);
    }

    public void Action_Trace1()
    {
        // Shows a lock over each time variant of trace 1 whose flag is still 0. Action_Trace2 to
        // Action_Trace5 repeat this with their own flags and blocks.
        imageLockMorning.SetActive(CommonData.firstTraceMorning == 0);
        imageLockDay.SetActive(CommonData.firstTraceDay == 0);
        imageLockEvening.SetActive(CommonData.firstTraceEvening == 0);
        imageLockNight.SetActive(CommonData.firstTraceNight == 0);

        // If the encoded choice lies outside this trace's block 0 to 3, it is reset to the block's
        // first value and every time toggle is cleared, so Action_Game will ask for a time before
        // loading. A choice already inside the block is kept.
        if (CommonData.selectedTrace != 0 && CommonData.selectedTrace != 1 && CommonData.selectedTrace != 2 && CommonData.selectedTrace != 3)
        {
            CommonData.selectedTrace = 0;
            foreach (var t in togglesTime)
            {
                t.isOn = false;
            }
        }
    }

    public void Action_Trace2()
    {
        imageLockMorning.SetActive(CommonData.secondTraceMorning == 0);
        imageLockDay.SetActive(CommonData.secondTraceDay == 0);
        imageLockEvening.SetActive(CommonData.secondTraceEvening == 0);
        imageLockNight.SetActive(CommonData.secondTraceNight == 0);

        // Block 4 to 7. Example: coming from selectedTrace 9, it becomes 4.
        if (CommonData.selectedTrace != 4 && CommonData.selectedTrace != 5 && CommonData.selectedTrace != 6 && CommonData.selectedTrace != 7)
        {
            CommonData.selectedTrace = 4;
            foreach (var t in togglesTime)
            {
                t.isOn = false;
            }
        }
    }

    public void Action_Trace3()
    {
        imageLockMorning.SetActive(CommonData.thirdTraceMorning == 0);
        imageLockDay.SetActive(CommonData.thirdTraceDay == 0);
        imageLockEvening.SetActive(CommonData.thirdTraceEvening == 0);
        imageLockNight.SetActive(CommonData.thirdTraceNight == 0);

        if (CommonData.selectedTrace != 8 && CommonData.selectedTrace != 9 && CommonData.selectedTrace != 10 && CommonData.selectedTrace != 11)
        {
            CommonData.selectedTrace = 8;
            foreach (var t in togglesTime)
            {
                t.isOn = false;
            }
        }
    }

    public void Action_Trace4()
    {
        imageLockMorning.SetActive(CommonData.fourthTraceMorning == 0);
        imageLockDay.SetActive(CommonData.fourthTraceDay == 0);
        imageLockEvening.SetActive(CommonData.fourthTraceEvening == 0);
        imageLockNight.SetActive(CommonData.fourthTraceNight == 0);

        if (CommonData.selectedTrace != 12 && CommonData.selectedTrace != 13 && CommonData.selectedTrace != 14 && CommonData.selectedTrace != 15)
        {
            CommonData.selectedTrace = 12;
            foreach (var t in togglesTime)
            {
                t.isOn = false;
            }
        }
    }

    public void Action_Trace5()
    {
        imageLockMorning.SetActive(CommonData.fifthTraceMorning == 0);
        imageLockDay.SetActive(CommonData.fifthTraceDay == 0);
        imageLockEvening.SetActive(CommonData.fifthTraceEvening == 0);
        imageLockNight.SetActive(CommonData.fifthTraceNight == 0);

        if (CommonData.selectedTrace != 16 && CommonData.selectedTrace != 17 && CommonData.selectedTrace != 18 && CommonData.selectedTrace != 19)
        {
            CommonData.selectedTrace = 16;
            foreach (var t in togglesTime)
            {
                t.isOn = false;
            }
        }
    }

    public void Action_Right()
    {
        // Keeps selectedMotorcycle a valid index into imagesMoto, which _RenderUI indexes every
        // frame without a bounds check. The choice is saved only when Action_Next runs.
        if (CommonData.selectedMotorcycle < imagesMoto.Length - 1)
        {
            CommonData.selectedMotorcycle++;
        }
    }

    public void Action_Left()
    {
        if (CommonData.selectedMotorcycle > 0)
        {
            CommonData.selectedMotorcycle--;
        }
    }

    public void Action_Play()
    {
        buttonForStart.SetActive(false);
        imageBorder.SetActive(true);
    }

    public void Action_Next()
    {
        // The chosen motorcycle is persisted only here. _RenderUI keeps Next disabled while the
        // shown motorcycle is locked, so this path saves an owned one.
        DataBaseHelper.Save_selectedMotorcycle();
        canvasMotos.SetActive(false);
        canvasTraces.SetActive(true);
        buttonNext.SetActive(false);
        buttonGame.SetActive(true);
        textExitButton.text = "BACK";
    }

    public void Action_Game()
    {
        // Validation comes first: with no trace toggle on, the trace prompt opens; with a trace
        // but no time, the time prompt opens; only with both does the scene load.
        var isTrace = false;
        var isTime = false;

        foreach (var t in togglesTrace)
        {
            if (t.isOn)
            {
                isTrace = true;
                break;
            }
        }

        foreach (var t in togglesTime)
        {
            if (t.isOn)
            {
                isTime = true;
                break;
            }
        }

        if (!isTrace)
        {
            _SetData(true);
            return;
        }

        if (!isTime)
        {
            _SetData();
            return;
        }

        var selectedTrace = 0;
        // The first toggle that is on wins in each group. Example: trace toggle 2 and time toggle
        // 3 give 2 * 4 + 3 = 11, which _FirstRender decodes back to the same two toggles.
        for (var i = 0; i < togglesTrace.Length; i++)
        {
            if (togglesTrace[i].isOn)
            {
                selectedTrace = i;
                break;
            }
        }
        selectedTrace *= 4;
        for (var i = 0; i < togglesTime.Length; i++)
        {
            if (togglesTime[i].isOn)
            {
                selectedTrace += i;
                break;
            }
        }

        CommonData.selectedTrace = selectedTrace;

        DataBaseHelper.Save_selectedTrace();

        loadingCanvas.SetActive(true);
        // The menu music stops before loading. With allowSceneActivation true, the scene switches
        // as soon as it has loaded, and meanwhile Update fills progressBar from
        // asyncOperator.progress.
        music.Stop();
        asyncOperator = SceneManager.LoadSceneAsync("Trace");
        asyncOperator.allowSceneActivation = true;
    }

    private void _RenderUI()
    {
        // Runs every frame, so the score text, the motorcycle image and its lock follow any change
        // to CommonData without explicit refresh calls.
        textScores.text = CommonData.scores + "";

        foreach (var image in imagesMoto)
        {
            image.SetActive(false);
        }

        // Throws IndexOutOfRangeException if the loaded selectedMotorcycle is not a valid index
        // into imagesMoto.
        imagesMoto[CommonData.selectedMotorcycle].SetActive(true);

        switch (CommonData.selectedMotorcycle)
        {
            case 0:
                // A motorcycle counts as owned only when its flag is exactly 1; the price text is
                // shown whether or not it is owned.
                imageLock.SetActive(CommonData.firstMotorcycle != 1);
                textPrice.text = 10000 + "";
                break;
            case 1:
                imageLock.SetActive(CommonData.secondMotorcycle != 1);
                textPrice.text = 20000 + "";
                break;
            case 2:
                imageLock.SetActive(CommonData.thirdMotorcycle != 1);
                textPrice.text = 50000 + "";
                break;
            case 3:
                imageLock.SetActive(CommonData.fourthMotorcycle != 1);
                textPrice.text = 100000 + "";
                break;
            case 4:
                imageLock.SetActive(CommonData.fifthMotorcycle != 1);
                textPrice.text = 500000 + "";
                break;
        }

        // Next is clickable only while the lock is hidden, which blocks moving on with an unowned
        // motorcycle.
        buttonNext.GetComponent<Button>().interactable = !imageLock.activeSelf;
    }

    private void _FirstRender()
    {
        // Every toggle is cleared first so that exactly one per group is on after decoding. This
        // needs at least five entries in togglesTrace and four in togglesTime.
        foreach (var t in togglesTrace)
        {
            t.isOn = false;
        }
        foreach (var t in togglesTime)
        {
            t.isOn = false;
        }
        // Trace index is selectedTrace / 4, written as ranges; any value of 16 or more, including
        // out-of-range values, selects the fifth trace.
        if (CommonData.selectedTrace < 4)
        {
            togglesTrace[0].isOn = true;
        }
        else if (CommonData.selectedTrace < 8)
        {
            togglesTrace[1].isOn = true;
        }
        else if (CommonData.selectedTrace < 12)
        {
            togglesTrace[2].isOn = true;
        }
        else if (CommonData.selectedTrace < 16)
        {
            togglesTrace[3].isOn = true;
        }
        else
        {
            togglesTrace[4].isOn = true;
        }

        // Time index is selectedTrace % 4, written as explicit lists; any value not in the first
        // three lists, such as 3, 7 or anything above 19, falls to togglesTime[3].
        if (CommonData.selectedTrace == 0 || CommonData.selectedTrace == 4 || CommonData.selectedTrace == 8 || CommonData.selectedTrace == 12 || CommonData.selectedTrace == 16)
        {
            togglesTime[0].isOn = true;
        }
        else if (CommonData.selectedTrace == 1 || CommonData.selectedTrace == 5 || CommonData.selectedTrace == 9 || CommonData.selectedTrace == 13 || CommonData.selectedTrace == 17)
        {
            togglesTime[1].isOn = true;
        }
        else if (CommonData.selectedTrace == 2 || CommonData.selectedTrace == 6 || CommonData.selectedTrace == 10 || CommonData.selectedTrace == 14 || CommonData.selectedTrace == 18)
        {
            togglesTime[2].isOn = true;
        }
        else
        {
            togglesTime[3].isOn = true;
        }

        // Same lock refresh as Action_Trace1 to Action_Trace5 for the decoded block, with values
        // of 16 or more again falling to the fifth trace.
        if (CommonData.selectedTrace == 0 || CommonData.selectedTrace == 1 || CommonData.selectedTrace == 2 || CommonData.selectedTrace == 3)
        {
            imageLockMorning.SetActive(CommonData.firstTraceMorning == 0);
            imageLockDay.SetActive(CommonData.firstTraceDay == 0);
            imageLockEvening.SetActive(CommonData.firstTraceEvening == 0);
            imageLockNight.SetActive(CommonData.firstTraceNight == 0);
        }
        else if (CommonData.selectedTrace == 4 || CommonData.selectedTrace == 5 || CommonData.selectedTrace == 6 || CommonData.selectedTrace == 7)
        {
            imageLockMorning.SetActive(CommonData.secondTraceMorning == 0);
            imageLockDay.SetActive(CommonData.secondTraceDay == 0);
            imageLockEvening.SetActive(CommonData.secondTraceEvening == 0);
            imageLockNight.SetActive(CommonData.secondTraceNight == 0);
        }
        else if (CommonData.selectedTrace == 8 || CommonData.selectedTrace == 9 || CommonData.selectedTrace == 10 || CommonData.selectedTrace == 11)
        {
            imageLockMorning.SetActive(CommonData.thirdTraceMorning == 0);
            imageLockDay.SetActive(CommonData.thirdTraceDay == 0);
            imageLockEvening.SetActive(CommonData.thirdTraceEvening == 0);
            imageLockNight.SetActive(CommonData.thirdTraceNight == 0);
        }
        else if (CommonData.selectedTrace == 12 || CommonData.selectedTrace == 13 || CommonData.selectedTrace == 14 || CommonData.selectedTrace == 15)
        {
            imageLockMorning.SetActive(CommonData.fourthTraceMorning == 0);
            imageLockDay.SetActive(CommonData.fourthTraceDay == 0);
            imageLockEvening.SetActive(CommonData.fourthTraceEvening == 0);
            imageLockNight.SetActive(CommonData.fourthTraceNight == 0);
        }
        else
        {
            imageLockMorning.SetActive(CommonData.fifthTraceMorning == 0);
            imageLockDay.SetActive(CommonData.fifthTraceDay == 0);
            imageLockEvening.SetActive(CommonData.fifthTraceEvening == 0);
            imageLockNight.SetActive(CommonData.fifthTraceNight == 0);
        }
    }

    private void _Exit()
    {
        canvasBack.SetActive(true);
    }

    private void _SetData(bool isTrace = false)
    {
        // isTrace true means the trace is what is missing, so the trace prompt opens; the default
        // false opens the time prompt.
        if (isTrace)
        {
            canvasSetTrace.SetActive(true);
        }
        else
        {
            canvasSetTime.SetActive(true);
        }
    }
}
