/*
 * Each frame, moves the spawn chance between two object types of the Universe on the same
 * GameObject, based on where this object sits along one world axis. Below `lower`, the lower type
 * gets all of the pair's chance. Above `upper`, the upper type gets it all. In between, the two
 * chances blend linearly and always sum to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeChanceAlongAxis : MonoBehaviour
{
    /// <summary>
    /// Selects which component of transform.position drives the blend.
    /// </summary>
    public Axis axis;
    public float lower;
    /// <summary>
    /// Names are matched exactly against ObjectType.name through Universe.GetObjectType.
    /// </summary>
    public string lowerType;
    public float upper;
    public string upperType;
    
    public virtual void  Update ()
    {
        // Nothing happens until both type names are set.
        if (lowerType != null && upperType != null)
        {
            // GetObjectType returns null when no entry has the name. The check below then skips
            // the frame, leaving the chances untouched.
            var lowerObject = GetComponent<Universe>().GetObjectType(lowerType);
            var upperObject = GetComponent<Universe>().GetObjectType(upperType);
            if (lowerObject == null || upperObject == null)
                return;
            // The three branches are identical apart from the position component they read.
            if (axis == Axis.X)
                if (transform.position.x <= lower)
                {
                    lowerObject.chance = 1;
                    upperObject.chance = 0;
                }
                else if (transform.position.x >= upper)
                {
                    lowerObject.chance = 0;
                    upperObject.chance = 1;
                }
                else
                {
                    // The interpolation is reached only when lower < position < upper, so the
                    // divisor cannot be zero. Example: lower 0, upper 10, x 2.5 gives upper 0.25
                    // and lower 0.75. If upper <= lower, the first two branches cover every
                    // position.
                    upperObject.chance = (transform.position.x - lower) / (upper - lower);
                    lowerObject.chance = 1 - upperObject.chance;
                }
            else if (axis == Axis.Y)
                if (transform.position.y <= lower)
                {
                    lowerObject.chance = 1;
                    upperObject.chance = 0;
                }
                else if (transform.position.y >= upper)
                {
                    lowerObject.chance = 0;
                    upperObject.chance = 1;
                }
                else
                {
                    upperObject.chance = (transform.position.y - lower) / (upper - lower);
                    lowerObject.chance = 1 - upperObject.chance;
                }
            else if (axis == Axis.Z)
                if (transform.position.z <= lower)
                {
                    lowerObject.chance = 1;
                    upperObject.chance = 0;
                }
                else if (transform.position.z >= upper)
                {
                    lowerObject.chance = 0;
                    upperObject.chance = 1;
                }
                else
                {
                    upperObject.chance = (transform.position.z - lower) / (upper - lower);
                    lowerObject.chance = 1 - upperObject.chance;
                }
        }
    }
    
}
