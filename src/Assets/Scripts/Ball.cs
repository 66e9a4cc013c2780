/*
 * Keeps the ball pinned at a fixed offset from the player until the first left click, then
 * launches it at (pushX, pushY) with physics switched on. Until then simulation stays off, so no
 * collisions occur; afterwards each collision adds a small random nudge to the velocity and plays
 * a random clip from ballSounds.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    // config params
    [SerializeField] Player player1 = default;
    [SerializeField] float pushX = 5f;
    [SerializeField] float pushY = 20f;
    [SerializeField] AudioClip[] ballSounds = default;
    [SerializeField] float randomFactor = .5f;

    Vector2 playerToBallVector;
    AudioSource audioSource;

    // for rigidbody and H collider Game Objects
    Rigidbody2D rigidBody2D;
    bool hasStarted;

    void Start()
    {   
        // The offset comes from where the ball and player sit in the scene at start, and
        // LockBallToPlayer reapplies it each frame before launch.
        playerToBallVector = transform.position - player1.transform.position;

        audioSource = GetComponent<AudioSource>();

        //for rigidbody and H collider GO
        rigidBody2D = GetComponent<Rigidbody2D>(); 
        rigidBody2D.simulated = false; //we can set in editor by unchecking Sim on Body
    }

    void Update()
    {
        if(!hasStarted)
        {
            LockBallToPlayer();
            LaunchOnClick();
        }
    }
    private void LaunchOnClick()
    {
        if (Input.GetMouseButtonDown(0))
        {
            rigidBody2D.velocity = new Vector2(pushX, pushY);
            hasStarted = true;
            rigidBody2D.simulated = true;
        }
    }

    private void LockBallToPlayer()
    {
        Vector2 player1position = new Vector2(player1.transform.position.x, player1.transform.position.y); //no z position on 2d
        transform.position = playerToBallVector + player1position;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        PushBallInRandomDirection();

        if (hasStarted)
        {
            AudioClip clip = ballSounds[UnityEngine.Random.Range(0, ballSounds.Length)];
            audioSource.PlayOneShot(clip);
        }
    }

    private void PushBallInRandomDirection()
    {
        // Each axis gets between -0.5 and randomFactor; with the default 0.5 a component changes
        // by at most 0.5 either way.
        float xPush = UnityEngine.Random.Range(-.5f, randomFactor);
        float yPush = UnityEngine.Random.Range(-.5f, randomFactor);
        Vector2 randomVelocity = new Vector2(xPush, yPush);
        rigidBody2D.velocity += randomVelocity;
    }
}
