/*
 * Lists the current quests in its QuestElement slots and offers a rewarded video that replaces
 * them. OnEnable refreshes every slot from QuestDataContainer each time the popup is enabled. The
 * ads button's state is worked out again on every clear event from the container or from an
 * element.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestPopup : AnimationPopup
{
    [SerializeField]
    private QuestElement[] questElements;
    [SerializeField]
    private Button adsButton;

    [SerializeField]
    private QuestNewIcon questNewIcon;

    public void OnEnable()
    {
        SetQuest();
    }

    public void OnDestroy()
    {
        QuestDataContainer.ClearEvent -= CheckCanReplaceQuest;
    }

    public void Start()
    {
        QuestDataContainer.ClearEvent += CheckCanReplaceQuest;

        for (int i = 0; i < questElements.Length; i++)
        {
            questElements[i].ClearEvent += CheckCanReplaceQuest;
        }

        CheckCanReplaceQuest();

    }

    public void SetQuest()
    {
        for (int i = 0; i < questElements.Length; i++)
        {
            // Element i shows quest NowQuest[i], so NowQuest and ClearQuest need at least as many
            // entries as there are elements.
            questElements[i].SetQuest(QuestDataContainer.NowQuest[i], QuestDataContainer.ClearQuest[i]);
        }
    }

    public void ReplaceQuset()
    {
        QuestDataContainer.SetQuest();
        SetQuest();

        questNewIcon.Check();
    }

    public void ShowRV()
    {
        MoPubAdManager.Instance.ShowRewardedVideo(() =>
        {
            ReplaceQuset();
        });
    }

    public void CheckCanReplaceQuest()
    {
        bool canClear = true;

        for (int i = 0; i < QuestDataContainer.ClearQuest.Length; i++)
        {
            if (!QuestDataContainer.ClearQuest[i])
            {
                canClear = false;
            }
        }

        // The button is enabled while at least one slot is uncleared and disabled once every slot
        // is cleared; an empty ClearQuest also disables it.
        adsButton.interactable = !canClear;
    }
}
