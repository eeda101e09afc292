/*
 * A serializable scatter point; a new one faces up and is white.
 */
using System;
using UnityEngine;

namespace ScatterSystem
{
    [Serializable]
    public class Point
    {
        public Vector3 position;
        public Vector3 normal = Vector3.up;
        public Color color = Color.white;
    }
}
