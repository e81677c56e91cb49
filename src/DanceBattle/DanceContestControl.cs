/*
 * Runs a two-round dance contest stage. Each round opens with a dance-choice phase;
 * StartRhythmGame then plays the chosen dances as a rhythm game twice, keeps the better set, adds
 * it to the stage total and replays the completed dances on the player's character. After the
 * second round it applies the stage bonus, ranks the total, shows the win or lose result and
 * stores the max score. Stage and stage data are static so they can be set before the scene
 * starts, and a static score record collects the breakdown by set, round and bonus. Throughout,
 * the score bar, UI animators, camera and banner ad are switched between choice, rhythm and result
 * layouts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

namespace DanceBattle
{
    public class DanceContestControl : MonoBehaviour
    {
        /// <summary>
        /// Set from outside before Start, which passes it to the ranker for names.
        /// </summary>
        static EnemyData stageData;
        public static EnemyData StageData
        {
            get { return stageData; }
            set { stageData = value; }
        }

        /// <summary>
        /// Write-only from outside; used for the goal scores, the result screen, unlocking and
        /// saving.
        /// </summary>
        static int stage;
        public static int Stage {
            set { stage = value; }
        }

        [Header("UI/Control")]
        [SerializeField] DanceChoiceControl danceChoiceControl;
        [SerializeField] NewRhythmControl rhytymGameControl;
        [SerializeField] ContestScoreBar contestScoreBar;

        [Header("Notice")]
        [SerializeField] Text noticeText;
        [SerializeField] UI_Notice ui_notice;

        [Header("UIAnimator")]
        [SerializeField] DanceBattleUI danceBattleUI;

        [Header("UI/Result")]
        [SerializeField] DanceBattleResult winResult;
        [SerializeField] DanceBattleResult loseResult;

        [Header("World Object")]
        [SerializeField] ContestBackground background;
        [SerializeField] ContestRanker contestRanker;
        [SerializeField] Animator cameraAnimator;

        /// <summary>
        /// The fade below is optional, since every use of it is null-checked.
        /// </summary>
        [Header("있어도 되는거 없어도 된느거")]
        [SerializeField] UI_Fade fade;


        /// <summary>
        /// Static, so it outlives this scene; Start resets it and feeds it the normal and skill
        /// score events.
        /// </summary>
        public static DanceContestScore danceContestScore = new DanceContestScore();

        /// <summary>
        /// Counts from 1; round 2 is the last played round.
        /// </summary>
        int round = 1;
        /// <summary>
        /// Stage total: the better set of each round is added to it, then any bonus.
        /// </summary>
        int nowScore = 0;//게임에서 획득한 점수.

        void Start()
        {
            // Runs synchronously up to its first wait, so round 1's choice screen is set up before
            // the bar is initialised.
            StartCoroutine(DanceChoice());

            DanceContestControl.danceContestScore.Reset();

            NewRhythmScore.Instance.AddNormalScoreEvent += DanceContestControl.danceContestScore.AddNormalScore;
            NewRhythmScore.Instance.AddSkillScoreEvent += DanceContestControl.danceContestScore.AddSkillScore;

            

            contestRanker.SetName(stageData);
            contestRanker.LepieDance(0);

            // Expected to hold at least the gold, silver and bronze goals, in that order.
            int[] goalScore = StageDataContainer.GetStageScore(stage);

            for (int i = 0; i < goalScore.Length; ++i)
            {
                Debug.Log(goalScore[i]);
            }
            contestScoreBar.Init(goalScore[0], goalScore[1], goalScore[2]);
        }

        public IEnumerator DanceChoice()
        {
            // Only later rounds switch the UI, bar and camera back to choice mode; round 1 skips
            // this.
            if (round != 1)
            {
                SetChoice();
            }

            danceChoiceControl.ResetChoice();

            // In round 1 the player's character repeats dance 0 while the player chooses.
            if(round == 1)
                contestRanker.Me.SetRepeat(0);



            noticeText.text = "round " + round;
            if (LanguageContainer.NowLanguage == E_Language.Korea)
            {
                ui_notice.SetText("춤을 3개 선택하세요!", 0);
            }
            else
            {
                ui_notice.SetText("Pick Three dances!", 0);
            }
            // The notice slides from off-screen below to 200 units up, stays for 1.5 s, then
            // slides back.
            ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500), Vector2.zero + Vector2.up * 200));

            yield return new WaitForSeconds(1.5f);

            ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero + Vector2.up * 200, new Vector2(0, -1500)));
        }

        public void StartRhythmGame()
        {
            // Stops this component's coroutines, such as a pending DanceChoice slide-out.
            // Coroutines started on the notice run on that object and are not stopped.
            StopAllCoroutines();
            StartCoroutine(Rhythmgame());
        }

        public void SetChoice()
        {
            background.SetBackground(true);
            contestScoreBar.ToChoice();
            danceBattleUI.SetDanceChoiceAnimator(true);
            danceBattleUI.SetRhythmGameAniamtor(false);
            CameraSet(3);
            // The banner ad is hidden in choice mode, shown in rhythm mode and hidden again for
            // results.
            MoPubAdManager.Instance.HideBanner();
        }

        public void SetRhythmgame()
        {
            contestScoreBar.ToRhythmGame();
            danceBattleUI.SetDanceChoiceAnimator(false);
            danceBattleUI.SetRhythmGameAniamtor(true);
            CameraSet(1);
            MoPubAdManager.Instance.ShowBanner();
        }

        public void SetResult()
        {
            danceBattleUI.SetDanceChoiceAnimator(false);
            danceBattleUI.SetRhythmGameAniamtor(false);
            danceBattleUI.SetRhythmGameScoreBarAniamtor(false);
            MoPubAdManager.Instance.HideBanner();
        }

        public IEnumerator Rhythmgame()
        {

            // The chosen dances are locked before the layout switch, so the choice cannot change
            // during play.
            danceChoiceControl.Lock(danceChoiceControl.ChoiceDanceNums);
            SetRhythmgame();
            yield return new WaitForSeconds(1.5f);
            contestRanker.Me.StopRepeat();

            int turnScore = 0;
            // Each round is played as two sets of the same dances.
            for (int i = 0; i < 2; ++i)
            {
                if(i == 0)
                    ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500), Vector2.zero));

                ui_notice.SetText("3", 0, 120);
                // The fade steps through 0.3, 0.5 and 0.7 across the countdown when a fade is
                // assigned.
                if (fade != null) fade.SetFade(0.3f);
                yield return new WaitForSeconds(1);
                ui_notice.SetText("2", 0, 120);
                if (fade != null) fade.SetFade(0.5f);
                yield return new WaitForSeconds(1);
                ui_notice.SetText("1", 0, 120);
                if (fade != null) fade.SetFade(0.7f);
                yield return new WaitForSeconds(1);


                ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500)));
                // Clearing the rhythm score first makes each set start from zero, so its score
                // events and turnScore reflect one set only.
                NewRhythmScore.Instance.Resetting();
                rhytymGameControl.StartCoroutine(rhytymGameControl.DanceRoutine(danceChoiceControl.ChoiceDanceNums));


                // Waits until the rhythm game reports it is no longer playing.
                yield return new WaitWhile(()=>rhytymGameControl.IsPlaying);

                //2turn의 점수가 더 높으면 2turn으로 점수 정산하기.
                if (turnScore < NewRhythmScore.Instance.Score)
                {
                    // For example, sets of 5000 then 4200 keep 5000, and sets of 4200 then 5000
                    // also keep 5000.
                    turnScore = NewRhythmScore.Instance.Score;
                }

                // Slides the notice in for the end-of-set message chosen below: stage finish after
                // the last set of round 2, and the set number otherwise.
                ui_notice.StartCoroutine(ui_notice.Move(new Vector2(0, -1500), Vector2.zero));

                //turn finish
                if(round == 2 && i == 1)
                {
                    if (LanguageContainer.NowLanguage == E_Language.Korea)
                    {
                        ui_notice.SetText(string.Format("스테이지 {0} 종료!", stage), 0);
                    }
                    else
                    {
                        ui_notice.SetText(string.Format("STAGE {0} Finish!", stage), 0);
                    }
                }
                else
                {
                    if (LanguageContainer.NowLanguage == E_Language.Korea)
                    {
                        ui_notice.SetText((i + 1) + "세트 종료!", 0);
                    }
                    else
                    {
                        ui_notice.SetText((i + 1) + " Set Finish!", 0);
                    }
                }
                yield return new WaitForSeconds(1f);
                if (i == 0)
				{
					// After the first set only, the bar freezes its fill as a preview and counts
					// the second set from zero.
					contestScoreBar.SetFirstSetScoreFill();
				}
				DanceContestControl.danceContestScore.AddSet();


            }

            ui_notice.StartCoroutine(ui_notice.Move(Vector2.zero, new Vector2(0, -1500)));

			// Restores the bar's round slot to the better of the two sets.
			contestScoreBar.DisableFirstSetScorllFill();

            nowScore += turnScore;
            Debug.Log(nowScore);
            //Dances
            float[] progress = rhytymGameControl.GetPatternPogress();
            // Replays, in order, each chosen dance whose pattern reached progress exactly 1. Index
            // i of the progress array matches slot i of the chosen dances, and the animation wait
            // runs after every entry.
            for (int i = 0; i < progress.Length; ++i)
            {
                if (progress[i] == 1)
                {
                    contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                  
                }
                yield return new WaitWhile(()=>contestRanker.Me.IsAnimating);
            }

            yield return new WaitForSeconds(2);

            if (round < 2)
            {
                // The bar and the score record move to the next round before round is raised, so
                // round 2's scores land in their own slot.
                contestScoreBar.AddRound();

				DanceContestControl.danceContestScore.AddRound();
                
                round++;

                danceBattleUI.SetDanceChoiceAnimator(true);

                

                // Round is now 2, so DanceChoice switches the layout back to choice mode.
                StartCoroutine(DanceChoice());
            }
            else
            {
                round++;

                noticeText.text = string.Empty;

                // Final round: play the last completed dance, set the choice and then the result
                // layout, add the bonus, then rank and save the total with the bonus included.
                LastDance();
                SetChoice();
                SetResult();

                AddBonusEffect();
                CheckClear(nowScore);

               


                StageDataContainer.SetMyMaxScore(stage, nowScore);

            }
        }

        public void AddBonusEffect()
        {
			// Records the total before any bonus, so the breakdown can show both.
			DanceContestControl.danceContestScore.SetBeforeCostumeBonusScore(nowScore);



            EnemyData data = StageDataContainer.GetStageData(stage);

            bool isCorrect = false;
            int bonus = 0;
            // Only the Costume and Dance kinds give a bonus; any other kind leaves the total
            // unchanged.
            switch (data.bonus_kind)
            {
                case "Costume":
                    for (int i = 0; i < LepieCostumeSpawner.CostumeValue.Length; ++i)
                    {
                        if (data.bonus_num == LepieCostumeSpawner.CostumeValue[i])
                        {
                            // The flag applies the bonus once, even if several entries match.
                            if (!isCorrect)
                            {
                                Debug.Log("Bonus: " + nowScore + "->");
                                // Percentage of the total, truncated: 12000 at 15 gives 1800, for
                                // a total of 13800.
                                bonus = (int)(nowScore * data.GetBonusPercentage() / 100f);
                                nowScore += bonus;

								DanceContestControl.danceContestScore.AddCostumeBonusScore(bonus);

                                isCorrect = true;
                                Debug.Log(nowScore);
                                // Pushes the new total to the bar, which also rechecks the medals.
                                contestScoreBar.SetScore(nowScore);
                                QuestDataContainer.AddQuestCount(E_QuestType.Costume_Bonus_Try);
                            }
                        }
                    }
                    break;
                case "Dance":
                    for (int i = 0; i < DanceChoiceControl.DanceList.Length; ++i)
                    {
                        if (DanceChoiceControl.DanceList[i] == data.bonus_num)
                        {
                            if (!isCorrect)
                            {
                                Debug.Log("Bonus: " + nowScore + "->");
                                // Here the value is added as flat points: 500 adds 500, whatever
                                // the total.
                                bonus = (int)(data.GetBonusPercentage());
                                nowScore += bonus;

                                // Recorded through the same costume-bonus entry as the costume
                                // case.
                                DanceContestControl.danceContestScore.AddCostumeBonusScore(bonus);

                                isCorrect = true;
                                Debug.Log(nowScore);
                                contestScoreBar.SetScore(nowScore);
                                QuestDataContainer.AddQuestCount(E_QuestType.Dance_Bonus_Try);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Check Ranking and Set Result
        /// </summary>
        /// <param name="_score">Score.</param>
        public void CheckClear(int _score)
        {
            EnemyData data = StageDataContainer.GetStageData(stage);
            // Ranking 1 adds to the gold quest count, 1 to 3 win and 4 or more lose; every call
            // counts one contest try.
            int ranking = StageDataContainer.CheckMyRanking(stage, _score);
            if (ranking == 1)
            {
                QuestDataContainer.AddQuestCount(E_QuestType.Contest_Gold);
            }
            QuestDataContainer.AddQuestCount(E_QuestType.Contest_Try);
            if (ranking < 4)
            {
                contestRanker.MeWin(ranking);
                winResult.gameObject.SetActive(true);
                winResult.Init(nowScore, stage, ranking, false);

                // A win unlocks the next stage.
                StageDataContainer.SetNowStage(stage + 1);

                SoundControl.PlaySound(E_SoundType.Win);
            }
            else
            {
                contestRanker.MeLose();
                loseResult.gameObject.SetActive(true);
                loseResult.Init(nowScore, stage, ranking, false);

                SoundControl.PlaySound(E_SoundType.Lose);
            }
            // Camera mode 2 is the result view; modes 1 and 3 are used for rhythm and choice.
            CameraSet(2);
        }

        public void CameraSet(int _type)
        {
            cameraAnimator.SetInteger("CameraMode", _type);
        }

        /// <summary>
        /// Finds the last dance of the leading run of completed patterns, stopping at the first
        /// index whose next pattern is not 1, or at the final index. For example, [1, 1, 0.4] picks
        /// index 1 and [0.5, 1, 1] picks index 0, even though it was not completed; an empty array
        /// sets nothing.
        /// </summary>
        public void RepeatLastDance()
        {
            float[] progress = rhytymGameControl.GetPatternPogress();

            for(int i = 0; i < progress.Length; ++i)
            {
                if (i + 1 == progress.Length)
                {
                    contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                    break;
                }

                if(progress[i+1] != 1)
                {
                    contestRanker.Me.SetRepeat(danceChoiceControl.ChoiceDanceNums[i]);
                    break;
                }
            }
        }
        /// <summary>
        /// Same search as RepeatLastDance, but the dance is played once instead of being set to
        /// repeat.
        /// </summary>
        public void LastDance()
        {
            float[] progress = rhytymGameControl.GetPatternPogress();

            for (int i = 0; i < progress.Length; ++i)
            {
                if (i + 1 == progress.Length)
                {
                    contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i], 1);
                    break;
                }

                if (progress[i + 1] != 1)
                {
                    contestRanker.Me.Dance(danceChoiceControl.ChoiceDanceNums[i],1);
                    break;
                }
            }
        }

        public void StopRepeatLastDance()
        {
            // Ends the repeat started by SetRepeat.
            contestRanker.Me.StopRepeat();
        }
    }
}
