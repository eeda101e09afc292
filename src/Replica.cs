/*
 * Serializable record of one placement: point data from a cloud, random offsets, the final
 * rotation and scale, the chosen prototype, its bounds and the spawned instance.
 */
using System;
using UnityEngine;

[Serializable]
public class Replica
{
    public Vector3 position;
    public Vector3 posOffset;
    public Quaternion rotation;
    public Vector3 rotOffset;
    public Quaternion rotationPost;
    public Vector3 normal;
    public Vector3 scale;
    public Color color;
    public bool visibility;
    public GameObject clone;
    public int numPrototype;
    public Bounds bound;

    public Replica()
    {
        position = Vector3.zero;
        posOffset = Vector3.zero;
        rotation = Quaternion.identity;
        rotationPost = Quaternion.identity;
        rotOffset = Vector3.zero;
        normal = Vector3.up;
        scale = Vector3.one;
        color = Color.gray;
        visibility = true;
        // -1 means no prototype has been chosen yet; Replicator.DefinePrototypes sets it.
        numPrototype = -1;
        bound = new Bounds();
        clone = null;
    }
}
