using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseGameScript : MonoBehaviour
{
    public GameObject pauseGameScreen;
    public GameObject gameOverScreen;
    public GameObject umbrella;
    public StopWatchScript stopwatchScript; // Reference to the Stopwatch script
    public HighScoreManager highScoreManagerScript; // Reference to the HighScoreManager script
    private UmbrellaController umbrellaController;

    void Start()
    {
        umbrellaController = umbrella.GetComponent<UmbrellaController>();
        // Start first, then zero the time, so the display reads 00:00 from the first frame.
        stopwatchScript.StartStopwatch(); // Start the stopwatch
        stopwatchScript.ResetStopWatch(); // Reset the stopwatch
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isGameOver)
                return; // Exit early if the game is already over

            TogglePause();
        }
    }

    private void TogglePause()
    {
        bool isPauseGameScreenActive = pauseGameScreen.activeSelf;
        bool isGameOverScreenActive = gameOverScreen.activeSelf;

        // The game over screen takes priority, so Escape never pauses or resumes once it is shown.
        if (isGameOverScreenActive)
        {
            // Don't activate the pause screen if the game is already over
        }
        else if (isPauseGameScreenActive)
        {
            // Resume the game
            Time.timeScale = 1f;
            // The umbrella follows the mouse without using deltaTime, so timeScale alone won't
            // freeze it.
            umbrellaController.enabled = true;
            stopwatchScript.StartStopwatch(); // Start the stopwatch
            pauseGameScreen.SetActive(false);
        }
        else
        {
            // Pause the game
            Time.timeScale = 0f;
            umbrellaController.enabled = false;
            stopwatchScript.PauseStopwatch(); // Pause the stopwatch
            pauseGameScreen.SetActive(true);
        }
    }

    private bool isGameOver = false;

    /// <summary>
    /// Passing false does nothing; an ended game is not reopened here.
    /// </summary>
    public void SetGameOver(bool gameOver)
    {
        if (gameOver)
        {
            // Stop before reading elapsedTime so the recorded value is final.
            stopwatchScript.StopStopwatch();
            float elapsedTime = stopwatchScript.elapsedTime;

            Time.timeScale = 0f;
            umbrellaController.enabled = false;
            pauseGameScreen.SetActive(false);
            gameOverScreen.SetActive(true);

            // StopStopwatch has already submitted this time, and an equal time is not saved twice.
            highScoreManagerScript.UpdateHighScore(elapsedTime);
        }
    }
}
