/*
 * Loads the best time from the PlayerPrefs key HighScore on Start, saves longer times there and
 * shows the record as MM:SS.
 */
using UnityEngine;
using UnityEngine.UI;

public class HighScoreManager : MonoBehaviour
{
    public Text highScoreText;
    private float currentHighScore;

    void Start()
    {
        currentHighScore = PlayerPrefs.GetFloat("HighScore", 0f);
        DisplayHighScore(FormatTime(currentHighScore));
    }

    /// <summary>
    /// 125.7 seconds gives 2 minutes and 5 seconds, formatted as "02:05"; minutes past 99 print
    /// with more digits.
    /// </summary>
    public static string FormatTime(float time)
    {
        int minutes = Mathf.FloorToInt(time / 60f);
        int seconds = Mathf.FloorToInt(time % 60f);
        return string.Format("{0:00}:{1:00}", minutes, seconds);
    }

    public void UpdateHighScore(float newTime)
    {
        // Equal or shorter times are ignored, so the record only grows.
        if (newTime > currentHighScore)
        {
            currentHighScore = newTime;
            PlayerPrefs.SetFloat("HighScore", currentHighScore);
            PlayerPrefs.Save();

            DisplayHighScore(FormatTime(currentHighScore));
        }
    }

    public void DisplayHighScore(string formattedTime)
    {
        highScoreText.text = "High Score: " + FormatTime(currentHighScore);
    }
}
