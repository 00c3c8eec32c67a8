/*
 * Moves the obstacle toward negative z while the run is active. When the player leaves its
 * trigger, it adds score, plays a sound and asks Spawner for the next one.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    public int numberOfSides;
    public float movementSpeed;

    [HideInInspector]
    public float rotationDegrees;

    Vector3 nextPos;

    private void Awake()
    {
        // With six sides this gives 60 degrees, and the random step of 0 to 9 keeps the start
        // angle on a face boundary.
        rotationDegrees = 360f / numberOfSides;

        // Keeps z accumulating from the spawn position.
        nextPos = transform.position;

        transform.Rotate(Vector3.up, Random.Range(0, 10) * rotationDegrees);
    }

    // Update is called once per frame
    void Update()
    {
        if (!Collision.instance.gameIsOver)
        {
            nextPos.z -= movementSpeed * Time.deltaTime;

            transform.position = nextPos;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            ScoreManager.instance.IncrementScore();

            AudioManager.instance.ScoreSound();

            Spawner.instance.Spawn();
        }
    }
}
