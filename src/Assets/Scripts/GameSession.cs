/*
 * Keeps one session alive across scene loads, sets Time.timeScale from gameSpeed each frame, and
 * adds pointsPerBlockDestroyed to the shown score per AddToScore call.
 */
using UnityEngine;
using TMPro;

public class GameSession : MonoBehaviour
{
    [Range(.1f, 10f)][SerializeField] float gameSpeed = 1f; // editable in inspector
    [SerializeField] int pointsPerBlockDestroyed = 83;
    [SerializeField] TextMeshProUGUI scoreText = default;
    [SerializeField] int currentScore = 0;

    private void Awake()
    {
        int numberGameSessions = FindObjectsOfType<GameSession>().Length;
        // Another session carried over already exists, so this copy is deactivated at once so
        // lookups ignore it before Destroy takes effect.
        if (numberGameSessions > 1)
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        } else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Time.timeScale = gameSpeed;
    }

    public void AddToScore()
    {
        currentScore += pointsPerBlockDestroyed;
        scoreText.text = currentScore.ToString();
    }

    public void DestroyGameSession()
    {
        Destroy(gameObject);
    }
}
