/*
 * Shakes a UI element on a loop. Each cycle swings right, left and right again by 5 degrees, 0.1
 * seconds per swing, then snaps back to zero and pauses one second.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ImageEffect : MonoBehaviour
{
    Vector3 RightRotateValue = new Vector3(0, 0, -5);

    Vector3 LeftRotateValue = new Vector3(0, 0, 5);

    private readonly float time = 0.1f;

    private RectTransform rect;

    int index = 0;

    void OnEnable()
    {

        rect = transform.GetComponent<RectTransform>();
        // A swing left running from before the object was disabled is dropped, so one chain swings.
        rect.DOKill();
        index = 0;
        RightRotate();

    }

    void RightRotate()
    {
        index++;

        rect.DORotate(RightRotateValue, time).onComplete = LeftRotate;
    }

    private void Update()
    {
        
    }

    void LeftRotate()
    {
        // index counts swings: right sets 1, left sets 2 and right sets 3, so at 3 the cycle ends
        // and resets.
        if(index < 3)
        {
            index++;
            rect.DORotate(LeftRotateValue, time).onComplete = RightRotate;
        }
        else
        {
            index = 0;
            
            rect.eulerAngles = Vector3.zero;

            // The pause uses a coroutine, which cannot start while the object is inactive.
            if (gameObject.activeInHierarchy)
            {
                
                StartCoroutine(WaitRotateTime());
            }
                
        }
    }

    private IEnumerator WaitRotateTime()
    {

        yield return new WaitForSeconds(1f);
        RightRotate();
    }
}
