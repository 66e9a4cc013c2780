/*
 * Scene navigation: advance one build index, jump to Level 1, quit, or restart at scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{

    public void LoadNextScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void SkipTutorial()
    {
        SceneManager.LoadScene("Level 1");
    }

    public void StartOver()
    {
        // The persisted session is destroyed first so the restart begins with a fresh score.
        FindObjectOfType<GameSession>().DestroyGameSession();
        SceneManager.LoadScene(0);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
