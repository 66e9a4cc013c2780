/*
 * When anything enters this trigger, plays a random clip from clips and, after waiting the clip's
 * length in real time, loads the Game Over scene asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoseCollider : MonoBehaviour
{
    [SerializeField] AudioClip[] clips = default;

    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = FindObjectOfType<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        StartCoroutine(DelayLoad()); //have to call the coroutine
    }

    IEnumerator DelayLoad()
    {
        AudioClip clip = clips[UnityEngine.Random.Range(0, clips.Length)];
        audioSource.PlayOneShot(clip);
        // Real time keeps the wait independent of Time.timeScale set by GameSession.
        yield return new WaitForSecondsRealtime(clip.length);
        SceneManager.LoadSceneAsync("Game Over"); //asynchronous
    }
}
