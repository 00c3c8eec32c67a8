/*
 * Spins this object about the world x axis every frame and handles what it touches. Touching an
 * obstacle ends the run: it spawns a short-lived effect, disables ObstacleRotation, shows the end
 * panel, plays the death sound, hides the basic particle, turns off its own renderer and collider,
 * sets gameIsOver and shows an ad. Touching a token counts it and removes it. reActivate undoes
 * the game-over changes.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{
    public float rotationSpeed;

    public GameObject tokenParticle;
    public GameObject collisionParticle;

    private GameObject basicParticle;

    [HideInInspector]
    public bool gameIsOver;

    /// <summary>
    /// Set in Awake; Obstacle.Update reads gameIsOver through it.
    /// </summary>
    public static Collision instance;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        basicParticle = GameObject.FindGameObjectWithTag("BasicParticle");
        basicParticle.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.right, rotationSpeed * Time.deltaTime);
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Obstacle"))
        {
            // The spawned effect is destroyed after one second.
            Destroy(Instantiate(collisionParticle, transform.position, Quaternion.identity), 1f);

            ObstacleRotation.instance.enabled = false;

            GameManager.instance.EndPanelActivation();

            AudioManager.instance.DeathSound();

            basicParticle.SetActive(false);

            GetComponent<Renderer>().enabled = false;
            // With the collider off, no further triggers reach this object until reActivate.
            GetComponent<Collider>().enabled = false;

            // Obstacle.Update checks this flag and stops moving obstacles while it is true.
            gameIsOver = true;

            AdManager.instance.showAd();
        }
        else if (other.CompareTag("Token"))
        {
            ScoreManager.instance.IncrementToken();

            AudioManager.instance.TokenSound();

            Destroy(other.gameObject);

            Destroy(Instantiate(tokenParticle, transform.position, Quaternion.identity), 1f);
        }
    }

    public void reActivate()
    {
        basicParticle.SetActive(true);
        ObstacleRotation.instance.enabled = true;

        GetComponent<Renderer>().enabled = true;
        GetComponent<Collider>().enabled = true;

        gameIsOver = false;
    }
}
