/*
 * The trigger handler is empty, so entering a trigger does nothing.
 */
using UnityEngine;

public class tz_meleeAttack : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {

    }
}
