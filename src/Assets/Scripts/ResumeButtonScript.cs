/*
 * Resumes play from the pause screen's button: restores normal time scale, hides the pause screen,
 * re-enables umbrella input and restarts the stopwatch.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResumeButtonScript : MonoBehaviour
{
    public GameObject pauseGameScreen;
    public UmbrellaController umbrellaController;
    public StopWatchScript stopwatchScript;
    public bool isPaused = false;

    void Start()
    {
    }

    void Update()
    {
    }

    public void ResumeButton()
    {
        // Time scale is restored even when no pause screen is assigned.
        Time.timeScale = 1f;

        if (pauseGameScreen != null)
        {
            pauseGameScreen.SetActive(false);
            umbrellaController.enabled = true;
            stopwatchScript.StartStopwatch(); // Resume the stopwatch
        }

        isPaused = false;
    }
}
