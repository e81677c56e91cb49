/*
 * Hides this object at start unless no true bool is stored under tutorialKey and the player owns
 * more than five of dance 1 and at least one of dance 2.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CheckTutorialObj : MonoBehaviour
{
    [SerializeField]
    private string tutorialKey = "HadTutorial_1";
    // Start is called before the first frame update
    public void Start()
    {
        if (ObscuredPrefs.GetBool(tutorialKey, false)) gameObject.SetActive(false);
        if (DanceBoughtData.GetHadDanceCount(1) > 5 && DanceBoughtData.GetHadDanceCount(2) > 0) return;
        gameObject.SetActive(false);
    }
}
