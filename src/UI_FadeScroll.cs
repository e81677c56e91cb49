/*
 * Gives a horizontal scroll list a carousel look: each element shrinks with its distance from the
 * scrollbar position, and releases snap to the nearest element. The scrollbar value 0..1 maps to
 * element indices 0..Count-1, and NowIndex rounds that value to an index. ReSizeScrollElement
 * rescales on scroll input; SetPermernentValueRoutine eases the value to the nearest index, raises
 * the start, resize and end events, then rescales. GetScrollElement reads a component from the
 * current or a given element.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_FadeScroll : MonoBehaviour
{
    [SerializeField] private List<GameObject> scrollElement;
    public List<GameObject> ScrollElement
    {
        get { return scrollElement; }
        set { scrollElement = value; }
    }

    [SerializeField] private ScrollRect_SetSpeed scroll;
    public ScrollRect_SetSpeed Scroll
    {
        get { return scroll; }
    }

    [SerializeField] private float maxSize = 1f;
    [SerializeField] private float sizeInterval = 1f;

    public int NowIndex
    {
        // With 5 elements and value 0.6, 0.6 * 4 = 2.4 rounds to index 2.
        get { return (int)Mathf.Round(scroll.horizontalScrollbar.value * (scrollElement.Count - 1)); }
    }

    public event System.Action StartScrollResizeEvent;
    public event System.Action EndScrollResizeEvent;

    public event System.Action<int> ResizeEvent;

    public void Awake()
    {
        scroll.horizontalScrollbar.value = 0;
    }

    
    public void Start()
    {
        // Init runs 0.01 s later, not within Start.
        Invoke("Init", 0.01f);
    }

    
    public void Init()
    {
        ReSizeScrollElement(Vector2.zero);
    }


    public void ReSizeScrollElement(Vector2 _inputVector)
    {
        float t = _inputVector.x;

        // Only the range of x is checked; the scale is computed from the scrollbar value, not from
        // the input.
        if(t > 1f || t < 0) return;

        for (int j = 0; j < scrollElement.Count; j++)
        {
            // Scale = Lerp(maxSize, 0, distance * sizeInterval), with distance = |value -
            // j/(Count-1)|. With maxSize 1, sizeInterval 1, 5 elements and value 0.5: element 2
            // gets 1, element 3 gets 0.75, element 0 gets 0.5. A single element is skipped, which
            // avoids dividing by zero.
            if(scrollElement.Count != 1)
                scrollElement[j].transform.localScale = Vector3.one * Mathf.Lerp(maxSize, 0, Mathf.Abs(scroll.horizontalScrollbar.value - (float)j / (scrollElement.Count - 1)) * sizeInterval);

            // Floor of 0.6, so element 0 above ends at 0.6.
            if(scrollElement[j].transform.localScale.x < 0.6f)
            {
                scrollElement[j].transform.localScale = Vector3.one * 0.6f;
            }
        }
    }

    public void SetPermernentValue()
    {
        StartCoroutine(SetPermernentValueRoutine());
    }

    public void StartScroll()
    {
    }
    

    public IEnumerator SetPermernentValueRoutine()
    {
        // With one element or none, only EndScrollResizeEvent fires; the start and resize events
        // are not raised.
        if(scrollElement.Count > 1)
        {
            // Snaps to the nearest index position: with 5 elements, 0.6 becomes 2/4 = 0.5.
            float goalValue = Mathf.Round(scroll.horizontalScrollbar.value * (scrollElement.Count - 1)) / (scrollElement.Count - 1);

            float t = 0;
            if(StartScrollResizeEvent != null) StartScrollResizeEvent();
            // t grows by 0.2 per frame after the yield, so the first pass (t = 0) leaves the value
            // unchanged and the value closes in on goalValue over a few frames.
            while(t <= 1)
            {
                scroll.horizontalScrollbar.value = Mathf.Lerp(scroll.horizontalScrollbar.value, goalValue, t);

                yield return null;

                t += 0.2f;
            }
            if(ResizeEvent != null) ResizeEvent(NowIndex);
            

            if(scrollElement.Count != 1)
            {
                for (int j = 0; j < scrollElement.Count; j++)
                {
                    scrollElement[j].transform.localScale = Vector3.one * Mathf.Lerp(maxSize, 0, Mathf.Abs(scroll.horizontalScrollbar.value - (float)j / (scrollElement.Count - 1)) * sizeInterval);

                    if(scrollElement[j].transform.localScale.x < 0.6f)
                    {
                        scrollElement[j].transform.localScale = Vector3.one * 0.6f;
                    }
                }
            }
        }

        if(EndScrollResizeEvent != null) EndScrollResizeEvent();
    }


    public T GetScrollElement<T>()
    {
        // A single element is returned directly, without NowIndex.
        if(scrollElement.Count == 1) return scrollElement[0].GetComponent<T>();

        T result = scrollElement[NowIndex].GetComponent<T>();

        // Falls back to element 0 when the current element lacks T, and logs an error if that also
        // fails.
        if(result == null) result = scrollElement[0].GetComponent<T>();
        if(result == null) Debug.LogError("안돼!!!! 홍길동의 등장입니다!!!!!");

        return result;
    }

    public T GetScrollElement<T>(int _index)
    {
        // With one element, _index is ignored; otherwise it is used without a range check.
        if(scrollElement.Count == 1) return scrollElement[0].GetComponent<T>();
        return scrollElement[_index].GetComponent<T>();
    }
}
