/*
 * Moves this object in its local right/up plane, either from Horizontal/Vertical input or by a
 * random drift whose direction is re-picked every 10.5 to 18 seconds by the randomDirection
 * coroutine. randomOnly gives drift alone. controlsOnly gives input alone. Otherwise input wins,
 * and drift resumes two seconds after input stops, through resetMovementControls clearing
 * playerMovement. The coroutines and LateUpdate share direction, powerUD, powerLR and the two
 * gating flags.
 */
using System;
using UnityEngine;

[Serializable]
public class Controls : MonoBehaviour
{
    /// <summary>
    /// Holds 0 to 3 and starts at 0, so drift initially sets powerUD positive.
    /// </summary>
    private int direction;
    /// <summary>
    /// powerUD is applied along local right, powerLR along local up; both are scaled by power when
    /// translating.
    /// </summary>
    private float powerUD;
    private float powerLR;
    /// <summary>
    /// Keeps at most one randomDirection coroutine running: it is cleared before the coroutine
    /// starts and set again when the coroutine ends.
    /// </summary>
    private bool canPickDirection;
    /// <summary>
    /// True while input is in control; drift stays off until resetMovementControls clears it.
    /// </summary>
    private bool playerMovement;
    /// <summary>
    /// Keeps a single reset coroutine per input session. It is set only when playerMovement turns
    /// from false to true.
    /// </summary>
    private bool canReset;
    public bool controlsOnly;
    public bool randomOnly;
    public float power;
    
    /// <summary>
    /// Uses LateUpdate, so the movement is applied after other scripts' Update calls in the same
    /// frame.
    /// </summary>
    public virtual void  LateUpdate ()
    {
        if (!randomOnly)
            if (controlsOnly)
            {
                // An axis must pass 0.6 in either direction before input counts, which acts as a
                // dead zone. Once past it, both axes are applied at their full values.
                if (Input.GetAxis("Horizontal") > 0.6f || Input.GetAxis("Horizontal") < - 0.6f || Input.GetAxis("Vertical") > 0.6f || Input.GetAxis("Vertical") < - 0.6f)
                {
                    transform.Translate(Vector3.right * Input.GetAxis("Horizontal") * power);
                    transform.Translate(Vector3.up * Input.GetAxis("Vertical") * power);
                    // Zeroing the drift powers makes drift restart from rest rather than carry
                    // over old speed.
                    powerUD = 0;
                    powerLR = 0;
                }
            }
            else
                if (Input.GetAxis("Horizontal") > 0.6f || Input.GetAxis("Horizontal") < - 0.6f || Input.GetAxis("Vertical") > 0.6f || Input.GetAxis("Vertical") < - 0.6f)
                {
                    transform.Translate(Vector3.right * Input.GetAxis("Horizontal") * power);
                    transform.Translate(Vector3.up * Input.GetAxis("Vertical") * power);
                    powerUD = 0;
                    powerLR = 0;
                    // Starting an input session arms one reset, which runs once the stick returns
                    // to the dead zone.
                    if (!playerMovement)
                    {
                        playerMovement = true;
                        canReset = true;
                    }
                }
                else
                {
                    // The two-second timer starts when input first stops. If input resumes during
                    // the wait, playerMovement stays true, so the timer still clears it on
                    // schedule.
                    if (playerMovement && canReset)
                    {
                        canReset = false;
                        StartCoroutine(resetMovementControls());
                    }
                    if (!playerMovement)
                    {
                        // Moves with the powers from the previous frame, then refreshes one
                        // component for the current direction. The other component keeps its old
                        // value unless randomDirection clears it.
                        transform.Translate(Vector3.right * powerUD * power);
                        transform.Translate(Vector3.up * powerLR * power);
                        if (direction == 0)
                            powerUD = UnityEngine.Random.Range(0.35f, 0.45f);
                        else if (direction == 1)
                            powerUD = UnityEngine.Random.Range(- 0.45f, - 0.35f);
                        else if (direction == 2)
                            powerLR = UnityEngine.Random.Range(0.35f, 0.45f);
                        else if (direction == 3)
                            powerLR = UnityEngine.Random.Range(- 0.45f, - 0.35f);
                        // The next direction is scheduled only after the previous randomDirection
                        // coroutine has finished.
                        if (canPickDirection)
                        {
                            canPickDirection = false;
                            StartCoroutine(randomDirection());
                        }
                    }
                }
        else
        {
            // Same drift as the mixed mode, but with no input check at all.
            transform.Translate(Vector3.right * powerUD * power);
            transform.Translate(Vector3.up * powerLR * power);
            if (direction == 0)
                powerUD = UnityEngine.Random.Range(0.35f, 0.45f);
            else if (direction == 1)
                powerUD = UnityEngine.Random.Range(- 0.45f, - 0.35f);
            else if (direction == 2)
                powerLR = UnityEngine.Random.Range(0.35f, 0.45f);
            else if (direction == 3)
                powerLR = UnityEngine.Random.Range(- 0.45f, - 0.35f);
            if (canPickDirection)
            {
                canPickDirection = false;
                StartCoroutine(randomDirection());
            }
        }
    }
    
    /// <summary>
    /// Waits two seconds and then re-enables drift.
    /// </summary>
    public virtual System.Collections.IEnumerator resetMovementControls()
    {
        yield return new WaitForSeconds(2);
        playerMovement = false;
    }
    
    /// <summary>
    /// Runs once per drift period: it may clear the powers immediately, then picks the next
    /// direction and applies it only after a 10.5 to 18 second wait.
    /// </summary>
    public virtual System.Collections.IEnumerator randomDirection()
    {
        // The integer Range excludes its maximum, giving 1 to 9. Values 5 to 9 clear both powers,
        // a 5 in 9 chance. Because the current direction re-sets its own component on the next
        // frame, the clear in effect stops only the other component.
        var clearChance = UnityEngine.Random.Range(1, 10);
        if (clearChance > 4)
        {
            powerUD = 0;
            powerLR = 0;
        }
        // Gives 1 to 4, mapped below to direction 0 to 3. It is drawn before the wait but applied
        // after it.
        var rand = UnityEngine.Random.Range(1, 5);
        yield return new WaitForSeconds(UnityEngine.Random.Range(10.5f, 18f));
        if (rand == 1)
            direction = 0;
        else if (rand == 2)
            direction = 1;
        else if (rand == 3)
            direction = 2;
        else if (rand == 4)
            direction = 3;
        // Releases the gate so LateUpdate can start the next direction coroutine.
        canPickDirection = true;
    }
    
    /// <summary>
    /// Sets the field defaults. Drift can begin immediately because canPickDirection starts true.
    /// </summary>
    public Controls() {
        power = 0.012f;
        canPickDirection = true;
    }
    
}
