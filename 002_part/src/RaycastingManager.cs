/*
 * Moves GameVR to a NavPoint-tagged object once this object's forward ray has rested on it long
 * enough to drain that object's Image fill, then restores the fill afterwards. Update casts the
 * ray, drains the fill and starts the movement coroutine; goThere blocks new raycasts while a move
 * runs. isRefillingImage keeps only one restore coroutine pending at a time. An image left partly
 * drained is restored at once, and one drained to zero is restored after four seconds. The fields
 * lastImageElement and endPos carry the current target between Update and the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RaycastingManager : MonoBehaviour
{

    public GameObject raycastObject;
    public GameObject GameVR;

    RaycastHit objectHit;

    Vector3 endPos;

    bool startUnfilling = false;
    Image lastImageElement;

    float i;

    public float waitTime = 2.0f;
    float rate = 0.2f;

    float timeLimit = 50f;

    float time = 2f;

    float speed = 2f;
    bool goThere = false;

    float minusFill;

    public RaycastHitPointEnabler objRaycastHitPointEnabler;
    bool isRefillingImage = false;
    // Use this for initialization
    void Start()
    {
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
                    lastImageElement =  objectHit.transform.GetComponent<Image>();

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

        // With waitTime 2 the fill falls by 0.5 per second. Image keeps fillAmount within 0–1, so
        // the check below lands exactly on 0.
        if (startUnfilling && lastImageElement)
        {
            lastImageElement.fillAmount -= 1.0f / waitTime * Time.deltaTime;
            if (lastImageElement.fillAmount == 0)
            {
                startUnfilling = false;
                StartCoroutine(MoveTowardTargetGradually());
            }

        }
        else if (lastImageElement && lastImageElement.fillAmount!=0 && !isRefillingImage)
        {
            isRefillingImage = true;
            StartCoroutine(RefillAmountImage(0));
        }else if (lastImageElement && lastImageElement.fillAmount == 0)
        {
            lastImageElement.fillAmount = 0.001f;
            isRefillingImage = true;
            StartCoroutine(RefillAmountImage(4));
        }
    }

    /// <summary>
    /// Acts on whatever image lastImageElement holds when the wait ends, then clears both that
    /// field and the guard flag.
    /// </summary>
    IEnumerator RefillAmountImage(float imageRefilWait)
    {

        yield return new WaitForSeconds(imageRefilWait);
        if (lastImageElement)
        {
            lastImageElement.fillAmount = 1;
            lastImageElement = null;
        }
        isRefillingImage = false;
    }
    IEnumerator NavToPoint()
    {

        // Each frame subtracts the remaining time rather than a per-frame step. With timeLimit 50
        // the fill therefore hits its 0 clamp on the first frame.
        minusFill = 1.0f / timeLimit;
        float timeToComplete = timeLimit;
        while (timeToComplete > 0)
        {
            timeToComplete -= Time.deltaTime;

            objectHit.transform.GetComponent<Image>().fillAmount -= timeToComplete;
            yield return null;
        }
    }

    IEnumerator MoveToPoint()
    {

        // After a five-second delay, moves GameVR for time (2) seconds. Each frame closes the
        // fraction wait * deltaTime of the remaining gap, so the motion eases in and need not
        // reach endPos.
        yield return new WaitForSeconds(5f);
        goThere = true;

        float wait = 0f;
        while (wait < time)
        {
            Debug.Log("Go there");
            wait += Time.deltaTime;
            GameVR.transform.position = Vector3.Lerp(GameVR.transform.position, endPos, wait * Time.deltaTime);
            yield return null;
        }
        goThere = false;
    }

    IEnumerator MoveTowardTargetGradually()
    {
        // goThere is set before any movement, so Update stops raycasting and endPos cannot change
        // during the move. At speed 2, a 6-unit jump takes about three seconds.
        goThere = true;
        while (GameVR.transform.position != endPos)
        {
            float step = speed * Time.deltaTime;
            GameVR.transform.position = Vector3.MoveTowards(GameVR.transform.position, endPos, step);
            yield return null;
        }
        goThere = false;
    }

    IEnumerator MoveTowards()
    {
        // Same straight-line move after a five-second wait, but without setting goThere.
        yield return new WaitForSeconds(5f);
        while (GameVR.transform.position != endPos)
        {
            float step = speed * Time.deltaTime;
            GameVR.transform.position = Vector3.MoveTowards(GameVR.transform.position, endPos, step);
            yield return null;
        }
    }

}
