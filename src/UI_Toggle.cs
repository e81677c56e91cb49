/*
 * Holds an on/off flag, starting from its inspector value, that Toggle flips and then reports with
 * the new value to ToggleEvent listeners.
 */
using System;
using UnityEngine;

public class UI_Toggle : MonoBehaviour
{
    [SerializeField] private bool isOn;
    public event Action<bool> ToggleEvent;

    public bool IsOn
    {
        get { return isOn; }
    }

    //버튼을 누르면 켜짐 , 꺼짐이 바뀜
    public void Toggle()
    {
        isOn = !isOn;
        if (ToggleEvent != null)
        {
            ToggleEvent(isOn);
        }
    }
}
