/*
 * Moves the GameVR object to a navigation point once this object has pointed at it for a while.
 * Each frame a ray is cast 50 units along this object's forward axis. While the ray rests on an
 * object tagged NavPoint, that object's Image fill drains, and when the fill reaches zero a
 * coroutine glides GameVR to the point. Once the ray leaves, a delayed coroutine restores the fill
 * and forgets the image. goThere stops raycasting while a move runs, so the target cannot change
 * partway.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RaycastToMove : MonoBehaviour
{

    public GameObject raycastObject;
    public GameObject GameVR;

    RaycastHit objectHit;

    Vector3 endPos;

    Image lastImageElement;

    bool startUnfilling = false;
    float i;

    public float waitTime = 2.0f;
    float rate = 0.2f;

    public float imageRefilWait = 1.0f;


    float timeLimit = 50f;

    float time = 2f;

    float speed = 2f;
    bool goThere = false;

    float minusFill;

    // Use this for initialization
    void Start()
    {
        // Overrides any Inspector value, so the ray starts from this object.
        raycastObject = this.gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        Vector3 forwardDirection = raycastObject.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(raycastObject.transform.position, forwardDirection * 50, Color.green);

        if (!goThere)
        {
            if (Physics.Raycast(raycastObject.transform.position, forwardDirection, out objectHit, 50))
            {
                if (objectHit.transform.tag == "NavPoint")
                {
                    lastImageElement = objectHit.transform.GetComponent<Image>();

                    endPos = objectHit.transform.position;

                    startUnfilling = true;
                }
                else
                {
                    startUnfilling = false;
                }

            }
            else
            {
                startUnfilling = false;
            }
        }

        if (startUnfilling && lastImageElement)
        {
            
            // With waitTime 2 the fill drops 0.5 per second, so a full image empties after about
            // two seconds of steady gaze.
            lastImageElement.fillAmount -= 1.0f / waitTime * Time.deltaTime;
            // Image clamps fillAmount to the 0–1 range, so the subtraction lands exactly on 0
            // rather than going below it.
            if (lastImageElement.fillAmount == 0)
            {
                startUnfilling = false;
                StartCoroutine(MoveTowardTargetGradually());
           }
            
        }
        else if (lastImageElement)
        {
            // Runs on every frame that has no active drain while an image is still remembered.
            // Each such frame starts one more refill coroutine, until one of them clears
            // lastImageElement.
            StartCoroutine(RefillAmountImage());
        }

    }

    IEnumerator RefillAmountImage()
    {
        yield return new WaitForSeconds(imageRefilWait);
        if (lastImageElement)
        {
            lastImageElement.fillAmount = 1;
            lastImageElement = null;
        }
    }
    IEnumerator MoveTowardTargetGradually()
    {
        goThere = true;
        // Moves at speed (2) units per second in a straight line. MoveTowards does not overshoot,
        // so the position ends up exactly equal to endPos and the loop exits.
        while (GameVR.transform.position != endPos)
        {
            float step = speed * Time.deltaTime; 
            GameVR.transform.position = Vector3.MoveTowards(GameVR.transform.position, endPos, step);
            yield return null;
        }
        goThere = false;
    }
}
