/*
 * Turns the end panel on when asked, reached through the static instance that Awake sets.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public GameObject endPanel;

    public static GameManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void EndPanelActivation()
    {
        endPanel.SetActive(true);
    }
}
