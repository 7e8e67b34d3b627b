/*
 * Ends play when a particle collision reports an object tagged Square: the game-over screen is
 * shown and the umbrella stops following the mouse.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public UmbrellaController umbrellaController;
    public GameObject gameOverScreen;

    void Start()
    {
    }

    void Update()
    {
    }

    private void OnParticleCollision(GameObject other)
    {
        if (other.CompareTag("Square"))
        {
            // Show the game over screen
            gameOverScreen.SetActive(true);

            // Disable the umbrella's movement
            umbrellaController.SetMovementEnabled(false);
        }
    }
}
