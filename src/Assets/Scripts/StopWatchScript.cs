/*
 * Counts play time by adding frame deltas while running and shows it as MM:SS in a text label.
 * Callers start, pause and stop it, and stopping also submits the time to HighScoreManager. While
 * the game-over screen is active, Update stops it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StopWatchScript : MonoBehaviour
{
    public Text stopwatchText;
    public GameObject gameOverScreen;
    public float elapsedTime;
    private float startTime;
    private float endTime;
    private float stopTime;
    private bool isRunning = false; // Instance-specific variable

    public HighScoreManager highScoreManagerScript;

    void Start()
    {
        ResetStopWatch();
    }

    void Update()
    {
        if (isRunning)
        {
            // Time.deltaTime scales with Time.timeScale, so a time scale of 0 also freezes the
            // count.
            elapsedTime += Time.deltaTime;
            UpdateStopwatchText();
        }

        // This check runs every frame, so UpdateHighScore is called repeatedly with the same time;
        // it saves only when the time beats the record.
        if (gameOverScreen.activeSelf)
        {
            StopStopwatch();
        }
    }

    public void StartStopwatch()
    {
        isRunning = true; // Set the running state for this instance
    }

    public void PauseStopwatch()
    {
        if (isRunning)
        {
            isRunning = false; // Pause the stopwatch
            endTime = Time.time;
        }
    }

    public void ResetStopWatch()
    {
        // Only elapsedTime is cleared and the running flag is untouched, so a running stopwatch
        // keeps counting from zero.
        elapsedTime = 0f;
        UpdateStopwatchText();
    }

    public void ResumeStopwatch()
    {
        if (!isRunning)
        {
            isRunning = true; // Resume the stopwatch
            float pausedDuration = Time.time - stopTime;
            startTime += pausedDuration;
        }
    }

    public void StopStopwatch()
    {
        isRunning = false;

        string highScoreText = HighScoreManager.FormatTime(elapsedTime);
        highScoreManagerScript.UpdateHighScore(elapsedTime);
        highScoreManagerScript.DisplayHighScore(highScoreText);

        // Stop the timer and update the highscore
        UpdateStopwatchText();
    }

    public void SetRunning(bool running)
    {
        isRunning = running;
    }

    private void UpdateStopwatchText()
    {
        // Convert the elapsed time into minutes and seconds
        int minutes = Mathf.FloorToInt(elapsedTime / 60f);
        // Seconds wrap at 60: 75.9 gives 01:15.
        int seconds = Mathf.FloorToInt(elapsedTime % 60f);

        // Format the time as MM:SS
        string minutesText = minutes.ToString("00");
        string secondsText = seconds.ToString("00");

        stopwatchText.text = minutesText + ":" + secondsText;
    }

    public float GetElapsedTime()
    {
        if (isRunning)
        {
            return elapsedTime + Time.time - startTime;
        }
        else
        {
            return elapsedTime;
        }
    }

    public bool IsRunning()
    {
        return isRunning;
    }
}
