/*
 * Caps the attached camera's render distance for layers 10 to 13 when it starts.
 */
using UnityEngine;

public class Culling : MonoBehaviour
{
    public void Start()
    {
        // One entry per layer; zero keeps that layer at the camera's far clip plane.
        float[] distances = new float[32];
        distances[10] = 18;
        distances[11] = 30;
        distances[12] = 100;
        distances[13] = 300;
        GetComponent<Camera>().layerCullDistances = distances;
        GetComponent<Camera>().layerCullSpherical = true;
    }
}
