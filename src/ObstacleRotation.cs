/*
 * Rotates this object about its own up axis from a one-finger horizontal drag, or from the A and D
 * keys. Only the first finger to touch down is tracked. Each move rotates by the x distance since
 * the last frame and then stores the new touch. Collision disables this component when the run
 * ends. Key rotation pivots on the world origin, while touch rotation pivots on the object's own
 * position.
 */
using UnityEngine;

public class ObstacleRotation : MonoBehaviour
{
    Touch initTouch = new Touch();
    public float computerSpeed;

    public float movementSpeed;

    bool touching;

    public static ObstacleRotation instance;

    void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                if (!touching)
                {
                    touching = true;
                    initTouch = touch;
                }
            }
            else if (touch.phase == TouchPhase.Moved && touching && touch.fingerId == initTouch.fingerId)
            {
                // Dragging left gives a positive distance.
                float dist = initTouch.position.x - touch.position.x;

                transform.RotateAround(transform.position, transform.up, dist * movementSpeed * Time.deltaTime);
                // Storing the latest touch makes the next delta incremental rather than measured
                // from the drag start.
                initTouch = touch;
            }
            else if (touch.phase == TouchPhase.Ended && touch.fingerId == initTouch.fingerId)
            {
                initTouch = new Touch();
                touching = false;
            }
        }
        // A is checked first, so holding both keys rotates as if only A were held.
        if (Input.GetKey(KeyCode.A))
        {

            transform.RotateAround(Vector3.zero, transform.up, (computerSpeed * movementSpeed) * Time.deltaTime);

        }
        else if (Input.GetKey(KeyCode.D))
        {
            transform.RotateAround(Vector3.zero, transform.up, (-computerSpeed * movementSpeed) * Time.deltaTime);
        }
    }
}
