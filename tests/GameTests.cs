/*
 * Runs whole games through Program.Run from lists of commands and checks the printed lines, where
 * entry 0 is the title screen and each later entry answers one command. The engine stub and
 * Program keep their state in statics, so after Run returns a test can still find and call the
 * last run's objects. Play sets the PlayerPrefs folder before every run, and a second Play in one
 * test reuses it, so a saved high score carries over.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game as a player runs it: typed commands through Program.Run, a new PlayerPrefs folder a test.
public class GameTests
{
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    string[] Play(params string[] commands)
    {
        Application.persistentDataPath = folder;
        var output = new StringWriter();
        Program.Run(new StringReader(string.Join("\n", commands)), output);
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void PlayLoadsTheGameScreen()
    {
        Assert.StartsWith("GameScreen | 00:00 | High Score: 00:00 | Umbrella", Play("click Play")[^1]);
    }

    [Fact]
    public void UmbrellaFollowsTheMouse()
    {
        var lines = Play("click Play", "mouse 400 300", "mouse 800 600");
        // Screen (400, 300) is the view's middle, world (0, 0); at (800, 600), x is 0.5 × 2 × 5 ×
        // 800/600 = 6.67 and y is 0.5 × 2 × 5 = 5.
        Assert.Contains("Umbrella (0, 0)", lines[^2]);
        Assert.Contains("Umbrella (6.67, 5)", lines[^1]);
    }

    [Fact]
    public void SquaresTurnAtTheViewsEdgesAndLandOnThePlatform()
    {
        // 1250 one-frame waits cover 25 s, each printing both squares' x, and the largest and
        // smallest x seen are compared.
        var lines = Play(Enumerable.Repeat("wait 0.02", 1250).Prepend("click Play").Append("land Square1").ToArray());
        var xs = lines.SelectMany(l => Regex.Matches(l, @"Square\d \((-?[\d.]+),"))
            .Select(m => double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
        Assert.Equal(6.17, xs.Max());
        Assert.Equal(-6.17, xs.Min());
        Assert.Matches(@"Square1 \([^)]*\) on Platform \| Square2 \([^)]*\)$", lines[^1]);
    }

    [Fact]
    public void StopwatchCountsSecondsThenMinutes()
    {
        // 50 frames and then 3200 more make 65 s, shown as 01:05.
        var lines = Play("click Play", "wait 1", "wait 64");
        Assert.StartsWith("GameScreen | 00:01 |", lines[^2]);
        Assert.StartsWith("GameScreen | 01:05 |", lines[^1]);
    }

    [Fact]
    public void EscapePausesAndResumesAndSoDoesTheResumeButton()
    {
        var lines = Play("click Play", "wait 1", "esc", "mouse 400 300", "wait 2", "esc", "wait 1", "esc", "click Resume", "wait 1");
        // Entry 3 answers the first esc, 5 the wait while paused, 6 the second esc, 7 the wait
        // after it, 8 the third esc and 10 the wait after Resume.
        Assert.Contains("PauseGameScreen", lines[3]);
        Assert.Equal(lines[3], lines[5]);
        Assert.DoesNotContain("PauseGameScreen", lines[6]);
        Assert.StartsWith("GameScreen | 00:02 | High Score: 00:00 | Umbrella (0, 0)", lines[7]);
        Assert.Contains("PauseGameScreen", lines[8]);
        Assert.StartsWith("GameScreen | 00:03 | High Score: 00:00 | Umbrella", lines[10]);
    }

    [Fact]
    public void RainOnASquareEndsTheGameAndTheLongestTimeStaysTheHighScore()
    {
        var lines = Play("click Play", "mouse 0 0", "rain Platform", "wait 2", "rain Square1", "mouse 400 300", "wait 1", "esc");
        // Entry 3 answers rain on the Platform and 5 rain on Square1; the last entry, after mouse,
        // wait and esc, must match entry 5 up to Square1.
        Assert.DoesNotContain("GameOverScreen", lines[3]);
        Assert.StartsWith("GameScreen | 00:02 | High Score: 00:02 | GameOverScreen | Umbrella (-6.67, -5)", lines[5]);
        Assert.Equal(lines[5][..lines[5].IndexOf(" | Square1")], lines[^1][..lines[^1].IndexOf(" | Square1")]);
        lines = Play("click Play", "wait 1", "rain Square2");
        Assert.StartsWith("GameScreen | 00:00 | High Score: 00:02 |", lines[1]);
        Assert.StartsWith("GameScreen | 00:01 | High Score: 00:02 | GameOverScreen", lines[^1]);
    }

    [Fact]
    public void ButtonsStartANewGameGoBackToTitleAndExit()
    {
        var lines = Play("click Play", "wait 1", "rain Square1", "click PlayAgain", "esc", "click Title",
            "click Play", "rain Square1", "click Title", "click Exit", "click Play");
        Assert.StartsWith("GameScreen | 00:00 | High Score: 00:01 | Umbrella", lines[4]);
        Assert.Equal("TitleScreen", lines[6]);
        // Exit quits, so the final click Play is never read.
        Assert.Equal(new[] { "TitleScreen", "quit" }, lines[9..]);
        Assert.Equal("quit", Play("click Play", "rain Square2", "click Exit", "click Play")[^1]);
    }

    [Fact]
    public void AClickOnAButtonThatIsNotShownChangesNothing()
    {
        var lines = Play("click Resume", "click Play", " ", "click Title", "click Exit", "click Play");
        Assert.Equal("no such button is shown: Resume", lines[1]);
        // Rejected commands pass no frame and print one line each, echoing the blank command as
        // typed.
        Assert.Equal(new[] { "not shown, or unknown:  ", "no such button is shown: Title", "no such button is shown: Exit", "no such button is shown: Play" }, lines[3..]);
    }

    [Fact]
    public void SetGameOverStopsTimeShowsGameOverAndSetsTheHighScore()
    {
        Play("click Play", "wait 2");
        GameObject.Find("PauseGame").GetComponent<PauseGameScript>().SetGameOver(true);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("GameOverScreen"));
        Assert.Equal("High Score: 00:02", GameObject.Find("HighScore").GetComponent<Text>().text);
        // The message goes straight to the button, with no frame run.
        GameObject.Find("PlayAgain").SendMessage("RestartGame");
        Assert.Equal(1, Time.timeScale);
    }
}
