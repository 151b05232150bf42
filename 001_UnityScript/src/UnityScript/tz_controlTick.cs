using System;
using UnityEngine;

[Serializable]
public class tz_controlTick : MonoBehaviour
{
    GameObject controlLinkGO;
    
    public virtual void  Start ()
    {
        controlLinkGO = GameObject.Find("CamHolder");
        ((Controls) controlLinkGO.GetComponent(typeof(Controls))).enabled = true;
        ((Controls) controlLinkGO.GetComponent(typeof(Controls))).randomOnly = true;
    }
    
}
