/*
 * Counts the breakable blocks in a scene as each registers itself, and on each removal loads the
 * next scene once the count reaches zero and adds score except in the Tutorial scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour
{
    [SerializeField] int breakableBlocks = 0;

     SceneLoader sceneLoader;
     GameSession gameSession;

    private void Start()
    {
        sceneLoader = FindObjectOfType<SceneLoader>();

        gameSession = FindObjectOfType<GameSession>();
    }

    public void CountBlocks() //public cause need from block.cs
    {
        breakableBlocks++;
    }

    public void RemoveBlockFromCount()
    {   
        breakableBlocks--;

        if (breakableBlocks <= 0)
        {
            sceneLoader.LoadNextScene();
        }

        if (SceneManager.GetActiveScene().name != "Tutorial")
        {
            gameSession.AddToScore();
        }
    }
}
