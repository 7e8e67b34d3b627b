// Plays Unity's part for the game's scripts: lays out the two scenes and wires their fields as the
// editor would, and turns typed commands into input, clicks, collision messages and frames.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// A run's whole state lives in statics: the scene list, time scale and quit flag here, and the
/// object list, keys and pending scene load in the engine.
/// </summary>
public static class Program
{
    // Each button and the method that its OnClick calls.
    static readonly Dictionary<string, string> buttons = new()
    {
        ["Play"] = "PlayButtonClicked", ["Exit"] = "ExitButton", ["Resume"] = "ResumeButton",
        ["Title"] = "BackToTitleButton", ["PlayAgain"] = "RestartGame",
    };

    /// <summary>
    /// The first argument, if given, is the folder for the PlayerPrefs file; otherwise a folder
    /// named Program under the user's application data folder is used.
    /// </summary>
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0]
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Program");
        Run(Console.In, Console.Out);
    }

    /// <summary>
    /// Prints one screen line after the first frame, then one line per command: the screen after
    /// its frames, or an error. The scene list, time scale and quit flag are reset first, so Run
    /// can be called again in the same process, as the tests do.
    /// </summary>
    public static void Run(TextReader input, TextWriter output)
    {
        SceneManager.scenes = new() { ("TitleScreen", TitleScreen), ("GameScreen", GameScreen) };
        Time.timeScale = 1;
        Application.quitRequested = false;
        // LoadScene only records the request; the first frame applies it and lays out TitleScreen,
        // index 0 of the list above.
        SceneManager.LoadScene(0);
        Frames(1, output);
        for (string line; !Application.quitRequested && (line = input.ReadLine()) != null;)
        {
            // Two empty words pad short lines so word[1] and word[2] always exist: esc becomes
            // esc, empty, empty, and a blank line has an empty first word that reaches default.
            var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Append("").Append("").ToArray();
            int frames = 1;
            // Find sees only active objects, so a button under a hidden screen gives null and its
            // guarded case falls through to default.
            var shown = GameObject.Find(word[1]);
            switch (word[0])
            {
                case "mouse": Input.mousePosition = new Vector3(Number(word[1]), Number(word[2]), 0); break;
                // The key counts as pressed for the next frame only, since each frame clears the
                // keys.
                case "esc": Input.keys.Add(KeyCode.Escape); break;
                // At 50 frames a second, rounded: wait 0.02 is 1 frame and wait 64 is 3200.
                case "wait": frames = (int)Math.Round(Number(word[1]) * 50); break;
                case "click" when shown != null && buttons.ContainsKey(word[1]): shown.SendMessage(buttons[word[1]]); break;
                case "rain" when shown != null && GameObject.Find("Rain") is GameObject rain: rain.SendMessage("OnParticleCollision", shown); break;
                case "land" when shown != null:
                    // The Collision holds null if no Platform is active.
                    shown.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Platform") });
                    break;
                // continue skips Frames, so a rejected command passes no time.
                default: output.WriteLine(word[0] == "click" ? "no such button is shown: " + word[1] : "not shown, or unknown: " + line); continue;
            }
            Frames(frames, output);
        }
    }

    /// <summary>
    /// Invariant culture makes 0.02 parse alike in every locale; an empty or non-numeric word
    /// throws.
    /// </summary>
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    // Runs frames of 1/50 s, one more for a scene that they loaded to start, then shows the screen.
    static void Frames(int count, TextWriter output)
    {
        // Frame returns true when it applied a scene load, and one frame is added so the new
        // scene's scripts get Start and Update: after click Play, frame 1 loads GameScreen and
        // frame 2 runs its scripts.
        for (int i = 0; i < count && !Application.quitRequested; i++)
            if (Time.Frame(1 / 50f)) count++;
        if (Application.quitRequested) { output.WriteLine("quit"); return; }
        // The line holds the scene name, the StopWatch and HighScore texts, the overlay screens
        // shown, then the umbrella and squares with at most two decimals and their parent. Objects
        // Find cannot see are left out, so the title screen prints its name alone.
        var shown = new List<string> { SceneManager.GetActiveScene().name };
        shown.AddRange(new[] { "StopWatch", "HighScore" }.Select(GameObject.Find).Where(o => o != null).Select(o => o.GetComponent<Text>().text));
        shown.AddRange(new[] { "PauseGameScreen", "GameOverScreen" }.Where(name => GameObject.Find(name) != null));
        foreach (var o in new[] { "Umbrella", "Square1", "Square2" }.Select(GameObject.Find).Where(o => o != null))
            shown.Add(string.Format(CultureInfo.InvariantCulture, "{0} ({1:0.##}, {2:0.##}){3}", o.name, o.transform.position.x,
                o.transform.position.y, o.transform.parent == null ? "" : " on " + o.transform.parent.gameObject.name));
        output.WriteLine(string.Join(" | ", shown));
    }

    /// <summary>
    /// A child is findable only while every ancestor is active, so inactive screens hide their
    /// buttons.
    /// </summary>
    static GameObject Make(string name, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }

    static void TitleScreen()
    {
        Make("Play").AddComponent<PlayButtonScript>().gameManager = Make("GameManager").AddComponent<GameManager>();
        Make("Exit").AddComponent<ExitButtonScript>();
    }

    static void GameScreen()
    {
        Make("Main Camera", "MainCamera").AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
        var umbrella = Make("Umbrella").AddComponent<UmbrellaController>();
        Make("Square1", "Square").AddComponent<Square>().transform.position = new Vector3(-3, -3, 0);
        Make("Square2", "Square").AddComponent<Square>().transform.position = new Vector3(3, -3, 0);
        Make("Platform", "Platform").transform.position = new Vector3(0, -4.5f, 0);
        var highScore = Make("HighScore").AddComponent<HighScoreManager>();
        highScore.highScoreText = highScore.gameObject.AddComponent<Text>();
        var stopwatch = Make("StopWatch").AddComponent<StopWatchScript>();
        stopwatch.stopwatchText = stopwatch.gameObject.AddComponent<Text>();
        stopwatch.highScoreManagerScript = highScore;
        var pauseScreen = Make("PauseGameScreen", active: false);
        var gameOverScreen = stopwatch.gameOverScreen = Make("GameOverScreen", active: false);
        var rain = Make("Rain").AddComponent<GameController>();
        rain.umbrellaController = umbrella;
        rain.gameOverScreen = gameOverScreen;
        var pause = Make("PauseGame").AddComponent<PauseGameScript>();
        pause.pauseGameScreen = pauseScreen;
        pause.gameOverScreen = gameOverScreen;
        pause.umbrella = umbrella.gameObject;
        pause.stopwatchScript = stopwatch;
        pause.highScoreManagerScript = highScore;
        var resume = Make("Resume", parent: pauseScreen).AddComponent<ResumeButtonScript>();
        resume.pauseGameScreen = pauseScreen;
        resume.umbrellaController = umbrella;
        resume.stopwatchScript = stopwatch;
        // Two objects are named Title; Find returns the first active one, which is the pause
        // screen's if both screens were shown.
        Make("Title", parent: pauseScreen).AddComponent<HomeScreenScript>();
        Make("PlayAgain", parent: gameOverScreen).AddComponent<PlayAgainButton>();
        Make("Title", parent: gameOverScreen).AddComponent<HomeScreenScript>();
        Make("Exit", parent: gameOverScreen).AddComponent<ExitButtonScript>();
    }
}
