using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayButtonScript : MonoBehaviour
{
    public GameManager gameManager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayButtonClicked()
    {
        // Restart the game by loading the game scene
        SceneManager.LoadScene("GameScreen");
        // The scene load happens later in the frame, so these still run. timeScale is global and
        // carries into the new scene.
        gameManager.isPaused = false;
        Time.timeScale = 1f;
    }
}
