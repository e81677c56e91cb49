/*
 * Shows one quest slot in one of three states: in progress with a count, ready with a reward
 * button, or cleared with an overlay. SetQuest reads the quest from QuestDataContainer and builds
 * the labels in both languages. Clear marks the slot cleared in the container, grants the reward,
 * saves and raises ClearEvent for listeners such as QuestPopup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class QuestElement : MonoBehaviour
{
    [Header("Normal")]
    [SerializeField]
    private Text questNameText;
    LanguageTransText questNameTransText;
    [SerializeField]
    private Text questProgressText;
    [SerializeField]
    private Text rewardText;
    LanguageTransText rewardTransText;
    [SerializeField]
    private Button thisButton;

    [Header("Reward")]
    [SerializeField]
    private Button rewardGetButton;
    [SerializeField]
    private Text getRewardText;
    LanguageTransText getRewardTransText;

    [Header("Cleared")]
    [SerializeField]
    private Text clearQuestNameText;
    LanguageTransText clearQuestNameTransText;
    [SerializeField]
    private GameObject clearObj;

    private QuestData nowQuestData;
    /// <summary>
    /// Stays -1 until SetQuest runs; Clear passes it to SetClearQuest, so Clear must follow
    /// SetQuest.
    /// </summary>
    private int nowQuestIndex = -1;

    public event Action ClearEvent;
    public void SetQuest(int _questIndex, bool _isClear)
    {
        nowQuestIndex = _questIndex;
        nowQuestData = QuestDataContainer.questDatas_s[_questIndex];

        questNameTransText = new LanguageTransText(questNameText,
             nowQuestData.questName,
             nowQuestData.questName_e);
        rewardTransText = new LanguageTransText(rewardText,
             nowQuestData.GetRewardText(true),
             nowQuestData.GetRewardText(false));
        // The Korean button label appends a suffix to the reward text, while the English label
        // puts Get in front of it.
        getRewardTransText = new LanguageTransText(getRewardText,
             (nowQuestData.GetRewardText(true) + " 받기"),
             "Get " + nowQuestData.GetRewardText(false));
        clearQuestNameTransText = new LanguageTransText(clearQuestNameText,
             nowQuestData.questName,
             nowQuestData.questName_e);


        // A cleared slot returns right after showing its overlay and leaves the reward button and
        // progress text as they were.
        if (_isClear)
        {
            clearObj.SetActive(true);
            return;
        }


        // Progress is the container's count for the quest's type. When it reaches the required
        // count the reward button shows; for example, 10 of 10 shows the button, while 3 of 10
        // hides it and writes (3/10).
        if (nowQuestData.questCount <= QuestDataContainer.QuestCount[(int)nowQuestData.questType])
        {
            rewardGetButton.gameObject.SetActive(true);
        }
        else
        {
            clearObj.SetActive(false);
            rewardGetButton.gameObject.SetActive(false);
            questProgressText.text = "(" + QuestDataContainer.QuestCount[(int)nowQuestData.questType] + "/" + nowQuestData.questCount + ")";
        }
    }

    public void AddAdsQuest()
    {

    }

    public void Clear()
    {
        QuestDataContainer.SetClearQuest(nowQuestIndex);

        rewardGetButton.gameObject.SetActive(false);
        clearQuestNameText.text = nowQuestData.questName;

        clearObj.SetActive(true);

        clearQuestNameTransText = new LanguageTransText(clearQuestNameText,
            nowQuestData.questName,
            nowQuestData.questName_e);

        nowQuestData.GetReward();

        QuestDataContainer.SaveQuestData();

        // ClearEvent is raised last, after the slot is marked cleared and saved, so listeners read
        // the updated clear flags.
        if (ClearEvent != null)
            ClearEvent();
    }
}
