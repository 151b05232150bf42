/*
 * Holds one spawnable kind: its lookup name, the prefab to clone, and its spawn chance.
 */
using System;
using UnityEngine;

[Serializable]
public class ObjectType
{
    public string name;
    public Transform transform;
    public float chance;
    
}
