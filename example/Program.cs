/*
 * Runs the Home screen as a console program: builds the scene, sends Awake, runs one frame and
 * prints the screen before any input is read. Each line of standard input is split on spaces and
 * handed to Apply, which either queues Escape, calls a public Action_ method by reflection, or
 * sets a track or time toggle, the slider or a music toggle. An accepted line is followed by one
 * frame and a fresh printout; a rejected one prints the help text and runs no frame. The loop ends
 * when standard input reaches its end.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Starts the Home screen, then turns each line of standard input into a click or a change of a
// control, runs one frame and prints the screen.
var scene = new HomeScene();
scene.Awake();
// One frame before the first printout, so it shows what the Update methods set and not only what
// Awake set.
scene.Frame();
Print(scene);
string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries lets extra spaces pass, so "trace  3" still gives two words; a blank line
    // gives none, which Apply rejects.
    if (Apply(scene.home, line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
    {
        scene.Frame();
        Print(scene);
    }
    else
    {
        Console.WriteLine("commands: Action_... (a button of the screen), trace 1-5, time 1-4, slider 0-1, gamemusic on|off, menumusic on|off, escape");
    }
}

static bool Apply(UserActions_Home home, string[] words)
{
    int number;
    float value;
    // Escape is only queued here; it is seen by the Updates of the next Frame and is gone after
    // it.
    if (words.Length == 1 && words[0] == "escape")
    {
        Input.keysDown.Add(KeyCode.Escape);
        return true;
    }
    // Click returns false for a name with no public parameterless method, so a misspelt action
    // prints the help.
    if (words.Length == 1 && words[0].StartsWith("Action_"))
    {
        return Click(home, words[0]);
    }
    // Every remaining command takes exactly one argument.
    if (words.Length != 2)
    {
        return false;
    }
    switch (words[0])
    {
        // A number outside 1 to 5, or a word that is not a number, matches no case and falls
        // through to return false.
        case "trace" when int.TryParse(words[1], out number) && number >= 1 && number <= 5:
            // As a toggle group: the one toggle on, and its change calls Action_TraceN.
            Pick(home.togglesTrace, number);
            return Click(home, "Action_Trace" + number);
        // Unlike trace, this calls no Action_ method; the toggle is read later, for example by
        // Action_Game. Numbers follow togglesTime, so 3 is night and 4 is evening.
        case "time" when int.TryParse(words[1], out number) && number >= 1 && number <= 4:
            Pick(home.togglesTime, number);
            return true;
        // Parsed with the invariant culture, so "0.8" reads the same on any machine; the value is
        // not clamped, so 2 or -1 are stored as given.
        case "slider" when float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value):
            home.sensivitySlider.value = value;
            return true;
        // Only the toggle changes here; as the settings test shows, the setting is saved when
        // Action_SettingOk is clicked.
        case "gamemusic" when words[1] == "on" || words[1] == "off":
            home.toggleGameMusic.isOn = words[1] == "on";
            return true;
        case "menumusic" when words[1] == "on" || words[1] == "off":
            home.toggleMenuMusic.isOn = words[1] == "on";
            return true;
    }
    return false;
}

static bool Click(UserActions_Home home, string action)
{
    // Only public instance methods with no parameters are found, so private helpers and handlers
    // that take arguments can't be reached from input.
    var method = typeof(UserActions_Home).GetMethod(action, BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes);
    if (method == null)
    {
        return false;
    }
    try
    {
        method.Invoke(home, null);
    }
    catch (TargetInvocationException e)
    {
        // As Unity does, a failing handler is logged and the game goes on.
        Debug.Log(e.InnerException);
    }
    // True even when the handler threw, so the frame and the printout still run after a logged
    // failure.
    return true;
}

static void Pick(Toggle[] toggles, int number)
{
    // Turns the chosen toggle on and every other one off; number is 1-based, so 3 turns on index
    // 2.
    for (var i = 0; i < toggles.Length; i++)
    {
        toggles[i].isOn = i == number - 1;
    }
}

static void Print(HomeScene scene)
{
    var home = scene.home;
    // In the order of togglesTime, so index 2 is night, not evening.
    var times = new[] { "morning", "day", "night", "evening" };
    var shown = new[]
    {
        home.buttonForStart, home.imageBorder, home.canvasMotos, home.buttonNext, home.canvasTraces, home.buttonGame,
        home.loadingCanvas, home.giftMore, home.giftGames, home.giftClose, home.canvasBack, home.canvasSetTrace,
        home.canvasSetTime, home.canvasBuyTrace, home.canvasSettings
    };
    var locks = new[] { home.imageLockMorning, home.imageLockDay, home.imageLockNight, home.imageLockEvening };
    Console.WriteLine("points: " + home.textScores.text);
    // FindIndex gives -1 when no image is active, which prints as motorcycle 0.
    Console.WriteLine("motorcycle " + (Array.FindIndex(home.imagesMoto, image => image.activeSelf) + 1)
        + (home.imageLock.activeSelf ? " locked" : " owned") + ", price " + home.textPrice.text
        + ", Next " + (home.buttonNext.GetComponent<Button>().interactable ? "enabled" : "disabled"));
    Console.WriteLine("shown: " + string.Join(" ", shown.Where(o => o.activeSelf).Select(o => o.name)));
    Console.WriteLine("exit button: " + home.textExitButton.text);
    // Track numbers print 1-based, while times print by name through the times array.
    Console.WriteLine("track on: " + string.Join(" ", Enumerable.Range(0, home.togglesTrace.Length).Where(i => home.togglesTrace[i].isOn).Select(i => i + 1))
        + ", time on: " + string.Join(" ", Enumerable.Range(0, home.togglesTime.Length).Where(i => home.togglesTime[i].isOn).Select(i => times[i]))
        + ", time locks: " + string.Join(" ", locks.Where(o => o.activeSelf).Select(o => o.name)));
    Console.WriteLine("buy-track price: " + home.textPriceTrace.text);
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sensitivity {0}, game music {1}, menu music {2}, music volume {3}, {4}",
        home.sensivitySlider.value, home.toggleGameMusic.isOn ? "on" : "off", home.toggleMenuMusic.isOn ? "on" : "off",
        home.music.volume, home.music.isPlaying ? "playing" : "stopped"));
    // asyncOperator stays null until a race is asked for; from then on the scene name it carries
    // is added to the line.
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "touch for start alpha {0:0.000}, progress bar {1}{2}",
        scene.init.touchForStart.color.a, home.progressBar.fillAmount,
        home.asyncOperator == null ? "" : ", scene asked for: " + home.asyncOperator.sceneName));
    Console.WriteLine();
}
