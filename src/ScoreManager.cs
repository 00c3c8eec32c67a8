/*
 * Keeps the point and token counts, both starting at zero, behind a static instance that Awake
 * sets.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public int score;
    public int tokens;

    public static ScoreManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void IncrementScore()
    {
        score++;
    }

    public void IncrementToken()
    {
        tokens++;
    }
}
