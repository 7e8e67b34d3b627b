/*
 * Moves a block back and forth across the camera view at a random speed, bouncing at the edges; it
 * parents itself to a Platform it hits.
 */
using UnityEngine;

public class Square : MonoBehaviour
{
    public float minSpeed = 1f;
    public float maxSpeed = 5f;
    public float speed = 5f;

    private float minX;
    private float maxX;
    private int direction = 1;

    void Start()
    {
        speed = Random.Range(minSpeed, maxSpeed);
        // Half the scale is subtracted so the whole block stays in view: a view from -8 to 8 with
        // scale 1 gives limits of -7.5 and 7.5.
        minX = Camera.main.ViewportToWorldPoint(Vector3.zero).x + transform.localScale.x / 2;
        maxX = Camera.main.ViewportToWorldPoint(Vector3.one).x - transform.localScale.x / 2;
    }

    void Update()
    {
        Vector3 position = transform.position;
        position.x += speed * direction * Time.deltaTime;

        // Clamping before reversing keeps the block from passing the edge.
        if (position.x >= maxX)
        {
            position.x = maxX;
            direction = -1;
        }
        else if (position.x <= minX)
        {
            position.x = minX;
            direction = 1;
        }

        transform.position = position;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Platform"))
        {
            transform.SetParent(collision.transform); // Move the square along with the platform
        }
    }
}
