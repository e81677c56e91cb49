/*
 * Shows a marker while any of the first five quest slots can be claimed, and checks again whenever
 * the container raises its count or clear event.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestNewIcon : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    public void Start()
    {
        QuestDataContainer.CountEvent += Check;
        QuestDataContainer.ClearEvent += Check;

        Check();
    }
    public void OnDestroy()
    {
        QuestDataContainer.ClearEvent -= Check;
        QuestDataContainer.CountEvent -= Check;
    }


    public void Check()
    {
        bool isOn = false;
        for (int i = 0; i < 5; i++)
        {
            // A slot counts when its quest's progress has reached the required count and the slot
            // is not yet cleared. Indexes 0 to 4 must exist in NowQuest and ClearQuest.
            if (QuestDataContainer.questDatas_s[QuestDataContainer.NowQuest[i]].questCount <= 
                QuestDataContainer.QuestCount[(int)QuestDataContainer.questDatas_s[QuestDataContainer.NowQuest[i]].questType]
                &&
                !QuestDataContainer.ClearQuest[i])
            {
                isOn = true;
            }
        }

        icon.gameObject.SetActive(isOn);
    }
}
