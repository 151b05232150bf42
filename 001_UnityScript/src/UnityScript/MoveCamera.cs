/*
 * Moves this object along world z at 3 units per second, independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveCamera : MonoBehaviour
{
    
    public virtual void  Update ()
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.z) + (3 * Time.deltaTime));
    }
    
}
