/*
 * Makes a spawned explosion piece stick to the first surface it touches that is neither tagged
 * "Player" nor named starting with "Bulb", then shrink and destroy itself. Start clears the flags
 * and starts two timers: sticking is enabled after 0.1 s, and shrinking after a random 0.85 to 1
 * s. Sticking freezes the body and enables shrinking after 0.025 s.
 */
using UnityEngine;
using System.Collections;

public class tz_magicExplosion : MonoBehaviour
{
    private bool stuck;
    private bool canStick;
    private bool canShrink;

    void Start()
    {
        canShrink = false;
        stuck = false;
        canStick = false;
        // Sticking stays off for the first 0.1 s, so contacts right at spawn are ignored.
        StartCoroutine("stickWait");
        StartCoroutine(randomWait(Random.Range(0.85f, 1f)));
    }

    void Update()
    {
        if (canShrink)
        {
            // Each frame closes a share of the remaining gap to 0.01, so shrinking slows as the
            // scale gets smaller.
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(0.01f, 0.01f, 0.01f), Time.deltaTime * 5);

            //* the first number must always be lower than the second
            if (transform.localScale.x <= Random.Range(0.35f, 0.5f))
            {
                // A new threshold between 0.35 and 0.5 is drawn every frame. A piece already at or
                // below 0.35 is destroyed on its first shrinking frame.
                Destroy(gameObject);
            }
        }
    }

    IEnumerator randomWait(float timeToWait)
    {
        yield return new WaitForSeconds(timeToWait);
        canShrink = true;
    }

    IEnumerator stickWait()
    {
        yield return new WaitForSeconds(0.1f);
        canStick = true;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag != "Player")
        {
            if (!other.gameObject.name.StartsWith("Bulb", System.StringComparison.Ordinal))
            {
                // The stuck flag makes the freeze run only once, whether Enter or Stay reaches it
                // first.
                if (!stuck && canStick)
                {
                    stuck = true;
                    transform.GetComponent<Rigidbody2D>().isKinematic = true;
                    transform.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                    transform.GetComponent<Rigidbody2D>().drag = 3;
                    transform.GetComponent<Rigidbody2D>().mass = 2;
                    StartCoroutine("quickStickWait");
                }
            }
        }
    }

    /// <summary>
    /// This repeats the Enter logic, so a piece that was already touching a surface when sticking
    /// was enabled still sticks.
    /// </summary>
    void OnCollisionStay2D(Collision2D other)
    {
        if (other.gameObject.tag != "Player")
        {
            if (!other.gameObject.name.StartsWith("Bulb", System.StringComparison.Ordinal))
            {
                if (!stuck && canStick)
                {
                    stuck = true;
                    transform.GetComponent<Rigidbody2D>().isKinematic = true;
                    transform.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                    transform.GetComponent<Rigidbody2D>().drag = 3;
                    transform.GetComponent<Rigidbody2D>().mass = 2;
                    StartCoroutine("quickStickWait");
                }
            }
        }
    }

    IEnumerator quickStickWait()
    {
        yield return new WaitForSeconds(0.025f);
        canShrink = true;
    }
}
