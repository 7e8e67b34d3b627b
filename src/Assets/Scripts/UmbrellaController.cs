/*
 * Moves the umbrella to the mouse cursor's world position every frame while movement is allowed.
 */
using UnityEngine;

public class UmbrellaController : MonoBehaviour
{
    private bool canMove = true;
    private Camera mainCamera;

    void Start()
    {
        mainCamera = Camera.main;
    }

    void Update()
    {
        if (canMove)
        {
            Vector3 mousePosition = Input.mousePosition;
            Vector3 targetPosition = mainCamera.ScreenToWorldPoint(mousePosition);
            // The umbrella's own z is kept so it stays in its depth plane.
            targetPosition.z = transform.position.z;
            transform.position = targetPosition;
        }
    }

    public void SetMovementEnabled(bool enabled)
    {
        canMove = enabled;
    }
}
