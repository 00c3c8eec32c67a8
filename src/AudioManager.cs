/*
 * Holds the death, token and score sounds and plays each one on request. Awake stores the
 * component in the static instance, so other scripts can reach it without a reference.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource deathSound;
    public AudioSource tokenSound;
    public AudioSource scoreSound;

    public static AudioManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void DeathSound()
    {
        deathSound.Play();
    }

    public void TokenSound()
    {
        tokenSound.Play();
    }

    public void ScoreSound()
    {
        scoreSound.Play();
    }
}
