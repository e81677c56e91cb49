/*
 * Drives the reward screen after a cleared solo. It sets a pear reward from the average star of
 * the three drawn dances, lets the player pick one shuffled card, and weights which dance, or a
 * blank fail card, that card reveals. A rewarded video reshuffles and allows one more pick, and
 * earlier outcomes are excluded so the second pick differs. ToHome pays out, records quests and
 * the won dance, and changes scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoloResult_Clear : MonoBehaviour
{
    [SerializeField] DanceSoloControl danceSoloControl;
    [SerializeField] Card[] cards;
    [SerializeField] Animator soloClearAnimator;
    [SerializeField] Animator cardsAnimator;

    [SerializeField] GameObject endButton;

    [Header("Pear")]
    [SerializeField] Text pearText;

    int nowChoice;

    /// <summary>
    /// Copy of the three drawn dance numbers, set by DanceSoloControl.SetDance before this panel is
    /// shown.
    /// </summary>
    public int[] cardsssss;

    int pearReward;
    /// <summary>
    /// Outcomes already revealed, up to two; 0 marks an empty slot and -1 a fail card.
    /// </summary>
    int[] result = new int[2];
    bool canChoice = true;

    void Start()
    {
        Invoke("SuffleSound", 0.7f);
        SetReward();
        cardsAnimator.SetTrigger("Mix");
        Debug.Log(cardsssss[0] + "/" + cardsssss[1] + "/" + cardsssss[2]);
    }

    public void SetReward()
    {
        int[] soloStar = (int[])danceSoloControl.SoloDanceNum.Clone();                    // int 타입 배열을 하나만든다

        for (int i = 0; i < soloStar.Length; i++)
        {
            soloStar[i] = DanceDataContainer.SearchDance(soloStar[i]).star;      //  댄스별 별 개수 저장
        }
        // Integer division floors the average: stars 1, 2 and 4 give 7 / 3 = 2 and a reward of
        // 310; an average outside 1 to 5 leaves the reward unchanged.
        switch ((soloStar[0] + soloStar[1] + soloStar[2]) / 3)
        {
            case 1:
                pearReward = 150;
                break;
            case 2:
                pearReward = 310;
                break;
            case 3:
                pearReward = 650;
                break;
            case 4:
                pearReward = 1400;
                break;
            case 5:
                pearReward = 2950;
                break;
        }
        pearText.text = pearReward.ToString();
    }
    public void OpenCardSetting(int _index)
    {
        if (!canChoice)
        {
            return;
        }

        // Each drawn card gets a weight from its star, so lower-star dances appear more often.
        int[] appearPercentages = new int[3];
        for (int i = 0; i < appearPercentages.Length; i++)
        {
            appearPercentages[i] = GetAppearPercentage(DanceDataContainer.SearchDance(cardsssss[i]).star);
        }

        // Repeats until a draw yields an outcome not yet revealed; looper only increases on
        // success.
        for (int looper = 0; looper < 1;)
        {
            // Random.Range(1, 11) returns 1 to 10, so values 1 to 8 (80%) reveal a dance and 9 or
            // 10 (20%) the fail card.
            switch (9 > UnityEngine.Random.Range(1,11)? 1: 0)
            {
                case 1:
                    int allPercentage = 0;
                    int percentage = 0;

                    for (int i = 0; i < appearPercentages.Length; i++)
                    {
                        allPercentage += appearPercentages[i];
                    }

                    // Weighted pick by running sums: weights 30, 20 and 10 give a total of 60, and
                    // a roll of 0 to 29 picks card 0, 30 to 49 card 1, 50 to 59 card 2.
                    int risult = UnityEngine.Random.Range(0, allPercentage);
                    for (int i = 0; i < appearPercentages.Length; i++)
                    {
                        percentage = 0;
                        for (int j = 0; j <= i; j++)
                        {
                            percentage += appearPercentages[j];
                        }

                        if(risult < percentage)
                        {
                            if (!CheckResultIsOver(cardsssss[i]))
                            {
                                Debug.Log("O++ IN CLEAR");
                                cards[_index].SetCard(cardsssss[i]);
                                SetResult(cardsssss[i]);
                                looper++;
                            }
                            // A repeated outcome breaks out without advancing looper, so the outer
                            // loop draws again.
                            break;
                        }
                    }
                    break;
                case 0:

                    if (!CheckResultIsOver(-1))
                    {
                        Debug.Log("O++ IN FAIL");
                        looper++;
                        cards[_index].SetCard(true);
                        SetResult(-1);
                    }
                    break;
            }

        }

        OpenCard(_index);
        Debug.Log("Click INdex: " + _index);
        // Blocks further picks until Remix reopens them.
        canChoice = false;
    }

    public bool CheckResultIsOver(int _value)
    {
        bool isOver = false;

        for (int i = 0; i < result.Length; i++)
        {
            if(result[i] == _value)
            {
                isOver = true;
                break;
            }
        }

        return isOver;
    }
    public void SetResult(int _value)
    {
        // nowChoice briefly holds the value; OpenCard then overwrites it with the card index that
        // ToHome reads.
        nowChoice = _value;

        for (int i = 0; i < result.Length; i++)
        {
            // Fills the first empty slot; with both slots taken the value is not stored.
            if(result[i] == 0)
            {
                result[i] = _value;
                break;
            }
        }
    }




    public void ToHome()
    {
        int _getDance = 0;
        // Scans from the back for the last positive outcome, skipping fail results, to find the
        // dance won.
        for (int i = result.Length - 1; i >= 0; i--)
        {
            if(result[i] > 0)
            {
                _getDance = result[i];
                break;
            }
        }
        // Dance quests count only when the revealed card carries a dance number.
        if(cards[nowChoice].CardNum != 0)
        {
            QuestDataContainer.AddQuestCount(E_QuestType.Get_Dance);
            Debug.Log(_getDance);
            Debug.Log(DanceDataContainer.SearchDance(_getDance).star);
            switch (DanceDataContainer.SearchDance(_getDance).star)
            {
                case 1:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_1);
                    break;
                case 2:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_2);
                    break;
                case 3:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_3);
                    break;
                case 4:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_4);
                    break;
                case 5:
                    QuestDataContainer.AddQuestCount(E_QuestType.Get_DanceBonus_5);
                    break;
            }
        }
        MoneyData.Addpear(pearReward);

        HomeBeforeSceneControl.soloGetDance = cards[nowChoice].CardNum;

        // Before the tutorial flag is set, the won dance is marked owned here, and the player goes
        // to the tutorial scene once five one-star or any two-star dances are owned.
        if(!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("HadTutorial_1", false))
        {
            DanceBoughtData.SetHadDance(HomeBeforeSceneControl.soloGetDance, true);
            if (DanceBoughtData.GetHadDanceCount(1) >= 5 || DanceBoughtData.GetHadDanceCount(2) > 0)
            {
                SceneMove.SceneChange_s("TutorialMain_3");
            }
            else
            {
                SceneMove.SceneChange_s("Main");
            }
        }
        else
            SceneMove.SceneChange_s("Main");


    }

    public int GetAppearPercentage(int _star)  // 해당 별별로 지정된 확률 출력
    {
        switch (_star)
        {
            case 1:
                return 30;
            case 2:
                return 20;
            case 3:
                return 10;
            case 4:
                return 5;
            case 5:
                return 1;
        }
        return 0;
    }

    public void OpenCard(int _index)
    {
        cards[_index].OpenCard();
        soloClearAnimator.SetTrigger("OpenCard");
        // Sibling index 3 places the card after the first three siblings, so it draws above them.
        cards[_index].gameObject.transform.SetSiblingIndex(3);
        nowChoice = _index;
        StartCoroutine(BindCard());

        SoundControl.PlaySound(E_SoundType.Card_Open);
    }
    public IEnumerator BindCard()
    {
        yield return new WaitForSeconds(1);
        cardsAnimator.SetTrigger("Mix");
        yield return new WaitForSeconds(1);
        endButton.SetActive(true);
    }

    public void ShowRV()
    {
        // The reshuffle only happens in the callback passed to the rewarded video.
        MoPubAdManager.Instance.ShowRewardedVideo(()=>
        {
            Remix();
        });
    }

    public void Remix()
    {
        Invoke("SuffleSound", 0.7f);
        soloClearAnimator.SetTrigger("Mix");
        cardsAnimator.SetTrigger("Mix");
        canChoice = true;
    }
    public void SuffleSound()
    {
        SoundControl.PlaySound(E_SoundType.Card_Suffle);
    }

}
