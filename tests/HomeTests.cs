/*
 * Runs the Home screen's scripts through the example's HomeScene, each test starting from an empty
 * save file and a newly built scene. A test first writes any saved progress it needs with
 * PlayerPrefs, then calls _Start, which sends Awake and one frame so that Init loads that progress
 * into CommonData and the controls. It then calls Action_ methods directly, runs more frames where
 * a check depends on Update, and asserts on the objects' active state, the control values,
 * CommonData and what PlayerPrefs holds afterwards. Because CommonData is static and PlayerPrefs
 * is one file in the working directory, parallel test runs are turned off for the whole assembly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// CommonData and PlayerPrefs are shared by all tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the Home screen's scripts in the example's scene, each test from a new player.
/// </summary>
public class HomeTests
{
    private readonly HomeScene _scene;
    private readonly UserActions_Home _home;

    /// <summary>
    /// xUnit constructs this class once per test, so every test gets its own scene; CommonData is
    /// not cleared here, and the tests check it only after _Start has loaded it.
    /// </summary>
    public HomeTests()
    {
        // Runs before the scene is built, so only the saves a test writes afterwards can be loaded
        // by Awake.
        PlayerPrefs.DeleteAll();
        _scene = new HomeScene();
        _home = _scene.home;
    }

    /// <summary>
    /// Tests that need saved progress write it before calling this, because Awake is where the
    /// saved values are read.
    /// </summary>
    private void _Start()
    {
        _scene.Awake();
        _scene.Frame();
    }

    /// <summary>
    /// Reduces a row of toggles to their on states, for comparing with an expected pattern.
    /// </summary>
    private static bool[] _On(UnityEngine.UI.Toggle[] toggles)
    {
        return toggles.Select(t => t.isOn).ToArray();
    }

    [Fact]
    public void SceneStart_LoadsSavedProgressIntoDataAndControls()
    {
        // Every saved value differs from the new-player default, so each assertion below can pass
        // only if that value was actually loaded.
        PlayerPrefs.SetInt("scores", 1234);
        PlayerPrefs.SetInt("thirdMotorcycle", 1);
        PlayerPrefs.SetInt("secondTraceMorning", 1);
        PlayerPrefs.SetFloat("sensivity", 0.3f);
        PlayerPrefs.SetInt("gameMusic", 0);
        PlayerPrefs.SetInt("menuMusic", 0);
        PlayerPrefs.SetInt("selectedTrace", 6);
        _Start();
        // The alpha after the first frame, compared below with the alpha one frame later.
        var alpha = _scene.init.touchForStart.color.a;
        _scene.Frame();

        Assert.Equal(1234, CommonData.scores);
        Assert.Equal(1, CommonData.thirdMotorcycle);
        Assert.Equal(0, CommonData.secondMotorcycle);
        Assert.Equal(1, CommonData.secondTraceMorning);
        Assert.Equal("1234", _home.textScores.text);
        Assert.Equal(0.3f, _home.sensivitySlider.value);
        Assert.False(_home.toggleGameMusic.isOn);
        Assert.False(_home.toggleMenuMusic.isOn);
        // Menu music 0 gives volume 0 while the music is still playing, so the music is muted by
        // volume rather than stopped.
        Assert.Equal(0, _home.music.volume);
        Assert.True(_home.music.isPlaying);
        // 6 is the second track at night.
        Assert.Equal(new[] { false, true, false, false, false }, _On(_home.togglesTrace));
        // 6 = 1 * 4 + 2, and index 2 of togglesTime is night.
        Assert.Equal(new[] { false, false, true, false }, _On(_home.togglesTime));
        // Only the second track's morning was saved as owned, so its lock is hidden while day and
        // night stay locked.
        Assert.False(_home.imageLockMorning.activeSelf);
        Assert.True(_home.imageLockDay.activeSelf);
        Assert.True(_home.imageLockNight.activeSelf);
        Assert.NotEqual(alpha, _scene.init.touchForStart.color.a);
        Assert.True(alpha < 1);
    }

    [Fact]
    public void NewPlayer_HasMusicOnAndFirstMotorcycleAndFirstTrackDayOwned()
    {
        _Start();

        Assert.Equal(1, CommonData.gameMusic);
        Assert.Equal(1, CommonData.menuMusic);
        Assert.Equal(0.5f, _home.sensivitySlider.value);
        Assert.Equal(1, _home.music.volume);
        Assert.Equal(0, CommonData.scores);
        // With nothing saved, the first motorcycle and the first track's day count as owned, but
        // the first track's morning does not.
        Assert.False(_home.imageLock.activeSelf);
        Assert.False(_home.imageLockDay.activeSelf);
        Assert.True(_home.imageLockMorning.activeSelf);
        // A sum of 0 checks that all three unlocks are unowned at once.
        Assert.Equal(0, CommonData.secondMotorcycle + CommonData.firstTraceMorning + CommonData.fifthTraceNight);
    }

    [Fact]
    public void TouchForStart_ShowsTheBorder()
    {
        _Start();
        // No frame follows, so the screen change must be made by Action_Play itself.
        _home.Action_Play();

        Assert.False(_home.buttonForStart.activeSelf);
        Assert.True(_home.imageBorder.activeSelf);
    }

    [Fact]
    public void Browsing_ShowsEachMotorcycleWithItsLockAndPrice()
    {
        _Start();
        // Moves from index 0 to index 1, followed by one frame before the checks.
        _home.Action_Right();
        _scene.Frame();

        Assert.Equal(new[] { false, true, false, false, false }, _home.imagesMoto.Select(m => m.activeSelf).ToArray());
        Assert.True(_home.imageLock.activeSelf);
        // The second motorcycle costs 20000; LeftAndRight_StopAtTheEnds expects 500000 for the
        // fifth.
        Assert.Equal("20000", _home.textPrice.text);
        Assert.False(_home.buttonNext.GetComponent<UnityEngine.UI.Button>().interactable);

        _home.Action_Left();
        _scene.Frame();

        Assert.True(_home.imagesMoto[0].activeSelf);
        Assert.False(_home.imageLock.activeSelf);
        Assert.True(_home.buttonNext.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void LeftAndRight_StopAtTheEnds()
    {
        _Start();
        // Left at index 0 leaves the selection at 0.
        _home.Action_Left();
        Assert.Equal(0, CommonData.selectedMotorcycle);

        // Six presses from index 0 would pass index 4, so reaching exactly 4 shows that Right
        // stops at the last motorcycle.
        for (var i = 0; i < 6; i++)
        {
            _home.Action_Right();
        }
        _scene.Frame();

        Assert.Equal(4, CommonData.selectedMotorcycle);
        Assert.Equal("500000", _home.textPrice.text);
    }

    [Fact]
    public void BuyMoto_WithEnoughPoints_TakesThemAndSavesTheUnlock()
    {
        // 25000 minus the second motorcycle's 20000 leaves the 5000 checked below.
        PlayerPrefs.SetInt("scores", 25000);
        _Start();
        _home.Action_Right();
        _home.Action_BuyMoto();
        _scene.Frame();

        // Read back through DataBaseHelper, so this checks what was saved and not only CommonData.
        Assert.Equal(5000, DataBaseHelper.Load_scores());
        Assert.Equal(1, DataBaseHelper.Load_secondMotorcycle());
        Assert.False(_home.imageLock.activeSelf);
        Assert.True(_home.buttonNext.GetComponent<UnityEngine.UI.Button>().interactable);
    }

    [Fact]
    public void TooFewPoints_BuysNeitherMotorcycleNorSlot()
    {
        // 999 is less than the second motorcycle's 20000, and the buy panel stays open below, so
        // the slot purchase is refused as well.
        PlayerPrefs.SetInt("scores", 999);
        _Start();
        _home.Action_Right();
        _home.Action_BuyMoto();
        _home.Action_BuyTrace_0();
        _home.Action_BuyTrace();
        _scene.Frame();

        Assert.Equal(999, CommonData.scores);
        Assert.Equal(0, DataBaseHelper.Load_secondMotorcycle());
        Assert.True(_home.imageLock.activeSelf);
        Assert.Equal(0, DataBaseHelper.Load_Trace("firstTraceMorning"));
        Assert.True(_home.imageLockMorning.activeSelf);
        // The refused purchase leaves the buy panel open, while a successful one closes it.
        Assert.True(_home.canvasBuyTrace.activeSelf);
    }

    [Fact]
    public void GetMoney_AfterTheVideo_Gives3000SavedPoints()
    {
        _Start();
        // Advertisement here reports every shown video as Finished at once, so the 3000 points are
        // granted within this call.
        _home.Action_GetMoney();
        _scene.Frame();

        Assert.Equal(3000, DataBaseHelper.Load_scores());
        Assert.Equal("3000", _home.textScores.text);
    }

    [Fact]
    public void Settings_SavesTheControlsAndSwitchesTheMenuMusic()
    {
        _Start();
        _home.Action_Settings();
        Assert.True(_home.canvasSettings.activeSelf);
        // The controls are set directly, as a player would; nothing is saved until OK.
        _home.sensivitySlider.value = 0.8f;
        _home.toggleGameMusic.isOn = false;
        _home.toggleMenuMusic.isOn = false;
        _home.Action_SettingOk();

        Assert.Equal(0.8f, DataBaseHelper.Load_sensivity());
        Assert.Equal(0, DataBaseHelper.Load_gameMusic());
        Assert.Equal(0, DataBaseHelper.Load_menuMusic());
        // With menu music off, the shared source's volume is 0, as AU.SwitchMusic sets it.
        Assert.Equal(0, _home.music.volume);
        Assert.False(_home.canvasSettings.activeSelf);
    }

    [Fact]
    public void Gift_OpensAndClosesThePanel()
    {
        _Start();
        _home.Action_Gift();
        Assert.True(_home.giftMore.activeSelf && _home.giftGames.activeSelf && _home.giftClose.activeSelf);

        _home.Action_GiftClose();
        Assert.False(_home.giftMore.activeSelf || _home.giftGames.activeSelf || _home.giftClose.activeSelf);
    }

    [Fact]
    public void Next_SavesTheMotorcycleAndShowsTheTracks()
    {
        // The second motorcycle is saved as owned, so Next stays enabled when it is selected.
        PlayerPrefs.SetInt("secondMotorcycle", 1);
        _Start();
        _home.Action_Right();
        _home.Action_Next();

        // 1 is the 0-based index of the second motorcycle.
        Assert.Equal(1, DataBaseHelper.Load_selectedMotorcycle());
        Assert.False(_home.canvasMotos.activeSelf);
        Assert.True(_home.canvasTraces.activeSelf);
        Assert.False(_home.buttonNext.activeSelf);
        Assert.True(_home.buttonGame.activeSelf);
        Assert.Equal("BACK", _home.textExitButton.text);
    }

    [Fact]
    public void Exit_OnTheTrackScreen_GoesBackToTheMotorcycles()
    {
        _Start();
        // Next with the default first motorcycle, which a new player owns.
        _home.Action_Next();
        _home.Action_Exit();

        Assert.False(_home.canvasTraces.activeSelf);
        Assert.True(_home.canvasMotos.activeSelf);
        Assert.True(_home.buttonNext.activeSelf);
        Assert.False(_home.buttonGame.activeSelf);
        Assert.Equal("EXIT", _home.textExitButton.text);
        // On the track screen Exit goes straight back, without opening the confirm panel.
        Assert.False(_home.canvasBack.activeSelf);
    }

    [Fact]
    public void Exit_AndEscape_AskToConfirm()
    {
        _Start();
        _home.Action_Exit();
        Assert.True(_home.canvasBack.activeSelf);
        _home.Action_ExitNo();
        Assert.False(_home.canvasBack.activeSelf);

        // The escape key is read by Update in the next frame and opens the same panel as Exit.
        Input.keysDown.Add(KeyCode.Escape);
        _scene.Frame();
        Assert.True(_home.canvasBack.activeSelf);
    }

    [Fact]
    public void PickingATrack_ShowsItsLocks()
    {
        // Only the second track's evening is owned, so only its lock is hidden.
        PlayerPrefs.SetInt("secondTraceEvening", 1);
        _Start();
        _home.Action_Trace2();

        Assert.True(_home.imageLockMorning.activeSelf);
        Assert.True(_home.imageLockDay.activeSelf);
        Assert.False(_home.imageLockEvening.activeSelf);
        Assert.True(_home.imageLockNight.activeSelf);
    }

    [Fact]
    public void PickingATrack_MovesToItsFirstSlotOnlyWhenItIsAnother()
    {
        // 6 is the second track at night, so Trace2 picks the track that is already selected and
        // the selection and night toggle stay.
        PlayerPrefs.SetInt("selectedTrace", 6);
        _Start();
        _home.Action_Trace2();

        Assert.Equal(6, CommonData.selectedTrace);
        Assert.True(_home.togglesTime[2].isOn);

        // A different track moves the selection to its first slot, 3 * 4 + 0 = 12, and leaves no
        // time toggle on.
        _home.Action_Trace4();

        Assert.Equal(12, CommonData.selectedTrace);
        Assert.DoesNotContain(true, _On(_home.togglesTime));
    }

    [Fact]
    public void BuyTrace_ShowsThePriceTakesThePointsAndSavesTheSlot()
    {
        // The first track's night slot costs 2000, so 10000 leaves 8000.
        PlayerPrefs.SetInt("scores", 10000);
        _Start();
        // Index 2 in togglesTime order is night; the selected track is still the first.
        _home.Action_BuyTrace_2();
        Assert.True(_home.canvasBuyTrace.activeSelf);
        Assert.Equal("Buy for 2000", _home.textPriceTrace.text);
        _home.Action_BuyTrace();

        Assert.Equal(8000, DataBaseHelper.Load_scores());
        Assert.Equal(1, DataBaseHelper.Load_Trace("firstTraceNight"));
        Assert.False(_home.imageLockNight.activeSelf);
        Assert.False(_home.canvasBuyTrace.activeSelf);

        // A purchase is opened and then closed unpaid, so nothing is saved for the morning slot.
        _home.Action_BuyTrace_0();
        _home.Action_CloseBuyTrace();
        Assert.False(_home.canvasBuyTrace.activeSelf);
        Assert.Equal(0, DataBaseHelper.Load_Trace("firstTraceMorning"));
    }

    [Fact]
    public void BuyTrace_PriceUnlocksTheSlotOfItsTrackAndTime()
    {
        // The three purchases cost 4000 + 9000 + 19000 = 32000, leaving 68000 of the 100000.
        PlayerPrefs.SetInt("scores", 100000);
        _Start();
        _home.Action_Trace2();
        _home.Action_BuyTrace_1();
        Assert.Equal("Buy for 4000", _home.textPriceTrace.text);
        _home.Action_BuyTrace();
        _home.Action_Trace3();
        _home.Action_BuyTrace_0();
        Assert.Equal("Buy for 9000", _home.textPriceTrace.text);
        _home.Action_BuyTrace();
        _home.Action_Trace5();
        _home.Action_BuyTrace_3();
        Assert.Equal("Buy for 19000", _home.textPriceTrace.text);
        _home.Action_BuyTrace();

        Assert.Equal(1, DataBaseHelper.Load_Trace("secondTraceDay"));
        Assert.Equal(1, DataBaseHelper.Load_Trace("thirdTraceMorning"));
        Assert.Equal(1, DataBaseHelper.Load_Trace("fifthTraceEvening"));
        // Neighbouring slots of the same tracks stay unowned, so each purchase unlocked exactly
        // its own slot.
        Assert.Equal(0, DataBaseHelper.Load_Trace("secondTraceMorning") + DataBaseHelper.Load_Trace("thirdTraceDay"));
        Assert.Equal(68000, DataBaseHelper.Load_scores());
    }

    [Fact]
    public void Game_SavesTheTrackStopsTheMusicAndLoadsTheRace()
    {
        _Start();
        // The toggles are set as a toggle group would leave them: the second track and index 3,
        // evening.
        _home.togglesTrace[0].isOn = false;
        _home.togglesTrace[1].isOn = true;
        _home.togglesTime[0].isOn = false;
        _home.togglesTime[3].isOn = true;
        _home.Action_Game();
        _scene.Frame();

        // 7 = 1 * 4 + 3, the second track in the evening.
        Assert.Equal(7, DataBaseHelper.Load_selectedTrace());
        Assert.False(_home.music.isPlaying);
        Assert.True(_home.loadingCanvas.activeSelf);
        Assert.Equal("Trace", _home.asyncOperator.sceneName);
        // AsyncOperation here reports a progress of 1 at once, so the bar is full after one frame.
        Assert.Equal(1, _home.progressBar.fillAmount);
    }

    [Fact]
    public void Game_WithoutTrackOrTime_AsksForThem()
    {
        _Start();
        // With every toggle off, Game asks for a track first and asks for a time only once a track
        // is on.
        foreach (var t in _home.togglesTrace.Concat(_home.togglesTime))
        {
            t.isOn = false;
        }
        _home.Action_Game();
        Assert.True(_home.canvasSetTrace.activeSelf);
        Assert.False(_home.canvasSetTime.activeSelf);
        _home.Action_SetTraceOk();
        Assert.False(_home.canvasSetTrace.activeSelf);

        _home.togglesTrace[0].isOn = true;
        _home.Action_Game();
        Assert.True(_home.canvasSetTime.activeSelf);
        _home.Action_SetTimeOk();
        Assert.False(_home.canvasSetTime.activeSelf);
        // No scene load starts while the track or the time is missing.
        Assert.Null(_home.asyncOperator);
        Assert.False(_home.loadingCanvas.activeSelf);
    }
}
