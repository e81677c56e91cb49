/*
 * Shows LepieXP's current level each time the object is enabled.
 */
using UnityEngine;
using Percent;
using UnityEngine.UI;

public class UI_Level : MonoBehaviour
{
    [SerializeField] private Text level;

    public void OnEnable()
    {
        level.text = LepieXP.Instance.LepieLevel.ToString();
    }
}
