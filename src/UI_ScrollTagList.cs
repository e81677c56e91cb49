/*
 * Keeps one tag selected and scrolls the bar toward it. TagOn unselects every tag, selects the
 * given one, notifies TagOnEvent listeners and restarts SortTag, which eases the scrollbar toward
 * the target for about 0.3 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_ScrollTagList : MonoBehaviour
{
    [SerializeField] private UI_ScrollTag[] ui_Tags;
    [SerializeField] private Scrollbar scrollbar;
    [SerializeField] private int maxShowTagCount;

    private int nowIndex = 0;

    public event Action<int> TagOnEvent;

    public void TagOn(int _index)
    {
        nowIndex = _index;
        // Stops an earlier scroll so two coroutines don't drive the scrollbar at once.
        StopAllCoroutines();
        StartCoroutine(SortTag());

        for (int i = 0; i < ui_Tags.Length; i++)
            ui_Tags[i].Unselected();

        // _index must be within ui_Tags.
        ui_Tags[_index].Selected();
        TagOnEvent?.Invoke(_index);
    }

    public IEnumerator SortTag()
    {
        // leftTag is the last start index that still fills the view. With 6 tags and 4 shown it is
        // 2, so selecting tag 5 targets 2/2 = 1.
        int leftTag = ui_Tags.Length - maxShowTagCount;
        int startIndex = nowIndex;

        if (nowIndex > leftTag)
            startIndex = leftTag;

        float timeTemp = 0;
        if (scrollbar != null)
        {
            while (timeTemp < 0.3f)
            {
                // Math.Max avoids dividing by zero when every tag fits and leftTag is 0 or less.
                scrollbar.value = Mathf.Lerp(scrollbar.value, (float)startIndex / Math.Max(leftTag, 1), timeTemp * 2.7f);
                yield return null;
                timeTemp += Time.deltaTime;
            }
        }
    }
}
