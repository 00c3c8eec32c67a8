/*
 * Destroys any object that enters this trigger, whatever its tag.
 */
using UnityEngine;

public class ObjectDestroyer : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        Destroy(other.gameObject);
    }
}
