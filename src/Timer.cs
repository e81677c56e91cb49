/*
 * Counts down whole seconds on a text label and runs an optional callback at the end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Timer : MonoBehaviour
{
    [SerializeField] Text timeText;
    bool isCounting;
    int leftTime;

    public bool IsCounting => isCounting;

    public void TimeCount(int _time, Action _callBackFunc = null)
    {
        StartCoroutine(TimeCountRoutine(_time, _callBackFunc));
    }

    public IEnumerator TimeCountRoutine(int _time, Action _callBackFunc)
    {
        isCounting = true;
        leftTime = _time;
        timeText.text = _time.ToString();

        // With _time 3 the label shows 3, 2, 1, 0, and the callback runs after four seconds, when
        // leftTime reaches -1; a negative _time runs it at once.
        while(leftTime >= 0)
        {
            yield return new WaitForSeconds(1f);
            leftTime--;
            if (leftTime >= 0)
            {
                timeText.text = leftTime.ToString();
            }
        }

        isCounting = false;

        if (_callBackFunc != null)
        {
            _callBackFunc();
        }
    }
}
