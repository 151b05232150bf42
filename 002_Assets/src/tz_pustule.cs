/*
 * Runs a pustule that wiggles in scale and steps through growth sprites on a random timer once its
 * trigger overlaps the camera's. It then squishes and launches a bulb item upward before
 * resetting. Start gives it three health and adds its own trigger collider and kinematic
 * Rigidbody2D. Hits from certain tagged or named colliders apply one of five effects: each costs
 * one health, cancels the other effects' coroutines and the explode cycle, resets the growth
 * state, and runs its own tint coroutine that later clears its flag. Any active effect flag pauses
 * the animation in Update, and health reaching zero leads to death().
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class tz_pustule : MonoBehaviour
{
    /// <summary>
    /// The rest scale, captured in Start; wiggle and squish lerp from it, and every reset restores
    /// it.
    /// </summary>
    private Vector3 startScale;
    private float scaleAmount;
    private float timeScaleAmount;
    /// <summary>
    /// Base seconds for waitAndExplode; one full cycle lasts 1.5 times this value.
    /// </summary>
    private float timeUntilExplode;

    private bool canWiggle = true;
    /// <summary>
    /// Lets Update start only one explode cycle at a time; the end of the cycle and every effect
    /// set it back to true.
    /// </summary>
    private bool canStartExplodeTimer = true;
    private bool canSquish;

    private Vector3 startPosition;
    public Sprite[] pustuleSprites;
    private SpriteRenderer pustuleSpriteRenderer;

    public GameObject bulbParticle;
    public GameObject bulbObject;

    /// <summary>
    /// Allows one bulb per squish phase; it is reset when the cycle ends or an effect interrupts
    /// it.
    /// </summary>
    private bool canSpawnBulb;
    /// <summary>
    /// True only while overlapping a MainCamera-tagged trigger; Update does nothing otherwise, so a
    /// pustule off camera stays paused.
    /// </summary>
    private bool inActiveGameArea;

    private Color blueGlowColor;

    public bool frozen;
    private GameObject snowParticle;

    private tz_GameMaster GM;

    public bool burned;
    public bool cut;

    public bool shocked;
    public bool infected;

    /// <summary>
    /// Starts at 3, and each effect call subtracts one, so the third hit brings it to 0 and Update
    /// then calls death().
    /// </summary>
    private int health;
    /// <summary>
    /// Keeps Update from calling death() again during the two seconds before the object is
    /// destroyed.
    /// </summary>
    private bool canDie;

    private tz_playerController2D tzControl;

    void Start()
    {

        //3 in 10 chance that the pustule will just die
        int rnd = Random.Range(0, 10);

        // Random.Range with int arguments excludes the upper bound, so rnd runs from 0 to 9 and
        // the values 0, 1 and 2 destroy the pustule. A destroyed pustule skips the setup below, so
        // it never gets a collider.
        if (rnd < 3)
        {
            Destroy(gameObject);
        }

        else
        {
            tzControl = GameObject.FindWithTag("Player").GetComponent<tz_playerController2D>();
            health = 3;
            canDie = true;

            // OnTriggerEnter2D checks this tag on the other collider, together with the name
            // pustule_sprite, before freezing.
            transform.tag = "Pustule";

            // Vector3 is a value type, so this is a snapshot that later writes to localScale do
            // not change.
            startScale = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
            scaleAmount = Random.Range(1.0f, 1.05f); //for lerp between max and min 
            timeScaleAmount = Random.Range(4.0f, 5.0f); //for ping pong speed
            timeUntilExplode = Random.Range(.5f, 6.0f);

            // Stored as a local position so the squish offset can be applied relative to the
            // parent and undone exactly.
            startPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            // Child 0 holds the visible sprite; every sprite swap and tint goes to it, not to this
            // object.
            pustuleSpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
            canSpawnBulb = true;

            frozen = false;
            burned = false;
            cut = false;
            shocked = false;
            infected = false;

            blueGlowColor = new Color32(0, 118, 255, 218);

            GM = GameObject.FindWithTag("GameMaster").GetComponent<tz_GameMaster>();

            // The first entry of the GameMaster's particles list is the prefab spawned by the
            // freeze effect.
            snowParticle = GM.particles[0];

            // Added last, after every field the trigger methods rely on has been set.
            addCollider();
        }
    }

    void Update()
    {

        // All behaviour, dying included, waits for the camera overlap, so a pustule brought to 0
        // health off camera dies when it comes back into view.
        if (inActiveGameArea)
        {

            if (health <= 0 && canDie)
            {
                canDie = false;
                death();
            }

            // Any active effect pauses wiggle, the explode cycle and the squish until its timer
            // coroutine clears the flag.
            if (!frozen && !burned && !cut && !shocked && !infected)
            {

                if (canWiggle)
                {
                    Vector3 startScaleVector = new Vector3(startScale.x, startScale.y, startScale.z);
                    Vector3 endScaleVector = new Vector3(startScale.x * scaleAmount, startScale.y * scaleAmount, startScale.z * scaleAmount); //lerped between startscale and up to 105%

                    // PingPong of Time.time times the speed swings between 0 and 1. With
                    // timeScaleAmount 4, one swell and shrink takes 0.5 s, and with scaleAmount
                    // 1.05 a scale of 1 grows to 1.05 and back.
                    transform.localScale = Vector3.Lerp(startScaleVector, endScaleVector, Mathf.PingPong(Time.time * timeScaleAmount, 1));
                }

                if (canStartExplodeTimer)
                {
                    canStartExplodeTimer = false;
                    StartCoroutine("waitAndExplode");
                }

                if (canSquish)
                {
                    // Each frame moves y a PingPong fraction of the way from the current scale
                    // toward startScale.y / 1.3, while x and z are kept. For a rest y of 1.3 the
                    // target is 1.0, so the pustule flattens without widening, at half the wiggle
                    // speed.
                    Vector3 startScaleVector = new Vector3(transform.localScale.x, transform.localScale.y, transform.localScale.z);
                    Vector3 endScaleVector = new Vector3(transform.localScale.x, startScale.y / 1.3f, transform.localScale.z);

                    transform.localScale = Vector3.Lerp(startScaleVector, endScaleVector, Mathf.PingPong(Time.time * timeScaleAmount / 2f, 1));

                    // Drops the pustule 0.05 below its stored position; the else branch puts it
                    // back each frame while it is not squishing.
                    transform.localPosition = new Vector3(startPosition.x, startPosition.y - .05f, startPosition.z);

                    // spawnBulb runs once per squish phase, because canSpawnBulb stays false until
                    // the cycle resets.
                    if (canSpawnBulb)
                    {
                        canSpawnBulb = false;
                        spawnBulb();
                    }

                }

                else
                {
                    transform.localPosition = startPosition;
                }
            }

        }

    }

    //pustules can take damage from sword, fire from sparks, explosions, poops, and fireballs


    //FREEZE PUSTULE
    public void freezePustule()
    {
        // health >= 1 stops further hits from changing state once health is spent. The flag checks
        // in the trigger methods stop the same effect from restarting while it is active.
        if (health >= 1)
        {
            health--;

            frozen = true;

            pustuleSpriteRenderer.sprite = pustuleSprites[0];
            pustuleSpriteRenderer.color = blueGlowColor;

            // StopCoroutine with a string stops this script's coroutines that were started with
            // that same string, so every effect timer and the explode cycle end here.
            StopCoroutine("infectionTimer");
            StopCoroutine("shockTimer");
            StopCoroutine("cutTimer");
            StopCoroutine("burnTimer");
            StopCoroutine("freezeTimer");
            StopCoroutine("waitAndExplode");
            burned = cut = shocked = infected = false; //the stopped timers can no longer clear their own effects

            // Resets the growth cycle so it starts again from the beginning once no effect is
            // active.
            canSquish = false;
            transform.localScale = startScale;
            canWiggle = true;
            canStartExplodeTimer = true;
            canSpawnBulb = true;

            StartCoroutine("freezeTimer");

            // Child 0 is the sprite, and the other effects and freezeTimer treat a child at index
            // 2 as the snow instance, so one is added only while fewer than three children exist.
            if (transform.childCount < 3)
            {
                GameObject snowParticleInstance = Instantiate(snowParticle, transform.position, transform.rotation) as GameObject;
                snowParticleInstance.transform.parent = transform;
            }

        }

    }

    /// <summary>
    /// Holds the tint for 8 s, fades it to white in three 0.1 s steps, removes child 2 and clears
    /// frozen, 8.3 s in all.
    /// </summary>
    private IEnumerator freezeTimer()
    {
        yield return new WaitForSeconds(8.0f);

        pustuleSpriteRenderer.color = Color.Lerp(blueGlowColor, Color.white, 0.25f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(blueGlowColor, Color.white, 0.5f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(blueGlowColor, Color.white, 0.75f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.white;

        if (transform.childCount > 2)
        {
            Destroy (transform.GetChild(2).gameObject);
        }

        frozen = false;
    }


    //BURN PUSTULE
    public void burnPustule()
    {
        if (health >= 1)
        {
            health--;

            burned = true;

            pustuleSpriteRenderer.sprite = pustuleSprites[0];

            StopCoroutine("infectionTimer");
            StopCoroutine("shockTimer");
            StopCoroutine("cutTimer");
            StopCoroutine("burnTimer");
            StopCoroutine("freezeTimer");
            StopCoroutine("waitAndExplode");
            frozen = cut = shocked = infected = false;

            // Removes the snow child left by an interrupted freeze, because freezeTimer, which
            // would have removed it, was just stopped.
            if (transform.childCount > 2)
            {
                Destroy(transform.GetChild(2).gameObject);
            }

            canSquish = false;
            transform.localScale = startScale;
            canWiggle = true;
            canStartExplodeTimer = true;
            canSpawnBulb = true;


            StartCoroutine("burnTimer");


        }

    }

    /// <summary>
    /// Fades the tint in over three 0.1 s steps, holds it for 7 s, then fades it out, so burned
    /// clears after 7.6 s of waiting in all.
    /// </summary>
    private IEnumerator burnTimer()
    {

        Color saveColor = Color.white;
        // The target tint is halfway between black and red.
        Color halfRed = Color.Lerp(Color.black, Color.red, .5f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.25f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.5f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.75f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 1.0f);

        yield return new WaitForSeconds(7.0f); //was 8 originally but they might blow up too close to each other in 1-E3

        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.75f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.35f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = saveColor;

        burned = false;
    }

    //CUT PUSTULE
    public void cutPustule()
    {
        if (health >= 1)
        {
            health--;

            cut = true;

            pustuleSpriteRenderer.sprite = pustuleSprites[0];

            StopCoroutine("infectionTimer");
            StopCoroutine("shockTimer");
            StopCoroutine("cutTimer");
            StopCoroutine("burnTimer");
            StopCoroutine("freezeTimer");
            StopCoroutine("waitAndExplode");
            frozen = burned = shocked = infected = false;

            if (transform.childCount > 2)
            {
                Destroy(transform.GetChild(2).gameObject);
            }

            canSquish = false;
            transform.localScale = startScale;
            canWiggle = true;
            canStartExplodeTimer = true;
            canSpawnBulb = true;

            StartCoroutine("cutTimer");

        }

    }

    /// <summary>
    /// Same timing as burnTimer, 7.6 s in all, with a different tint.
    /// </summary>
    private IEnumerator cutTimer()
    {

        Color saveColor = Color.white;
        Color halfRed = new Color32(255, 79, 49, 255);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.25f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.5f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.75f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 1.0f);

        yield return new WaitForSeconds(7.0f);

        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.75f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, halfRed, 0.35f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = saveColor;

        cut = false;

    }

    //INFECT PUSTULE
    public void infectPustule()
    {
        if (health >= 1)
        {
            health--;

            infected = true;

            pustuleSpriteRenderer.sprite = pustuleSprites[0];

            StopCoroutine("infectionTimer");
            StopCoroutine("shockTimer");
            StopCoroutine("cutTimer");
            StopCoroutine("burnTimer");
            StopCoroutine("freezeTimer");
            StopCoroutine("waitAndExplode");
            frozen = burned = cut = shocked = false;

            if (transform.childCount > 2)
            {
                Destroy(transform.GetChild(2).gameObject);
            }

            canSquish = false;
            transform.localScale = startScale;
            canWiggle = true;
            canStartExplodeTimer = true;
            canSpawnBulb = true;

            StartCoroutine("infectionTimer");


        }

    }

    /// <summary>
    /// Same shape as burnTimer with a 9 s hold, so infected clears after 9.6 s.
    /// </summary>
    private IEnumerator infectionTimer()
    {

        Color saveColor = Color.white;
        Color darkGreen = new Color32(0, 126, 0, 255);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, darkGreen, 0.25f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, darkGreen, 0.5f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, darkGreen, 0.75f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, darkGreen, 1.0f);

        yield return new WaitForSeconds(9.0f);

        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, darkGreen, 0.75f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, darkGreen, 0.35f);
        yield return new WaitForSeconds(0.1f);

        pustuleSpriteRenderer.color = saveColor;

        infected = false;
    }

    //SHOCK PUSTULE
    public void shockPustule()
    {
        if (health >= 1)
        {
            health--;

            shocked = true;

            pustuleSpriteRenderer.sprite = pustuleSprites[0];

            StopCoroutine("infectionTimer");
            StopCoroutine("shockTimer");
            StopCoroutine("cutTimer");
            StopCoroutine("burnTimer");
            StopCoroutine("freezeTimer");
            StopCoroutine("waitAndExplode");
            frozen = burned = cut = infected = false;

            if (transform.childCount > 2)
            {
                Destroy(transform.GetChild(2).gameObject);
            }

            canSquish = false;
            transform.localScale = startScale;
            canWiggle = true;
            canStartExplodeTimer = true;
            canSpawnBulb = true;


            StartCoroutine("shockTimer");

        }

    }

    /// <summary>
    /// Uses 0.05 s steps and a 3 s hold, so shocked clears after 3.3 s, the shortest of the
    /// effects.
    /// </summary>
    private IEnumerator shockTimer()
    {
        Color saveColor = Color.white;
        Color shockedWhite = new Color32(0, 0, 25, 255);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, shockedWhite, 0.25f);
        yield return new WaitForSeconds(0.05f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, shockedWhite, 0.5f);
        yield return new WaitForSeconds(0.05f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, shockedWhite, 0.75f);
        yield return new WaitForSeconds(0.05f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, shockedWhite, 1.0f);

        yield return new WaitForSeconds(3.0f);

        yield return new WaitForSeconds(0.05f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, shockedWhite, 0.75f);
        yield return new WaitForSeconds(0.05f);

        pustuleSpriteRenderer.color = Color.Lerp(saveColor, shockedWhite, 0.35f);
        yield return new WaitForSeconds(0.05f);

        pustuleSpriteRenderer.color = saveColor;

        shocked = false;
    }

    /// <summary>
    /// Splits timeUntilExplode into four sprite stages and then squishes for half of it. With 4 s,
    /// that is 1 s per stage and 2 s of squish, 6 s in total.
    /// </summary>
    private IEnumerator waitAndExplode()
    {
        float timeToWait = timeUntilExplode;

        yield return new WaitForSeconds(timeToWait / 4);
        pustuleSpriteRenderer.sprite = pustuleSprites[1];

        yield return new WaitForSeconds(timeToWait / 4);
        pustuleSpriteRenderer.sprite = pustuleSprites[2];

        yield return new WaitForSeconds(timeToWait / 4);
        pustuleSpriteRenderer.sprite = pustuleSprites[3];

        yield return new WaitForSeconds(timeToWait / 4);
        canWiggle = false;
        canSquish = true;

        yield return new WaitForSeconds(timeToWait / 2);
        // Ending the cycle restores the first sprite and every flag, so Update starts the next
        // cycle on a following frame.
        pustuleSpriteRenderer.sprite = pustuleSprites[0];

        canSquish = false;
        transform.localScale = startScale;
        canWiggle = true;
        canStartExplodeTimer = true;
        canSpawnBulb = true;

    }

    private void spawnBulb()
    {

        // Plays the sound through the player controller found in Start.
        tzControl.playMiscSoundEffect("pop");
            
        Vector3 offset = new Vector3(0, 0.13f, 0);
        Vector3 spawnSpot = transform.TransformPoint(offset);

        //1. spawn the bulb particle system
        GameObject bulbParticleInstance = Instantiate(bulbParticle, spawnSpot, transform.rotation) as GameObject;
        // The particle instance is removed after 4 s; the bulb item spawned below has no timeout
        // here.
        Destroy(bulbParticleInstance, 4);

        //2. spawn the item
        GameObject bulbObjectInstance = Instantiate(bulbObject, spawnSpot, transform.rotation) as GameObject;

        Rigidbody2D bulbRigidbody2d = bulbObjectInstance.GetComponent<Rigidbody2D>();
        // Int Random.Range gives a force of 250 to 319 along this object's local up, applied once
        // in the default Force mode.
        bulbRigidbody2d.AddForce(transform.up * Random.Range(250, 320));

    }

    private void addCollider()
    {
        // The trigger reports overlaps without blocking anything, and the kinematic body is not
        // moved by forces or gravity.
        CircleCollider2D myCollider = transform.gameObject.AddComponent<CircleCollider2D>();
        myCollider.isTrigger = true;
        myCollider.radius = .14f;

        Rigidbody2D rigidbody2D = transform.gameObject.AddComponent<Rigidbody2D>();
        rigidbody2D.isKinematic = true;
        rigidbody2D.freezeRotation = true;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.transform.tag == "MainCamera")
        {
            inActiveGameArea = true;
        }

        // Touching another pustule's collider named pustule_sprite freezes this one, and the
        // !frozen check stops repeated freezing while it is frozen.
        if (other.transform.name == "pustule_sprite" && other.transform.tag == "Pustule" && !frozen)
        {
            freezePustule();
        }

        if (other.transform.tag == "Explosion" && !burned)
        {
            burnPustule();
        }

        if (other.transform.name == "CatSlash" && !cut)
        {
            cutPustule();
        }

        if (other.transform.name == "poopy" && !infected)
        {
            infectPustule();
        }

        if (other.transform.name == "magicBoom" && !shocked)
        {
            shockPustule();
        }

        // An invincible player kills the pustule at once, whatever its health or camera state.
        if (other.transform.tag == "Player" && other.gameObject.GetComponent<tz_playerController2D>().invincible)
        {
            death();
        }
    }

    /// <summary>
    /// Explosions and slashes that stay overlapping apply their effect again once it ends, because
    /// the flag check passes after the timer clears the flag.
    /// </summary>
    void OnTriggerStay2D(Collider2D other)
    {
        if (other.transform.tag == "Explosion" && !burned)
        {
            burnPustule();
        }

        if (other.transform.name == "CatSlash" && !cut)
        {
            cutPustule();
        }
    }


    void OnTriggerExit2D(Collider2D other)
    {
        if (other.transform.tag == "MainCamera")
        {
            inActiveGameArea = false;
        }


    }

    /// <summary>
    /// Spawns the burst effect and schedules both it and this object for removal in 2 s; clearing
    /// canDie keeps Update from calling this again during that window.
    /// </summary>
    public void death()
    {
        canDie = false;
        GameObject bulbParticleInstance = Instantiate(bulbParticle, transform.position, transform.rotation) as GameObject;
        Destroy(bulbParticleInstance, 2);
        Destroy(gameObject, 2);
    }
}
