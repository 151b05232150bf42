/*
 * Runs the player's character-specific action. Every frame it watches the player's sprite, and
 * when the sprite changes it waits briefly, maps the sprite name to one of six powerupsTypes
 * entries, and prepares that ability's icon, flags and helper objects, building those objects only
 * once. Update then reads the "Action" input axis and, for the current ability, grabs and launches
 * touched objects, drops bombs, swings a melee hit, throws three projectiles, flaps temporary
 * wings, or bursts eight projectiles outward. Each ability clears a can... flag on use, and a
 * coroutine or a button release sets it again; the child icon's enabled state doubles as the
 * cooldown signal that releases wait on. Shared helpers award score and spawn floating text, each
 * limited to once per half second.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The index table below is the order used everywhere: setPowerup and Update compare currentPowerup
/// against powerupsTypes[0] to powerupsTypes[5], so the inspector array needs at least six entries,
/// and powerupSprites needs six as well.
/// </summary>
public class tz_playerPowerups : MonoBehaviour {
    /*
     * Hero - Shoot - 0
     * Clown - Bomb - 1
     * Kitten - Melee - 2
     * Monkey - Throw - 3
     * Owl - Wings/flight - 4
     * Wizard - Explodes everything around - 5
     */

    public string[] powerupsTypes;
    /// <summary>
    /// Copied from a powerupsTypes entry by setPowerup and compared by string value every frame; it
    /// stays unset until the first setPowerup finishes, so no ability branch runs during the first
    /// 0.1 seconds.
    /// </summary>
    public string currentPowerup;

    private tz_playerController2D playerController;
    private SpriteRenderer myRenderer;
    /// <summary>
    /// The SpriteRenderer on the player's second child; its enabled flag is on while an ability is
    /// active or cooling down, and most of the release checks in Update wait until it is off again.
    /// </summary>
    private SpriteRenderer powerupRenderer;
    public Sprite[] powerupSprites;
    /// <summary>
    /// Set only at the end of powerupInit, so it is null until the first powerupInit; Update starts
    /// setPowerup on every frame that this differs from the live sprite. A sprite whose name
    /// matches none of the six never updates it, so setPowerup keeps being started each frame.
    /// </summary>
    private Sprite spriteSave;
    private tz_CameraShake camShake;

    /* - Hero shooting - powerup */
    private bool holdingSomething;
    /// <summary>
    /// Makes one release fire one launch; shootCoolDown sets it back 0.11 seconds after the shot.
    /// </summary>
    private bool canThrow = true;
    /// <summary>
    /// True only while the hero holds Action above 0.25 with nothing carried; the trigger and
    /// collision handlers clear it on the first grab, so one press takes one object.
    /// </summary>
    public bool canAttachObject;
    /// <summary>
    /// The most recent object grabbed, and later the most recent object launched, since shootObject
    /// also assigns it.
    /// </summary>
    private GameObject attachedOBJ;

    /// <summary>
    /// The full glow tints a carried skull or pustule; the faded one tints a pustule once it has
    /// been launched.
    /// </summary>
    private Color blueGlowColor;
    private Color blueGlowColorFADED;
    public GameObject snowParticle;

    /* - Clown bomb - powerup */
    public GameObject bombPrefab;
    /// <summary>
    /// Caps the bombs alive at once. tryCreateBomb raises numberOfActiveBombs and only the public
    /// removeBomb lowers it, so each bomb that goes away must be reported through removeBomb or the
    /// clown stays at the cap.
    /// </summary>
    private int maxBombs = 2;
    private int numberOfActiveBombs;
    /// <summary>
    /// Blocks a second bomb until bombCoolDown's 0.6-second flash sequence ends, even below the
    /// cap.
    /// </summary>
    private bool canCreateBomb;

    /* - Kitten melee - powerup */
    public Sprite[] slashSprites;
    private bool canSlash;
    /// <summary>
    /// Built once by powerupInit(2) and reused after later switches; slashAnimANDCoolDown shows and
    /// hides it.
    /// </summary>
    private GameObject slash;

    /* - Monkey throw - powerup */
    private bool canThrowPoop;
    public Sprite poopSprite;

    /* - Owl flap and squawk - powerup */
    private bool canFlapWingsUp;
    public Sprite wingSprite;
    /// <summary>
    /// Built once by powerupInit(4) and left inactive until tryFlapWingsUp turns them on.
    /// </summary>
    private GameObject wingL;
    private GameObject wingR;
    /// <summary>
    /// True from a flap press until the button is released, which holds the wings in the raised
    /// pose; once false, Update swings them down and lifts the player.
    /// </summary>
    private bool startedFlap;
    /// <summary>
    /// Limits the owl attack sound to one per flap; flapWingsANDCoolDown and powerupInit(4) set it
    /// again.
    /// </summary>
    private bool canSquawk;

    /* - Wizard magic explosion - powerup */
    private bool canMagicExplode = true;
    public GameObject magicExplosion;
    public Sprite[] magicSprites;

    /* - Misc  powerup */
    public bool canUsePowerups;
    private bool canSpawnDT; //FOR spawing score text
    private bool canSendScore; //BOOL FOR SENDING SCORE

	// Use this for initialization
	void Start () {
        canSpawnDT = true;
        canSendScore = true;
        // Needs a scene object tagged GameMaster carrying tz_CameraShake; only the wizard burst
        // uses it.
        camShake = GameObject.FindWithTag("GameMaster").GetComponent<tz_CameraShake>();
        playerController = transform.GetComponent<tz_playerController2D>();
        myRenderer = transform.GetComponent<SpriteRenderer>();
        // Child index 1 must hold the icon renderer. The hero launch loop also skips a child by
        // the name "powerupSprite", so that child's name matters as well.
        powerupRenderer = transform.GetChild(1).transform.GetComponent<SpriteRenderer>();
        // setPowerup waits 0.1 seconds before reading the sprite name, so the ability is set a
        // little after Start.
        StartCoroutine("setPowerup");

        /* - Hero shooting - powerup */
        canAttachObject = true;
        // Color32 channels run from 0 to 255; both tints keep alpha 218 and differ only in red and
        // green.
        blueGlowColor = new Color32(0,200,255,218);
        blueGlowColorFADED = new Color32(0,125,255,218);

        canUsePowerups = true;
	}
	
	// Update is called once per frame
	void Update () {
        // A sprite swap starts setPowerup again. Because spriteSave changes only inside
        // powerupInit, after the coroutine's delay, a coroutine is started on each frame of that
        // gap, and each of them sets up the same ability.
        if (spriteSave != myRenderer.sprite) {
            StartCoroutine("setPowerup");
        }

        if( canUsePowerups ){

            /* - Hero shooting - powerup */
            if (currentPowerup == powerupsTypes[0]) {
                if (!holdingSomething) {
                    if (Input.GetAxis("Action") > 0.25f) {
                        canAttachObject = true;
                        BLUEeyes("on");
                    }
                    // An axis value of exactly 0.25 passes neither test, so the flags keep
                    // whatever they held on the previous frame.
                    if (Input.GetAxis("Action") < 0.25f) {
                        canAttachObject = false;
                        BLUEeyes("off");
                    }
                } else {
                    // Releasing while carrying something launches it; canThrow stays false until
                    // shootCoolDown, so one release fires only once.
                    if (Input.GetAxis("Action") < 0.25f && canThrow) {
                        canThrow = false;
                        shootObject(attachedOBJ); //THE FIRST OBJECT
                        // More than two children means extra objects are parented to the player.
                        // The name filter skips the player's own fixed children, and the loop runs
                        // from the last index down because shootObject detaches each child it
                        // launches, which would shift later indices in a forward loop.
                        if (transform.childCount > 2) {
                            for (int x = transform.childCount - 1; x >= 0; x--) {
                                if (transform.GetChild(x).name != "ButtTrail" && transform.GetChild(x).name != "powerupSprite" && transform.GetChild(x).name != "invincibleParticle" && transform.GetChild(x).gameObject != attachedOBJ) {
                                    shootObject(transform.GetChild(x).gameObject);
                                }
                            }
                        }
                    }
                }
            }

            /* - Clown bomb - powerup */
            if (currentPowerup == powerupsTypes[1]) {
                // Holding Action calls tryCreateBomb every frame, but canCreateBomb lets a bomb
                // through only once per 0.6-second cooldown; holding therefore drops one bomb,
                // then a second about 0.6 seconds later, then stops at two.
                if (numberOfActiveBombs < maxBombs) {
                    if (Input.GetAxis("Action") > 0.25f) {
                        tryCreateBomb();
                    }
                }
            }

            /* - Kitten melee - powerup */
            if (currentPowerup == powerupsTypes[2]) {
                // A slash swings on press. Re-arming needs both a release and the icon off, which
                // slashAnimANDCoolDown does 0.345 seconds after the swing, so keeping the button
                // held never repeats the attack.
                if (Input.GetAxis("Action") > 0.25f) {
                    trySlash();
                }
                if (Input.GetAxis("Action") < 0.25f && !powerupRenderer.enabled) {
                	canSlash = true;
                }
                // While it is shown, the slash follows the player 0.25 units to the facing side
                // and is mirrored by a 180-degree Y rotation when facing left.
                if (slash) {
                    if (slash.activeSelf) {
                        if (playerController.facingRight) {
                            slash.transform.position = new Vector3(transform.position.x + 0.25f, transform.position.y, transform.position.z);
                            slash.transform.rotation = Quaternion.Euler(0, 0, 0);
                        } else {
                            slash.transform.position = new Vector3(transform.position.x - 0.25f, transform.position.y, transform.position.z);
                            slash.transform.rotation = Quaternion.Euler(0, 180, 0);
                        }
                    }
                }
            }

            /* - Monkey throw - powerup */
            if (currentPowerup == powerupsTypes[3]) {
                // Same pattern as the slash; the icon turns off 1.015 seconds after the throw, and
                // the next throw is allowed after that once Action is released.
                if (Input.GetAxis("Action") > 0.25f) {
                    tryThrowPoop();
                }
                if (Input.GetAxis("Action") < 0.25f && !powerupRenderer.enabled) {
                	canThrowPoop = true;
                }
            }

            /* - Owl flap and squawk - powerup */
            if (currentPowerup == powerupsTypes[4]) {
                // Slerp and Lerp clamp t to 1, so 45 × deltaTime gives t = 0.75 at 60 fps, which
                // nearly reaches the target in two frames, and at 30 fps t = 1.5 snaps straight to
                // it.
                float wingSpeed = 45;
                // The idle spots sit 0.2 units left and right at body height; the raised spots add
                // 0.125 units upward.
                Vector3 leftWPosIDLE = new Vector3(transform.position.x - 0.2f, transform.position.y, transform.position.z);
                Vector3 rightWPosIDLE = new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z);
                Vector3 wingLeftPos = new Vector3(transform.position.x - 0.2f, transform.position.y + 0.125f, transform.position.z);
                Vector3 wingRightPos = new Vector3(transform.position.x + 0.2f, transform.position.y + 0.125f, transform.position.z);

                if (Input.GetAxis("Action") > 0.25f) {
                    tryFlapWingsUp();
                }
                // Releasing during a flap ends the raised phase, which hands the wings to the
                // downswing branch below.
                if (Input.GetAxis("Action") < 0.25f && powerupRenderer.enabled && startedFlap) {
                    startedFlap = false;
                }
                // The next flap is armed only after flapWingsANDCoolDown has hidden the icon and
                // the button is up.
                if (Input.GetAxis("Action") < 0.25f && !powerupRenderer.enabled) {
                    canFlapWingsUp = true;
                }

                // Raised phase: the wings are pinned above the shoulders and turned toward
                // upright. As the left wing's Z angle drops from 90 to 10 degrees or below, the
                // owl attack sound plays once.
                if (wingL && wingR && wingL.activeSelf && startedFlap) {
                    wingL.transform.position = wingLeftPos;
                    wingR.transform.position = wingRightPos;
                    wingL.transform.rotation = Quaternion.Slerp(wingL.transform.rotation, Quaternion.Euler(0, 0, 0), wingSpeed * Time.deltaTime);
                    wingR.transform.rotation = Quaternion.Slerp(wingR.transform.rotation, Quaternion.Euler(0, 180, 0), wingSpeed * Time.deltaTime);

                    if (canSquawk) {
                        if (wingL.activeSelf) {
                            if (wingL.transform.eulerAngles.z <= 10) {
                                canSquawk = false;
                                tz_soundEffects sound = playerController.playerSoundEffect_controller;
                                sound.playSound(sound.owlSounds.attack);
                            }
                        }
                    }
                }
                // Downswing: the wings turn back toward 90 degrees. While
                // playerController.groundMaster is false, the vertical velocity is set to 3 on
                // every frame and the horizontal velocity is kept.
                if (wingL && wingR && wingL.activeSelf && !startedFlap) {
                    wingL.transform.position = leftWPosIDLE;
                    wingR.transform.position = rightWPosIDLE;
                    wingL.transform.rotation = Quaternion.Slerp(wingL.transform.rotation, Quaternion.Euler(0, 0, 90), wingSpeed * Time.deltaTime);
                    wingR.transform.rotation = Quaternion.Slerp(wingR.transform.rotation, Quaternion.Euler(0, 180, 90), wingSpeed * Time.deltaTime);

                    if (!playerController.groundMaster) {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 3);
                    }

                    // Past 75 degrees, the wings are pulled toward the body centre and the
                    // cooldown starts. This branch repeats on each frame until the coroutine hides
                    // the wings 0.15 seconds later, so several copies may be started, and each one
                    // ends the same way.
                    if (wingL.transform.eulerAngles.z >= 75) {

                        Vector3 leftWPosOUT = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                        Vector3 rightWPosOUT = new Vector3(transform.position.x, transform.position.y, transform.position.z);

                        wingL.transform.position = Vector3.Lerp(wingL.transform.position, leftWPosOUT, wingSpeed * Time.deltaTime);
                        wingR.transform.position = Vector3.Lerp(wingR.transform.position, rightWPosOUT, wingSpeed * Time.deltaTime);

                        StartCoroutine("flapWingsANDCoolDown");
                    }
                }
            }

            /* - Wizard magic explosion - powerup */
            if (currentPowerup == powerupsTypes[5]) {
                if (Input.GetAxis("Action") > 0.25f) {
                    tryMagicExplode();
                }
                if(Input.GetAxis("Action") < 0.25f && !powerupRenderer.enabled ){
                    canMagicExplode = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Sprite names must match exactly and with the same case; for example a sprite named "owl"
    /// sets currentPowerup to powerupsTypes[4] and runs powerupInit(4). Other names change nothing.
    /// </summary>
    IEnumerator setPowerup(){
        yield return new WaitForSeconds(0.1f);
        if (myRenderer.sprite.name == "hero") {
            currentPowerup = powerupsTypes[0];
            powerupInit(0);
        }else if(myRenderer.sprite.name == "clown"){
            currentPowerup = powerupsTypes[1];
            powerupInit(1);
        }else if(myRenderer.sprite.name == "kitten"){
            currentPowerup = powerupsTypes[2];
            powerupInit(2);
        }else if(myRenderer.sprite.name == "monkey"){
            currentPowerup = powerupsTypes[3];
            powerupInit(3);
        }else if(myRenderer.sprite.name == "owl"){
            currentPowerup = powerupsTypes[4];
            powerupInit(4);
        }else if(myRenderer.sprite.name == "wizard"){
            currentPowerup = powerupsTypes[5];
            powerupInit(5);
        }
    }
    //SET POWERUP ICON////
    void powerupInit(int which) {
        if (which == 0) {
            holdingSomething = false;
            powerupRenderer.sprite = powerupSprites[0];
            powerupRenderer.enabled = false;
        }
        if (which == 1) {
            numberOfActiveBombs = 0;
            canCreateBomb = true;
            powerupRenderer.sprite = powerupSprites[1];
            powerupRenderer.enabled = false;
        }
        if (which == 2) {
            powerupRenderer.sprite = powerupSprites[2];
            powerupRenderer.enabled = false;
            // Created inactive so it can hit nothing before the first swing. Its trigger circle
            // has radius 0.185, and the 1.5 scale enlarges it to about 0.28 world units; the
            // SpriteRenderer is filled in frame by frame by slashAnimANDCoolDown.
            if (!slash) {
                slash = new GameObject("CatSlash");
                slash.SetActive(false);
                CircleCollider2D col = slash.AddComponent<CircleCollider2D>();
                col.isTrigger = true;
                col.radius = 0.185f;
                col.offset = new Vector2(-0.05f, 0.0f);
                slash.AddComponent<SpriteRenderer>();
                slash.AddComponent<tz_meleeAttack>();
                slash.AddComponent<Rigidbody2D>();
                slash.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            }
            canSlash = true;
        }
        if (which == 3) {
            powerupRenderer.sprite = powerupSprites[3];
            powerupRenderer.enabled = false;
            canThrowPoop = true;
        }
        if (which == 4) {
            powerupRenderer.sprite = powerupSprites[4];
            powerupRenderer.enabled = false;
            canFlapWingsUp = true;
            startedFlap = false;
            canSquawk = true;
            // Each wing gets two trigger circles, radius 0.25 offset up-left and radius 0.34
            // offset down-right, which the 0.5 scale halves to 0.125 and 0.17. A kinematic body
            // keeps physics from moving it, and it takes the player's tint only at creation.
            if (!wingL) {
                wingL = new GameObject("Wing");
                wingL.SetActive(false);
                CircleCollider2D wicol = wingL.AddComponent<CircleCollider2D>();
                wicol.isTrigger = true;
                wicol.radius = 0.25f;
                wicol.offset = new Vector2(-0.21f, 0.21f);
                CircleCollider2D wicol2 = wingL.AddComponent<CircleCollider2D>();
                wicol2.isTrigger = true;
                wicol2.radius = 0.34f;
                wicol2.offset = new Vector2(0.12f, -0.12f);
                SpriteRenderer wisr = wingL.AddComponent<SpriteRenderer>();
                wisr.sortingOrder = 1000;
                wisr.sortingLayerName = "Creatures";
                wisr.sprite = wingSprite;
                wisr.color = transform.GetComponent<SpriteRenderer>().color;
                Rigidbody2D wirb = wingL.AddComponent<Rigidbody2D>();
                wirb.isKinematic = true;
                wingL.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                // This starting rotation matches the idle target of 90 degrees on Z, so the first
                // downswing starts already folded.
                wingL.transform.rotation = Quaternion.Euler(0, 0, 90);
                wingL.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
            if (!wingR) {
                wingR = new GameObject("Wing");
                wingR.SetActive(false);
                CircleCollider2D wi2col = wingR.AddComponent<CircleCollider2D>();
                wi2col.isTrigger = true;
                wi2col.radius = 0.25f;
                wi2col.offset = new Vector2(-0.21f, 0.21f);
                CircleCollider2D wi2col2 = wingR.AddComponent<CircleCollider2D>();
                wi2col2.isTrigger = true;
                wi2col2.radius = 0.34f;
                wi2col2.offset = new Vector2(0.12f, -0.12f);
                SpriteRenderer wi2sr = wingR.AddComponent<SpriteRenderer>();
                wi2sr.sortingOrder = 1000;
                wi2sr.sortingLayerName = "Creatures";
                wi2sr.sprite = wingSprite;
                wi2sr.color = transform.GetComponent<SpriteRenderer>().color;
                Rigidbody2D wi2rb = wingR.AddComponent<Rigidbody2D>();
                wi2rb.isKinematic = true;
                wingR.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                // The 180-degree Y turn mirrors the right wing, so the same sprite and collider
                // offsets face the other way.
                wingR.transform.rotation = Quaternion.Euler(0, 180, 90);
                wingR.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
            }
        }
        if (which == 5) {
            powerupRenderer.sprite = powerupSprites[5];
            powerupRenderer.enabled = false;
            canMagicExplode = true;
        }
        // Recording the sprite here stops Update from starting setPowerup again until the next
        // sprite change.
        spriteSave = myRenderer.sprite;
    }

    /* - Hero shooting - powerup */
    void OnTriggerEnter2D(Collider2D other) {
        // Grabbable things are live skulls, Pustule-tagged objects whose name starts with
        // "Pustule", and Items whose name does not start with "ItemJar". A grabbed pustule is
        // renamed "DeadP", so these trigger checks no longer match it.
        if ((other.transform.tag == "Skull" && other.gameObject.GetComponent<tz_skullAI>().alive) || (other.transform.tag == "Pustule" && other.gameObject.name.Length >= 7 && other.gameObject.name.Substring(0, 7) == "Pustule") || (other.transform.tag == "Items" && other.gameObject.name.Substring(0, 7) != "ItemJar")) {
            if (currentPowerup == powerupsTypes[0] && canAttachObject) {
                canAttachObject = false;
                attachObject(other.transform.gameObject);
            }
        }
    }
    /// <summary>
    /// The same test runs on every physics step of an overlap, so an object that is already
    /// touching when Action is pressed gets grabbed without having to re-enter.
    /// </summary>
    void OnTriggerStay2D(Collider2D other) {
        if ((other.transform.tag == "Skull" && other.gameObject.GetComponent<tz_skullAI>().alive) || (other.transform.tag == "Pustule" && other.gameObject.name.Length >= 7 && other.gameObject.name.Substring(0, 7) == "Pustule") || (other.transform.tag == "Items" && other.gameObject.name.Substring(0, 7) != "ItemJar")) {
            if (currentPowerup == powerupsTypes[0] && canAttachObject) {
                canAttachObject = false;
                attachObject(other.transform.gameObject);
            }
        }
    }
    /// <summary>
    /// Solid contact also accepts a pustule named "DeadP", which is one that was grabbed earlier
    /// and has a solid collider again after being launched or dropped.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other) {
        if ((other.gameObject.tag == "Skull" && other.gameObject.GetComponent<tz_skullAI>().alive) || (other.gameObject.tag == "Pustule" && other.gameObject.name == "DeadP") || (other.gameObject.tag == "Items" && other.gameObject.name.Substring(0, 7) != "ItemJar")) {
            if (currentPowerup == powerupsTypes[0] && canAttachObject) {
                canAttachObject = false;
                attachObject(other.gameObject);
            }
        }
        // Jars open on any solid contact, whatever the current ability.
        if (other.gameObject.tag == "Items" && other.gameObject.name.Substring(0, 7) == "ItemJar") {
            tz_itemJar jarScript = other.gameObject.GetComponent<tz_itemJar>();
            jarScript.tryOpenJar();
        }
    }
    /// <summary>
    /// Takes over the object: it converts a fresh pustule, parents the object to the player, makes
    /// it kinematic and its collider a trigger, moves it to the Default layer, and tints and
    /// freezes skulls and pustules.
    /// </summary>
    void attachObject(GameObject other) {
        holdingSomething = true;

        // This runs once per pustule because of the rename: the object loses its tz_pustule script
        // and its root circle collider, becomes a dynamic body of mass 2, gets a radius 1.14
        // circle on child 0, and has child 1 destroyed.
        if (other.gameObject.name.Length >= 7 && other.gameObject.name.Substring(0, 7) == "Pustule") { //IS A PUSTULE, CHANGE THE OBJEXT
            Destroy(other.transform.GetComponent<tz_pustule>());
            Destroy(other.transform.GetComponent<CircleCollider2D>());
            Rigidbody2D rb = other.transform.GetComponent<Rigidbody2D>();
            rb.drag = 14;
            rb.angularDrag = 0.025f;
            rb.isKinematic = false;
            rb.freezeRotation = false;
            rb.mass = 2;
            CircleCollider2D col = other.transform.GetChild(0).gameObject.AddComponent<CircleCollider2D>();
            col.radius = 1.14f;
            Destroy(other.transform.GetChild(1).gameObject);
            other.gameObject.name = "DeadP";
        }

        //SET PARENT
        if (other.gameObject.name != "itemCollision_square") {
            other.transform.parent = transform;
            other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, 0);
            if (other.GetComponent<Rigidbody2D>() != null) {
                other.GetComponent<Rigidbody2D>().isKinematic = true;
            }
            // Non-square objects must have a CircleCollider2D on child 0; turning it into a
            // trigger stops it from colliding while it is carried.
            other.transform.GetChild(0).GetComponent<CircleCollider2D>().isTrigger = true;
        } else {
            other.transform.parent.transform.parent = transform;
            other.transform.position = new Vector3(other.transform.position.x, other.transform.position.y, 0);
            other.transform.parent.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            other.GetComponent<BoxCollider2D>().isTrigger = true;
        }
        other.layer = LayerMask.NameToLayer("Default");

        if (other.tag == "Skull") {
            SpriteRenderer sr = other.transform.GetChild(0).transform.GetComponent<SpriteRenderer>();
            sr.color = blueGlowColor;

            tz_skullAI snowSkull = other.transform.GetComponent<tz_skullAI>();
            snowSkull.freezeSkull();

            // A skull with fewer than two children gets the snow particle as an extra child, so
            // grabbing the same skull again does not add a second one.
            if (other.transform.childCount < 2) {
                GameObject snowPart = Instantiate(snowParticle, other.transform.position, other.transform.rotation) as GameObject;
                snowPart.transform.parent = other.transform;
            }
        }
        if (other.tag == "Pustule") {
            SpriteRenderer sr = other.transform.GetChild(0).transform.GetComponent<SpriteRenderer>();
            sr.color = blueGlowColor;

            if (other.transform.childCount < 2) {
                GameObject snowPart = Instantiate(snowParticle, other.transform.position, other.transform.rotation) as GameObject;
                snowPart.transform.parent = other.transform;
            }
        }
        attachedOBJ = other;
    }
    /// <summary>
    /// Does nothing unless something is held and other exists. It detaches the object, makes it
    /// dynamic, pushes it toward the facing side, makes its collider solid again, and sets its
    /// layer.
    /// </summary>
    void shootObject(GameObject other) {
        if (holdingSomething && other != null) {
            tz_soundEffects sound = playerController.playerSoundEffect_controller;
            sound.playSound(sound.heroSounds.attack);

            // With the default ForceMode2D.Force and a 0.02-second physics step, 900 on a mass-2
            // pustule adds about 900 × 0.02 / 2 = 9 units per second, while items get only 0.25.
            float forceMod = 900;
            if (other != null) {
                if (other.tag == "Items") {
                    forceMod = 0.25f;
                }
            }

            Rigidbody2D otherBody;
            if (other.gameObject.name != "itemCollision_square" && other != null) {
                otherBody = other.GetComponent<Rigidbody2D>();
                other.transform.parent = null;
            } else {
                otherBody = other.transform.parent.gameObject.GetComponent<Rigidbody2D>();
                other.transform.parent.transform.parent = null;
            }
            otherBody.isKinematic = false;
            if (playerController.facingRight) {
                otherBody.AddForce(Vector3.right * forceMod);
            } else {
                otherBody.AddForce(Vector3.left * forceMod);
            }
            if (other.gameObject.name != "itemCollision_square") {
                other.transform.GetChild(0).GetComponent<CircleCollider2D>().isTrigger = false;
            } else {
                other.GetComponent<BoxCollider2D>().isTrigger = false;
            }
            // Launched skulls and pustules move to the "TractWall" layer; items go back to
            // Default.
            if (other.tag != "Items") {
                other.layer = LayerMask.NameToLayer("TractWall");
            } else {
                other.layer = LayerMask.NameToLayer("Default");
            }

            if (other.tag == "Skull") {
                tz_skullAI snowSkull = other.transform.GetComponent<tz_skullAI>();
                snowSkull.shootfrozenSkull();
            }
            // A launched pustule fades, loses its snow particle after 5 seconds and is destroyed
            // after 6; it also awards 5 points with floating text, and both of those are dropped
            // within their half-second throttles.
            if (other.tag == "Pustule") {
                SpriteRenderer sr = other.transform.GetChild(0).transform.GetComponent<SpriteRenderer>();
                sr.color = blueGlowColorFADED;

                if (other.transform.childCount > 1) {
                    Destroy(other.transform.GetChild(1).gameObject, 5);
                }
                other.transform.GetChild(0).GetComponent<CircleCollider2D>().isTrigger = true;
                other.transform.GetChild(0).gameObject.tag = "Pustule";
                Destroy(other.gameObject, 6);

                createDriftText(Color.white, 5, "random");
                sendScore(5);
            }
            attachedOBJ = other;
            // holdingSomething stays true for the 0.11 seconds until shootCoolDown, which lets the
            // launch loop in Update fire the other attached children in the same frame.
            StartCoroutine("shootCoolDown");
        }
    }
    IEnumerator shootCoolDown() {
        yield return new WaitForSeconds(0.11f);
        holdingSomething = false;
        canThrow = true;
    }
    /// <summary>
    /// Any argument other than "on" or "off" leaves the icon unchanged.
    /// </summary>
    void BLUEeyes(string onoff) {
        if (onoff == "on") {
            powerupRenderer.enabled = true;
        }
        if (onoff == "off") {
            powerupRenderer.enabled = false;
        }
    }
    /// <summary>
    /// Public release without force, only for the hero and only while something is held. It expects
    /// other itself to carry a Rigidbody2D and child 0 to carry a CircleCollider2D.
    /// </summary>
    public void tryDropObject(GameObject other) {
        if (holdingSomething) {
            if (currentPowerup == powerupsTypes[0]) {
                other.transform.parent = null;
                Rigidbody2D otherBody = other.GetComponent<Rigidbody2D>();
                otherBody.isKinematic = false;

                other.transform.GetChild(0).GetComponent<CircleCollider2D>().isTrigger = false;
                other.layer = LayerMask.NameToLayer("TractWall");

                StartCoroutine("shootCoolDown");
            }
        }
    }

    /* - Clown bomb - powerup */
    void tryCreateBomb() {
        if (numberOfActiveBombs < maxBombs && canCreateBomb) {
            canCreateBomb = false;
            Vector3 buttVect;
            if (playerController.facingRight) {
                // The bomb appears 0.18 units toward the facing side and 0.18 below the player.
                buttVect = new Vector3(transform.position.x + 0.18f, transform.position.y - 0.18f, transform.position.z);
            } else {
                buttVect = new Vector3(transform.position.x - 0.18f, transform.position.y - 0.18f, transform.position.z);
            }
            Instantiate(bombPrefab, buttVect, transform.rotation);

            tz_soundEffects sound = playerController.playerSoundEffect_controller;
            sound.playSound(sound.clownSounds.attack);

            numberOfActiveBombs += 1;

            powerupRenderer.enabled = true;
            StartCoroutine("bombCoolDown"); //FLASH ON AND OFF FOR COOLDOWN

        }
    }
    /// <summary>
    /// powerupInit(1) also sets the count back to zero when the clown is set up again.
    /// </summary>
    public void removeBomb() {
        numberOfActiveBombs -= 1;
    }
    /// <summary>
    /// The icon is on at spawn, off at 0.1 seconds, on at 0.2, off at 0.3, on at 0.5 and off at
    /// 0.6, and only then can another bomb be made.
    /// </summary>
    IEnumerator bombCoolDown() {
        yield return new WaitForSeconds(0.1f);
        powerupRenderer.enabled = false;
        yield return new WaitForSeconds(0.1f);
        powerupRenderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        powerupRenderer.enabled = false;
        yield return new WaitForSeconds(0.2f);
        powerupRenderer.enabled = true;
        yield return new WaitForSeconds(0.1f);
        powerupRenderer.enabled = false;
        canCreateBomb = true;
    }

    /* - Kitten melee - powerup */
    void trySlash() {
        if (canSlash) {
            tz_soundEffects sound = playerController.playerSoundEffect_controller;
            sound.playSound(sound.catSounds.attack);

            canSlash = false;
            powerupRenderer.enabled = true;
            StartCoroutine("slashAnimANDCoolDown");
        }
    }
    /// <summary>
    /// Needs at least four slashSprites. The frames hold for 0.05, 0.05, 0.045 and 0.1 seconds, the
    /// slash hides at 0.245, and the icon goes off at 0.345.
    /// </summary>
    IEnumerator slashAnimANDCoolDown() {
        slash.SetActive(true);
        SpriteRenderer slashR = slash.GetComponent<SpriteRenderer>();
        slashR.sortingOrder = 1002;
        slashR.sortingLayerName = "Foreground";
        slashR.color = new Color32(255, 255, 255, 150);

        slashR.sprite = slashSprites[0];
        yield return new WaitForSeconds(0.050f);
        slashR.sprite = slashSprites[1];
        yield return new WaitForSeconds(0.050f);
        slashR.sprite = slashSprites[2];
        yield return new WaitForSeconds(0.045f);
        slashR.sprite = slashSprites[3];
        yield return new WaitForSeconds(0.100f);
        slash.SetActive(false);
        yield return new WaitForSeconds(0.100f);
        powerupRenderer.enabled = false;
    }

    /* - Monkey throw - powerup */
    void tryThrowPoop() {
        if (canThrowPoop) {
            canThrowPoop = false;

            powerupRenderer.enabled = true;
            StartCoroutine("poopThrowANDCoolDown");
        }
    }
    IEnumerator poopThrowANDCoolDown() {
        yield return new WaitForSeconds(0.015f);
        spawnPoops();
        yield return new WaitForSeconds(1f); //COOLDOWN OR ANIMATIONS
        powerupRenderer.enabled = false;
    }
    /// <summary>
    /// Builds three projectiles on the spot, each with a sound, light gravity, a solid 0.08 circle,
    /// a radius 0.95 trigger and tz_thrownPoo; id counts 1 to 3 and picks a straight, upward or
    /// downward launch.
    /// </summary>
    void spawnPoops() {
        //POOPY LIST
        float id = 0;

        for (int i = 0;i < 3; i++){
            tz_soundEffects sound = playerController.playerSoundEffect_controller;
            sound.playSound(sound.monkeySounds.attack);

            GameObject myPoo = new GameObject("poopy");
            Rigidbody2D poopRB = myPoo.AddComponent<Rigidbody2D>();
            poopRB.gravityScale = 0.25f;
            poopRB.freezeRotation = true;
            CircleCollider2D poopCol = myPoo.AddComponent<CircleCollider2D>();
            poopCol.radius = 0.08f;
            CircleCollider2D poopCol2 = myPoo.AddComponent<CircleCollider2D>();
            poopCol2.radius = 0.95f;
            poopCol2.isTrigger = true;
            SpriteRenderer poopSR = myPoo.AddComponent<SpriteRenderer>();
            poopSR.sprite = poopSprite;
            poopSR.color = new Color32(103, 79, 19, 255);
            poopSR.sortingOrder = 1002;
            poopSR.sortingLayerName = "Foreground";
            id++;
            myPoo.AddComponent<tz_thrownPoo>();

            // The float range gives a scale from 0.95 to 1.35, and the int range gives 1 to 9, so
            // values 6 to 9 flip Y in 4 of 9 cases; for example randScale 0.2 gives (1.2, ±1.2,
            // 1.2).
            float randScale = Random.Range(-0.05f, 0.35f);
            float newYScale = myPoo.transform.localScale.y + randScale;
            float randPosNeg = Random.Range(1, 10);
            if (randPosNeg >= 6) {
                newYScale *= -1;
            }
            myPoo.transform.localScale = new Vector3(1 + randScale, newYScale, 1 + randScale);
         
            // With force 200, the three directions are (1, 0), (0.75, 0.25) and (0.75, -0.25),
            // mirrored on X with a 180-degree Y rotation when facing left; all sit at Z 20.
            if (playerController.facingRight) {
                if (id == 1) {
                    myPoo.transform.rotation = Quaternion.Euler(0, 0, 270);
                    myPoo.transform.position = new Vector3(transform.position.x + 0.18f, transform.position.y - 0.05f, 20);
                    poopRB.AddForce(Vector3.right * 200f);
                }
                if (id == 2) {
                    myPoo.transform.rotation = Quaternion.Euler(0, 0, 300);
                    myPoo.transform.position = new Vector3(transform.position.x + 0.12f, transform.position.y + 0.05f, 20);
                    poopRB.AddForce((new Vector3(0.75f, 0.25f, 0)) * 200f);
                }
                if (id == 3) {
                    myPoo.transform.rotation = Quaternion.Euler(0, 0, 250);
                    myPoo.transform.position = new Vector3(transform.position.x + 0.12f, transform.position.y - 0.15f, 20);
                    poopRB.AddForce((new Vector3(0.75f, -0.25f, 0)) * 200f);
                }
            } else {
                if (id == 1) {
                    myPoo.transform.rotation = Quaternion.Euler(0, 180, 270);
                    myPoo.transform.position = new Vector3(transform.position.x - 0.18f, transform.position.y - 0.05f, 20);
                    poopRB.AddForce(Vector3.left * 200f);
                }
                if (id == 2) {
                    myPoo.transform.rotation = Quaternion.Euler(0, 180, 300);
                    myPoo.transform.position = new Vector3(transform.position.x - 0.12f, transform.position.y + 0.05f, 20);
                    poopRB.AddForce((new Vector3(-0.75f, 0.25f, 0)) * 200f);
                }
                if (id == 3) {
                    myPoo.transform.rotation = Quaternion.Euler(0, 180, 250);
                    myPoo.transform.position = new Vector3(transform.position.x - 0.12f, transform.position.y - 0.15f, 20);
                    poopRB.AddForce((new Vector3(-0.75f, -0.25f, 0)) * 200f);
                }
            }
        }
    }

    /* - Owl flap and squawk - powerup */
    void tryFlapWingsUp() {
        if (canFlapWingsUp) {
            canFlapWingsUp = false;
            startedFlap = true;

            powerupRenderer.enabled = true;
            wingL.SetActive(true);
            wingR.SetActive(true);
        }
    }
    /// <summary>
    /// After 0.15 seconds the wings are hidden, the icon is turned off and the squawk is allowed
    /// again; Update arms the next flap once Action is up.
    /// </summary>
    IEnumerator flapWingsANDCoolDown() {
        yield return new WaitForSeconds(0.15f);
        wingL.SetActive(false);
        wingR.SetActive(false);

        powerupRenderer.enabled = false;
        canSquawk = true;
    }

    /* - Wizard magic explosion - powerup */
    void tryMagicExplode() {
        if (canMagicExplode) {
            tz_soundEffects sound = playerController.playerSoundEffect_controller;
            sound.playSound(sound.wizardSounds.attack);
            canMagicExplode = false;

            powerupRenderer.enabled = true;
            StartCoroutine("magicExplodeANDCoolDown");
        }
    }
    IEnumerator magicExplodeANDCoolDown() {
        yield return new WaitForSeconds(0.015f);
        spawnMagicExplosion();
        yield return new WaitForSeconds(1f); //COOLDOWN OR ANIMATIONS
        powerupRenderer.enabled = false;
    }
    /// <summary>
    /// The prefab effect is removed after 2 seconds; eight projectiles are built, and the camera
    /// shake is started once for each of them in the same frame.
    /// </summary>
    void spawnMagicExplosion() {
        float boomForce = 300f;
        float id = 0;

        GameObject explosion = Instantiate(magicExplosion, transform.position, transform.rotation) as GameObject;
        Destroy(explosion, 2.0f);

        for (int i = 0; i < 8; i++) {

            GameObject myBoom = new GameObject("magicBoom");
            Rigidbody2D boomRB = myBoom.AddComponent<Rigidbody2D>();
            boomRB.gravityScale = 0.05f;
            boomRB.freezeRotation = true;
            BoxCollider2D boomCol = myBoom.AddComponent<BoxCollider2D>();
            boomCol.size = new Vector2(0.08f, 0.22f);
            BoxCollider2D boomCol2 = myBoom.AddComponent<BoxCollider2D>();
            boomCol2.size = new Vector2(0.10f, 0.24f);
            boomCol2.isTrigger = true;
            SpriteRenderer boomSR = myBoom.AddComponent<SpriteRenderer>();
            // The int overload of Random.Range excludes its maximum, so any index from 0 to Length
            // - 1 can be chosen.
            boomSR.sprite = magicSprites[Random.Range(0, magicSprites.Length)];
            boomSR.sortingOrder = 1002;
            boomSR.sortingLayerName = "Foreground";

            id++;

            myBoom.AddComponent<tz_magicExplosion>();

            camShake.Shake(0.006f, 0.15f);

            // Ids 1 to 3 fly right, straight, up and down at a slant; 4 to 6 mirror them to the
            // left; 7 goes up and 8 goes down. For example, id 2 gets a force of (0.5, 0.75) × 300
            // = (150, 225).
            if (id == 1) {
                myBoom.transform.rotation = Quaternion.Euler(0, 0, 270);
                myBoom.transform.position = new Vector3(transform.position.x + 0.18f, transform.position.y, 20);
                boomRB.AddForce(Vector3.right * boomForce);
            }
            if (id == 2) {
                myBoom.transform.rotation = Quaternion.Euler(0, 0, 330);
                myBoom.transform.position = new Vector3(transform.position.x + 0.12f, transform.position.y + 0.15f, 20);
                boomRB.AddForce((new Vector3(0.5f, 0.75f, 0)) * boomForce);
            }
            if (id == 3) {
                myBoom.transform.rotation = Quaternion.Euler(0, 0, 203);
                myBoom.transform.position = new Vector3(transform.position.x + 0.12f, transform.position.y - 0.15f, 20);
                boomRB.AddForce((new Vector3(0.5f, -0.75f, 0)) * boomForce);
            }
            if (id == 4) {
                myBoom.transform.rotation = Quaternion.Euler(0, 180, 270);
                myBoom.transform.position = new Vector3(transform.position.x - 0.18f, transform.position.y, 20);
                boomRB.AddForce(Vector3.left * boomForce);
            }
            if (id == 5) {
                myBoom.transform.rotation = Quaternion.Euler(0, 180, 330);
                myBoom.transform.position = new Vector3(transform.position.x - 0.12f, transform.position.y + 0.15f, 20);
                boomRB.AddForce((new Vector3(-0.5f, 0.75f, 0)) * boomForce);
            }
            if (id == 6) {
                myBoom.transform.rotation = Quaternion.Euler(0, 180, 203);
                myBoom.transform.position = new Vector3(transform.position.x - 0.12f, transform.position.y - 0.15f, 20);
                boomRB.AddForce((new Vector3(-0.5f, -0.75f, 0)) * boomForce);
            }
            if (id == 7) {
                myBoom.transform.rotation = Quaternion.Euler(0,0,0);
                myBoom.transform.position = new Vector3(transform.position.x, transform.position.y + 0.19f, 20);
                boomRB.AddForce(Vector3.up * boomForce);
            }
            if (id == 8) {
                myBoom.transform.rotation = Quaternion.Euler(0, 0, 0);
                myBoom.transform.position = new Vector3(transform.position.x, transform.position.y - 0.19f, 20);
                boomRB.AddForce(-Vector3.up * boomForce);
            }
        }
    }

    /* - Misc  powerup */
    void createDriftText(Color myColor, int numToSend,string upDownNeither) {
        if (canSpawnDT) {
            canSpawnDT = false;
            GameObject dtOBJ = new GameObject("driftText");
            tz_driftText driftScript = dtOBJ.AddComponent<tz_driftText>();
            driftScript.initText(myColor, gameObject, numToSend, upDownNeither);

            StartCoroutine("driftTextCoolDown");
        }
    }
    IEnumerator driftTextCoolDown() {
        yield return new WaitForSeconds(0.5f);
        canSpawnDT = true;
    }

    /// <summary>
    /// At most one score call every 0.5 seconds; points sent in between are dropped and never reach
    /// ReceiveScore.
    /// </summary>
    void sendScore(int recieved) {
        if (canSendScore) {
            canSendScore = false;
            playerController.ReceiveScore(recieved);
            StartCoroutine("scoreSendCoolDown");
        }
    }
    IEnumerator scoreSendCoolDown() {
        yield return new WaitForSeconds(0.5f);
        canSendScore = true;
    }
}
