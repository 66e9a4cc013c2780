/*
 * Registers each block tagged Breakable with the scene's Level on Start, then on each collision
 * counts hits, swapping in the next damage sprite until the hits reach the number of sprites plus
 * one. At that point it plays the break sound at its position, spawns a particle effect that is
 * removed after particleVFXLifeTimeInSeconds, and tells Level one block fewer remains.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
    // config params stand for configure
    [SerializeField] AudioClip breakSound = default;
    [SerializeField] GameObject blockVFX = default;
    [SerializeField] Sprite[] hitSprites = default;
    [SerializeField] float particleVFXLifeTimeInSeconds = 2f;

    // cached reference
    Level level;

    // state variables
    [SerializeField] int numberOfHitsTaken = default;

    private void Start()
    {
        CountBreakableBlocks();
    }

    private void CountBreakableBlocks()
    {
        level = FindObjectOfType<Level>();
        if (CompareTag("Breakable")) //tags are in the inspector
        {
            level.CountBlocks();
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (CompareTag("Breakable")) //tags are in the inspector
        {
            HandleHit();
        }
    }

    private void HandleHit()
    {
        numberOfHitsTaken++;

        // With two hit sprites, hits one and two show sprites 0 and 1 and hit three destroys the
        // block; with an empty array the first hit destroys it.
        int maxHits = hitSprites.Length + 1;
        
        if (numberOfHitsTaken >= maxHits)
        {
            DestroyBlock();
        } else 
        {
            ShowNextHitSprite();
        }
    }

    private void ShowNextHitSprite()
    {
        int spriteIndex = numberOfHitsTaken -1;
        if (hitSprites[spriteIndex] != null)
        {
            GetComponent<SpriteRenderer>().sprite = hitSprites[spriteIndex];
        } else
        {
            Debug.LogError("Block sprite for " + gameObject.name + " is missing from array");
        }
    }

    private void DestroyBlock()
    {
        AudioSource.PlayClipAtPoint(breakSound, gameObject.transform.position);
        Destroy(gameObject);
        TriggerParticleVFX();
        level.RemoveBlockFromCount();
    }

    private void TriggerParticleVFX()
    {
        GameObject particleVFX = Instantiate(blockVFX, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(particleVFX, particleVFXLifeTimeInSeconds);
    }
}
