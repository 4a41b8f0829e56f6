using System;
using UnityEngine;

[System.Serializable]
public class Culling : UnityEngine.MonoBehaviour
{
    public Culling()
    {
    }

    public void Start()
    {
        // Unity takes one entry per layer (32); a zero entry keeps the camera's far clip plane for
        // that layer.
        float[] arr = new float[32];
        arr[10] = (float) 18;
        arr[11] = (float) 30;
        arr[12] = (float) 100;
        arr[13] = (float) 300;
        this.GetComponent<UnityEngine.Camera>().layerCullDistances = arr;
        // Spherical culling uses distance from the camera, so turning the view doesn't pop objects
        // in and out.
        this.GetComponent<UnityEngine.Camera>().layerCullSpherical = true;
    }

    public void Main()
    {
    }
}
