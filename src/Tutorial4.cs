/*
 * Switches the tutorial from the pick panel to the practice panel when the serialized choice
 * button raises ChoiceEvent, which Start subscribes to.
 */
using UnityEngine;
using Home;
using CodeStage.AntiCheat.ObscuredTypes;

public class Tutorial4 : MonoBehaviour
{
    [SerializeField]
    private GameObject pick;
    [SerializeField]
    private GameObject prac;
    [SerializeField]
    private DanceChoiceButton dressChoiceButton;

    // Start is called before the first frame update
    public void Start()
    {
        dressChoiceButton.ChoiceEvent += ToPractice;
    }

    public void ToPractice()
    {
        pick.gameObject.SetActive(false);
        prac.gameObject.SetActive(true);
    }
}
