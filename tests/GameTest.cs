// The tests' one shared helper: each test gets a fresh data folder and a fresh launch of scene 0 through
// the host, with the console captured; at the end no script exception or failed host command may show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The console, culture, environment variable and engine state are process-wide, which is why the
/// assembly turns off parallel tests.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Each printed line that matches counts as a fault. Multiline lets ^ and $ match every line of
    /// the captured output.
    /// </summary>
    static readonly Regex Fault = new Regex(@"^(\w+Exception: .*\(in \w+\.\w+\)|error: .*|no active .*|no method .*|button .* does not respond|unknown command.*|Trying to Invoke .*)$",
        RegexOptions.Multiline);

    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// A new Guid per test, so no test reads another's saves.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "labescape-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Kept so Dispose can restore the language that Launch changes.
    /// </summary>
    readonly CultureInfo culture = CultureInfo.CurrentUICulture;

    protected GameTest()
    {
        // Set before the first Launch so that this first start already uses the test's folder.
        Environment.SetEnvironmentVariable("LABESCAPE_DATA", folder);
        // Captured before launching so the start's own prints reach Output and the fault check.
        Console.SetOut(output);
        Launch("en-US");
    }

    // What the game and the host have printed so far.
    protected string Output
    {
        get { return output.ToString(); }
    }

    protected static DataManager Data
    {
        get { return DataManager.Instance; }
    }

    protected static GameManager Game
    {
        get { return GameObject.Find("GameManager").GetComponent<GameManager>(); }
    }

    protected static Transform PlayerTransform
    {
        get { return GameObject.Find("Player").transform; }
    }

    protected static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<UnityEngine.UI.Text>().text;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    // A fresh start of the game on this test's data folder, with that system language.
    protected static void Launch(string language)
    {
        CultureInfo.CurrentUICulture = new CultureInfo(language);
        Host.Start();
        // Lets the first frames of scene 0 run before a test looks at it.
        Host.Run("wait 0.1");
    }

    // Saves the DataManager as the game does, then starts the game anew on that save.
    protected static void SaveAndRelaunch()
    {
        // Saving first means the relaunch loads the values a test has just set on Data.
        Host.Run("call SaveAndLoad SaveData");
        Launch("en-US");
    }

    // The start button, then the start animation's two events.
    protected static void StartRun()
    {
        Host.Run("click Canvas/Jail/StartAnimation/StartButton");
        Host.Run("call GameManager GameStartAnimationActivate");
        Host.Run("call GameManager ActivateStartTrigger");
    }

    // Places pooled meat (or a coin) on the player for the player to eat, one a frame.
    protected static void Feed(int count, bool coin = false)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject food = coin ? ObjectPooler.current.GetPooledCoin() : ObjectPooler.current.GetPooledBigMeat();
            food.transform.position = PlayerTransform.position;
            food.SetActive(true);
            Host.Run("wait 0.02");
        }
    }

    // A blow no health survives; the result (or the box) shows 1.8 s after death.
    protected static void Die()
    {
        // No health survives 100000 damage, so this kills whatever upgrades the run has.
        Host.Run("call GameManager TakeDamage 100000");
        // Three seconds covers the 1.8 s before the result or box appears.
        Host.Run("wait 3");
    }

    protected static void FlipAllBoxcards()
    {
        ClickAllBoxcards();
        // One second lets the clicked cards turn and pay out.
        Host.Run("wait 1");
    }

    // Opens the box and clicks its four cards without waiting for them to turn.
    protected static void ClickAllBoxcards()
    {
        Host.Run("click Canvas/ShowBoxPanel/OpenButton");
        for (int i = 0; i < 4; i++)
        {
            Host.Run("click Canvas/BoxcardPanel/Card" + i);
        }
    }

    // The Mother maggot card's maggot takes a box placed on it, then its animation's event ends it.
    protected static void TakeBoxWithMotherMaggot()
    {
        Host.Run("call CardManager ApplyCardAbility 17");
        GameObject box = GameObject.Find("Spawner").GetComponent<Spawner>().box;
        UnityEngine.Object.Instantiate(box, GameObject.Find("Player/MotherMaggot").transform.position, Quaternion.identity);
        // One 0.02 s frame lets the maggot take the box before its end event is called.
        Host.Run("wait 0.02");
        Host.Run("call Player/MotherMaggot DisableObject");
    }

    public void Dispose()
    {
        // Restored before the assert, so a failing check still leaves the console, culture and
        // variable clean for the next test.
        Console.SetOut(console);
        CultureInfo.CurrentUICulture = culture;
        Environment.SetEnvironmentVariable("LABESCAPE_DATA", null);
        try
        {
            // A folder that cannot be deleted does not fail the test.
            Directory.Delete(folder, true);
        }
        catch (IOException)
        {
        }
        // Distinct shows a fault that repeats every frame only once.
        string[] faults = Fault.Matches(output.ToString()).Select(m => m.Value).Distinct().ToArray();
        Assert.True(faults.Length == 0, "printed: " + string.Join(" | ", faults));
    }
}
