/*
 * Spawn copies the assigned obstacle at this object's position with no rotation; Awake publishes
 * the component as the static instance.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject obstacle;

    public static Spawner instance;

    private void Awake()
    {
        instance = this;
    }

    public void Spawn()
    {
        Instantiate(obstacle, transform.position, Quaternion.identity);
    }
}
