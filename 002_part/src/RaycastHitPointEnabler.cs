/*
 * Keeps at most one hit-point child active on each side of the left eye camera's view. Every frame
 * the children of this object are split into those inside and those outside the camera viewport.
 * Within each group only the child nearest the VRPlayer stays active, and the rest are hidden with
 * their Image fill reset to full. Reset wires the player and camera in the editor, Start caches
 * the Camera and runs the first pass, and Update repeats that pass each frame. Both list fields
 * are rebuilt on every pass, so anything assigned to them in the Inspector is overwritten.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RaycastHitPointEnabler : MonoBehaviour
{
    public GameObject VRPlayer;
    public GameObject leftCam;
    public List<GameObject> visibleRaycastingPointList;
    public List<GameObject> nonvisibleRaycastingPointList;
    bool onScreen1 = false;
    Camera leftCamComponent;

    // Reset is only called in Editor mode, when the component is attached or reset.
    void Reset()
    {
        VRPlayer = GameObject.Find("VRHeadCustom");
        // If several children have "Left" in their name, the last one in hierarchy order ends up
        // as leftCam.
        for (int i = 0; i < VRPlayer.transform.childCount; i++)
        {
            GameObject childGo = VRPlayer.transform.GetChild(i).gameObject;
            if (childGo.name.Contains("Left"))
            {
                leftCam = childGo;
            }
        }
    }

    void Start()
    {
        // leftCamComponent has to be cached before MethodsCall runs, because the viewport test in
        // VisibleRaycasting uses it.
        leftCamComponent = leftCam.GetComponent<Camera>();
        MethodsCall();
    }

    /// <summary>
    /// The split runs first so both lists reflect this frame's camera pose; passing false then
    /// keeps only the nearest point of each non-empty list active.
    /// </summary>
    public void MethodsCall()
    {
        VisibleRaycasting();
        if (visibleRaycastingPointList.Count > 0)
        {
            ActiveDeactiveRaycastHitPoint(false,GetNearPoint(visibleRaycastingPointList),visibleRaycastingPointList);
        }
        if (nonvisibleRaycastingPointList.Count > 0)
        {
            ActiveDeactiveRaycastHitPoint(false, GetNearPoint(nonvisibleRaycastingPointList), nonvisibleRaycastingPointList);
        }
    }

    // Update is called once per frame
    void Update()
    {
        MethodsCall();
    }
    void VisibleRaycasting()
    {
        visibleRaycastingPointList.Clear();
        nonvisibleRaycastingPointList.Clear();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject childGo = gameObject.transform.GetChild(i).gameObject;
            Vector3 screenPos = leftCamComponent.WorldToViewportPoint(childGo.transform.position);
            onScreen1 = true;
            // Viewport x and y run from 0 to 1 across the view and z is the depth in front of the
            // camera; for example (0.5, 0.5, 3) counts as visible, while (0.5, 0.5, -3) lies
            // behind the camera and counts as not visible. Points exactly on an edge also count as
            // not visible.
            if (screenPos.z > 0f && screenPos.x > 0f && screenPos.x < 1f && screenPos.y > 0f && screenPos.y < 1f)
            {
                visibleRaycastingPointList.Add(childGo);
            }
            else
            {
                nonvisibleRaycastingPointList.Add(childGo);
            }
        }
    }

    /// <summary>
    /// Linear search for the entry closest to VRPlayer. Entries at exactly zero distance are
    /// skipped, so the result is null for an empty list or for one where every entry sits on the
    /// player.
    /// </summary>
    GameObject GetNearPoint(List<GameObject> objList)
    {
        GameObject minDistanceGo = null;
        float minDistance = Mathf.Infinity;
        float currentDistance = 0;

        for (int i = 0; i < objList.Count; i++)
        {
            GameObject childGo = objList[i].gameObject;
            currentDistance = Vector3.Distance(childGo.transform.position, VRPlayer.transform.position);
            if (currentDistance == 0)
            {
                continue;
            }
            
            else if (currentDistance < minDistance)
            {
                minDistanceGo = childGo;
                minDistance = currentDistance;
            }
        }

        return minDistanceGo;

    }
    /// <summary>
    /// Same search over all children of this object, logging any child at zero distance as well as
    /// the winner.
    /// </summary>
    GameObject GetNearPoint()
    {
        GameObject minDistanceGo = null;
        float minDistance = Mathf.Infinity;
        float currentDistance = 0;

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject childGo = gameObject.transform.GetChild(i).gameObject;
            currentDistance = Vector3.Distance(childGo.transform.position, VRPlayer.transform.position);
            if (currentDistance == 0)
            {
                Debug.Log("equal distnace :: " +childGo.name);
            }
            else if (currentDistance < minDistance)
            {
                minDistanceGo = childGo;
                minDistance = currentDistance;
            }
        }

        Debug.Log("mindistance: " + minDistanceGo.name,minDistanceGo.gameObject);
        return minDistanceGo;

    }
    /// <summary>
    /// Every entry other than exceptionalGo gets isActive and a full Image fill, while
    /// exceptionalGo gets the opposite state. With a null exceptionalGo every entry takes isActive.
    /// Each entry needs an Image component for the fill reset.
    /// </summary>
    void ActiveDeactiveRaycastHitPoint(bool isActive,GameObject exceptionalGo, List<GameObject> objList)
    {
        for (int i = 0; i < objList.Count; i++)
        {
            GameObject childGo = objList[i].gameObject;
            if (exceptionalGo != childGo)
            {
                childGo.GetComponent<Image>().fillAmount = 1;
                childGo.SetActive(isActive);
            }
            else
            {
                childGo.SetActive(!isActive);
            }


        }
    }

    /// <summary>
    /// Applies the same rule to all children at once, using the single nearest child overall rather
    /// than one per viewport group.
    /// </summary>
    void ActiveDeactiveRaycastHitPoint(bool isActive)
    {
        GameObject nearGo = GetNearPoint();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            GameObject childGo = gameObject.transform.GetChild(i).gameObject;
            if (nearGo != childGo)
            {
                childGo.SetActive(isActive);
            }
            else
            {
                childGo.SetActive(!isActive);
            }
        }
    }
}
