/*
 * Shows the result screen after a dance battle and pays out its rewards. Init reads the stage's
 * EnemyData and fills the bonus label. It then works out pear and ticket rewards for a win (the
 * serialized win flag) or a loss, sets medals and the gold popup reward, and starts
 * ScoreBonusRoutine to animate the score. The rewards stay in fields until GetReward, or
 * GetRewradAds after a rewarded video, grants them and loads the StageChoice scene, so Init must
 * run first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DanceBattleResult : MonoBehaviour
{
    [Header("ScoreResult")]
    [SerializeField] UI_ScoreText scoreText;
    [SerializeField] Text myScoreText;
    [SerializeField] Text pearText;
    [SerializeField] Text ticketText;
    [SerializeField] Image[] medalImage;
    [SerializeField] Sprite[] medalSprite;

    [Header("CostumeBonus")]
    [SerializeField] UI_ScoreText costumeBonusText;
    [SerializeField] Text costumeBonusKindText;
    [SerializeField] Image costumebonusIcon;

    [Header("SkillBonus")]
    [SerializeField] UI_ScoreText skillBonusText;

    [Header("Animator")]
    [SerializeField] Animator animator;

    int winReward;
    int ticketReward;
    int loseReward;

    bool isTutorial;
    int tutorialScore;

    /// <summary>
    /// Chooses the branch in Init and in both reward methods; no shown code changes it, so it keeps
    /// its Inspector value.
    /// </summary>
    [SerializeField] bool win = true;

    public void Init(int _myScore, int _stage, int _rank, bool _isTutorial = false)
    {
        EnemyData enemyData = StageDataContainer.GetStageData(_stage);

        // The Bonus animator flag is true exactly when a nonzero costume bonus score was earned.
        if (DanceBattle.DanceContestControl.danceContestScore.GetCostumeBonusScore() == 0)
        {
            animator.SetBool("Bonus", false);
        }
        else
        {
            animator.SetBool("Bonus", true);
        }

        CostumeBonusText(enemyData);
        SetTicketReward(_rank, enemyData);

        if (win)
        {
            RatePopup.clearedStage = _stage;

            // The base reward plus a truncated fraction of it: reward_bronze 100 with a stage
            // clear bonus of 0.25 gives 100 + 25 = 125.
            winReward = enemyData.reward_bronze + (int)(enemyData.reward_bronze
                * SkillData.Instance.GetStageClearBonus());

            pearText.text = winReward.ToString();

            // Set before StartCoroutine, because the routine runs up to its first yield at once
            // and reads these fields there.
            isTutorial = _isTutorial;
            tutorialScore = _myScore;
            StartCoroutine(ScoreBonusRoutine());

            pearText.text = winReward.ToString();

            // Ranks 1 to 3 each pick a medal sprite; other ranks leave the medal images as they
            // are.
            if (_rank < 4)
            {
                SetMedal(_rank);
            }

            if(_rank == 1)
            {
                SetGoldReward(_stage, enemyData);
            }

            // Cleared after the rewards were computed, so a tutorial win grants no pear or tickets
            // through GetReward or GetRewradAds.
            if (_isTutorial)
            {
                ticketReward = 0;
                winReward = 0;
            }
        }
        else
        {
            SetLoseReward(enemyData, _myScore);

            pearText.text = loseReward.ToString();

            StartCoroutine(ScoreBonusRoutine());
        }

       
    }

    /// <summary>
    /// Fills the bonus label and icon from the stage's bonus_kind. A kind other than "Costume" or
    /// "Dance", or a number not found in the data, leaves both untouched. Names follow the current
    /// language, and only costume bonuses append bonus_effect.
    /// </summary>
    public void CostumeBonusText(EnemyData _dataTemp)
    {
        switch (_dataTemp.bonus_kind)
        {
            case "Costume":
                if (DressDataContainer.SearchDress(_dataTemp.bonus_num) != null)
                {
                    if (LanguageContainer.NowLanguage == E_Language.Korea)
                    {
                        costumeBonusKindText.text = string.Format("{0} 보너스 {1}",
                        DressDataContainer.SearchDress(_dataTemp.bonus_num).name_k,
                        _dataTemp.bonus_effect);
                    }
                    else
                    {
                        costumeBonusKindText.text = string.Format("{0} Bonus {1}",
                        DressDataContainer.SearchDress(_dataTemp.bonus_num).name_e,
                        _dataTemp.bonus_effect);
                    }
                   
                    // The dress number picks the slot: below 250 is hat, below 500 cloth, below
                    // 750 shoes and below 1000 acc, so 312 shows a cloth icon; 1000 and above sets
                    // no icon.
                    if (_dataTemp.bonus_num < 250)
                    {
                        costumebonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.hat, _dataTemp.bonus_num);
                    }
                    else if (_dataTemp.bonus_num < 500)
                    {
                        costumebonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.cloth, _dataTemp.bonus_num);
                    }
                    else if (_dataTemp.bonus_num < 750)
                    {
                        costumebonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.shoes, _dataTemp.bonus_num);
                    }
                    else if (_dataTemp.bonus_num < 1000)
                    {
                        costumebonusIcon.sprite = IconContainer.GetDressIcon(E_Dress.acc, _dataTemp.bonus_num);
                    }
                }
              
                break;
            case "Dance":
                if (DanceDataContainer.SearchDance(_dataTemp.bonus_num) != null)
                {
                    if (LanguageContainer.NowLanguage == E_Language.Korea)
                    {
                        costumeBonusKindText.text = string.Format("{0} 보너스",
                      DanceDataContainer.SearchDance(_dataTemp.bonus_num).name_k);
                    }
                    else
                    {
                        costumeBonusKindText.text = string.Format("{0} Bonus",
                      DanceDataContainer.SearchDance(_dataTemp.bonus_num).name_e);
                    }
                  
                    costumebonusIcon.sprite = IconContainer.GetDanceIcon(_dataTemp.bonus_num);
                }
                break;
        }
    }

    /// <summary>
    /// Outside the tutorial, it first shows the score before the costume bonus next to the bonus.
    /// After 1.4 seconds it shows their sum and sets the bonus display to 0. In the tutorial it
    /// only writes the given score.
    /// </summary>
    public IEnumerator ScoreBonusRoutine()
    {
        if (isTutorial)
        {
            myScoreText.text = tutorialScore.ToString();
        }
        else
        {
            scoreText.SetScoreText(DanceBattle.DanceContestControl.danceContestScore.GetBeforeCostumeBonusScore());
            costumeBonusText.SetText(DanceBattle.DanceContestControl.danceContestScore.GetCostumeBonusScore());
            yield return new WaitForSeconds(1.4f);
            scoreText.SetScoreText(DanceBattle.DanceContestControl.danceContestScore.GetCostumeBonusScore() 
                + DanceBattle.DanceContestControl.danceContestScore.GetBeforeCostumeBonusScore());
            costumeBonusText.SetScoreText(0);
        }
        
    }

    /// <summary>
    /// Only when the stage pays gold does it pass the reward and stage to ContestRewardPopup's
    /// static fields; otherwise those keep their earlier values.
    /// </summary>
    public void SetGoldReward(int _stage, EnemyData _enemyData)
    {
        if(_enemyData.reward_gold > 0)
        {
            ContestRewardPopup.Reward = _enemyData.reward_gold;
            ContestRewardPopup.Stage = _stage;
        }   
    }

    /// <summary>
    /// Rank 1 earns 2 tickets, or 1 when the stage also pays gold; rank 2 earns 1, and any other
    /// rank 0. The label is optional.
    /// </summary>
    public void SetTicketReward(int _rank, EnemyData _enemyData)
    {
        if(_rank == 1)
        {
            if(_enemyData.reward_gold > 0)
            {
                ticketReward = 1;
            }
            else
            {
                ticketReward = 2;
            }
        }
        else if(_rank == 2)
        {
            ticketReward = 1;
        }
        else
        {
            ticketReward = 0;
        }

        if (ticketText != null)
            ticketText.text = ticketReward.ToString();
    }

    /// <summary>
    /// Every medal image gets the same sprite, indexed by rank minus one, so rank 1 uses
    /// medalSprite[0].
    /// </summary>
    public void SetMedal(int _rank)
    {
        for (int i = 0; i < medalImage.Length; i++)
        {
            medalImage[i].sprite = medalSprite[_rank - 1];
            medalImage[i].SetNativeSize();
        }  
    }

    /// <summary>
    /// Scales reward_bronze by the score's share of score_gold, truncated: reward_bronze 100, score
    /// 3000 and score_gold 6000 give 50.
    /// </summary>
    public void SetLoseReward(EnemyData _enemyData, int _score)
    {
        loseReward = (int)(_enemyData.reward_bronze * ((float)_score / (float)_enemyData.score_gold));
    }

    /// <summary>
    /// Grants the stored reward, adds the tickets, shows an interstitial ad, then loads
    /// StageChoice.
    /// </summary>
    public void GetReward()
    {
        if (win)
        {
            MoneyData.Addpear(winReward);
        }
        else
        {
            MoneyData.Addpear(loseReward);
        }

        TicketData.Instance.AddTicket(ticketReward, true);

        MoPubAdManager.Instance.ShowInterstitialAd();

        LoadingScene.SceneLoad("StageChoice");
    }

    public void ShowRV()
    {
        MoPubAdManager.Instance.ShowRewardedVideo(() => {
            GetRewradAds();
            return;
        });
    }

    /// <summary>
    /// Pays double pear but the normal ticket count, and loads StageChoice with no interstitial.
    /// </summary>
    public void GetRewradAds()
    {
        if (win)
        {
            MoneyData.Addpear(winReward * 2);
        }
        else
        {
            MoneyData.Addpear(loseReward * 2);
        }

        TicketData.Instance.AddTicket(ticketReward, true);

        LoadingScene.SceneLoad("StageChoice");
    }
}
