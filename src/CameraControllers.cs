/*
 * Holds a vertical distance limit and a z position as serializable floats.
 */
using UnityEngine;

[System.Serializable]
public struct CameraControllers
{
    public float maxDistanceY;
    public float zPosition;     
}
