/*
 * Erases all saved data, both plain PlayerPrefs and the ObscuredPrefs store, saving after each
 * deletion.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class ResetData : MonoBehaviour
{
    public void DataResetting()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        ObscuredPrefs.DeleteAll();
        ObscuredPrefs.Save();
    }
}
