/*
 * Enables the Controls on the CamHolder object at Start and switches it to random-only drift, so
 * it moves without player input.
 */
using System;
using UnityEngine;

[Serializable]
public class tz_controlTick : MonoBehaviour
{
    GameObject controlLinkGO;
    
    public virtual void  Start ()
    {
        controlLinkGO = GameObject.Find("CamHolder");
        controlLinkGO.GetComponent<Controls>().enabled = true;
        controlLinkGO.GetComponent<Controls>().randomOnly = true;
    }
    
}
