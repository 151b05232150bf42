/*
 * Drives one popper. On Start it takes a slot from the player's poppersToCreate count, or removes
 * itself when that count is zero or the player holds 5 beads. While it is outside the camera
 * trigger, a coroutine destroys it after 8 seconds and hands its slot back; entering the camera
 * trigger stops that coroutine. Touching the player plays a four-frame pop, spawns a bead or skull
 * above it, then destroys it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class tz_popperAI : MonoBehaviour
{
    private GameObject playerLink;
    private tz_playerController2D playerAI;

    public Sprite[] popperSprites;
    private bool selfDestructTimer;
    private SpriteRenderer myRenderer;
    private bool canStartPop;

    public GameObject beadPrefab;
    public GameObject skullPrefab;

    void Start()
    {
        playerLink = GameObject.FindWithTag("Player");
        playerAI = playerLink.GetComponent<tz_playerController2D>();
        checkPopperAmount();
        transform.parent = null; //if i don't do this, it shrinks when instantiated
        selfDestructTimer = true;
        myRenderer = transform.GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if(selfDestructTimer)
        {
            StartCoroutine("deathTimer");
        }
    }

    /// <summary>
    /// The slot taken here is what deathTimer later gives back with poppersToCreate++, so the count
    /// stays balanced for poppers that expire.
    /// </summary>
    private void checkPopperAmount()
    {
        if (playerAI.poppersToCreate == 0 || playerAI.numberOfBeads == 5)
        {
            Destroy(gameObject);
        }

        else if(playerAI.poppersToCreate > 0)
        {
            playerAI.poppersToCreate--;
        }

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.transform.tag == "MainCamera")
        {
            selfDestructTimer = false;
            StopCoroutine("deathTimer");
        }

        // canStartPop latches, so repeated contacts with the player cannot start a second pop
        // sequence.
        if (other.transform.tag == "Player" && !canStartPop)
        {
            canStartPop = true;
            StartCoroutine("animateExplosion");
        }
    }


    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.transform.tag == "MainCamera" )
        {
            selfDestructTimer = true;
            
        }
    }

    private IEnumerator animateExplosion()
    {
        StopCoroutine("deathTimer");
        myRenderer.sprite = popperSprites[0];
    
        yield return new WaitForSeconds(.1f);
        myRenderer.sprite = popperSprites[1];

        CircleCollider2D mycollider = transform.GetChild(0).GetComponent<CircleCollider2D>();
        mycollider.isTrigger = true;

        spawnBead();

        yield return new WaitForSeconds(.1f);
        myRenderer.sprite = popperSprites[2];

        yield return new WaitForSeconds(.1f);
        myRenderer.sprite = popperSprites[3];

        yield return new WaitForSeconds(.1f);
        myRenderer.sprite = null;

        //destroy

        Death();

    }

    private void spawnBead()
    {
        Vector3 offset = new Vector3(0,.25f,0);
        // The spawn point is 0.25 units up in the popper's local space, so it follows the popper's
        // rotation and scale.
        Vector3 spawnSpot = transform.TransformPoint(offset);

        if (playerAI.numberOfBeads != 5)
        {
            Instantiate(beadPrefab, spawnSpot, Quaternion.Euler(0, 0, 0));
        }

        else if (playerAI.numberOfBeads == 5)
        {
            Instantiate(skullPrefab, spawnSpot, Quaternion.Euler(0, 0, 0));
        }



    }

    /// <summary>
    /// Restores the slot that checkPopperAmount took before destroying the popper, so an expired
    /// popper does not use up the player's poppersToCreate.
    /// </summary>
    private IEnumerator deathTimer()
    {
        yield return new WaitForSeconds(8.0f);
        playerAI.poppersToCreate++;
        Death();
    }

    private void Death()
    {
        Destroy(gameObject);
    }

}
