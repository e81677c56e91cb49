/*
 * Runs a three-round dance battle between the local side and the other side. Start launches
 * DanceChoice, which resets scores and ready flags, gives a 30-second choice window and then
 * starts Rhythmgame. DanceReady can cut that window short once both sides report ready. Rhythmgame
 * switches camera and UI animators, plays the rhythm routine with five dances sampled from the
 * local picks, and adds the rhythm score to battleLepieStates[1]. It then loops back to
 * DanceChoice or, after round 3, shows the result. Index 1 of readys and battleLepieStates is the
 * local side; index 0 is the other side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DanceBattle
{
    public class DanceBattleControl : MonoBehaviour
    {
        [Header("UI/Control")]

        [SerializeField]
        DanceChoiceControl danceChoiceControl;

        [SerializeField]
        NewRhythmControl rhytymGameControl;

        [SerializeField]
        UnityEngine.UI.Text noticeText;

        [Header("UI/Choice")]

        [SerializeField]
        Timer timer;

        [SerializeField]
        UI_Notice ui_notice;

        [SerializeField]
        BattleLepieState[] battleLepieStates;

        [Header("UI/Result")]

        [SerializeField]
        DanceBattleResult winResult;

        [SerializeField]
        DanceBattleResult loseResult;

        [Header("UIAnimator")]

        [SerializeField]
        DanceBattleUI danceBattleUI;

        [Header("WorldObject")]

        [SerializeField]
        LepieDanceTest[] lepieDance;

        [SerializeField]
        Animator cameraAnimator;

        // Start is called before the first frame update
        void Start()
        {
            StartCoroutine(DanceChoice());
        }

        /// <summary>
        /// Both are set by DanceReady. If no choice arrived, GetRandomDance fills myDance from the
        /// deck, so myDance is non-null from the second round on.
        /// </summary>
        private int[] myDance;
        private int[] enemyDance;

        /// <summary>
        /// Rhythmgame increments this after each rhythm game, so rounds 1 to 3 are played and it
        /// ends at 4 when the result opens.
        /// </summary>
        private int round = 1;

        /// <summary>
        /// [0] is the other side and [1] the local side. When both are true, the rhythm game starts
        /// before the timer ends.
        /// </summary>
        private bool[] readys = new bool[2];

        /// <summary>
        /// Called at the start of every round, so neither flags nor the ready visuals carry over
        /// from the previous round.
        /// </summary>
        public void ResetReady()
        {
            for(int i = 0; i < readys.Length; ++i)
            {
                readys[i] = false;
            }

            for (int i = 0; i < battleLepieStates.Length; ++i)
            {
                battleLepieStates[i].DeReady();
            }
        }

        public IEnumerator DanceChoice()
        {
            noticeText.text = "round " + round;

            // Round 1 starts both dancers on dance 0. Later rounds show each side's first picked
            // dance, and lepieDance[0] falls back to 0 when the other side never sent a choice.
            if(round == 1)
            {
                lepieDance[0].Dance(0, 100);
                lepieDance[1].Dance(0, 100);
            }
            else
            {
                lepieDance[0].Dance(enemyDance != null ? enemyDance[0] : 0, 100);
                lepieDance[1].Dance(myDance[0], 100);
            }

            NewRhythmScore.Instance.Resetting();
            ResetReady();

            danceChoiceControl.ResetChoice();

            // WaitWhile polls the timer every frame, so the rhythm game starts when the 30 seconds
            // run out even if nobody is ready.
            timer.TimeCount(30);

            yield return new WaitWhile(() => timer.IsCounting);
            StartCoroutine(Rhythmgame());
        }

        public void Ready(bool _me)
        {
            if (_me)
                readys[1] = true;
            else
                readys[0] = true;
        }

        /// <summary>
        /// StopAllCoroutines halts the DanceChoice that is still waiting on the timer. Without it,
        /// that coroutine would start a second Rhythmgame when the timer ends.
        /// </summary>
        public void DanceReady(bool _me, int[] _dance)
        {
            Ready(_me);
            if(_me)
            {
                myDance = _dance;
            }
            else
            {
                Debug.Log("dkdkkdkdkdkdkkd");
                enemyDance = _dance;
            }

            if(readys[0] && readys[1])
            {
                StopAllCoroutines();
                StartCoroutine(Rhythmgame());
            }
        }

        /// <summary>
        /// Reused buffer: every call overwrites and returns this same five-element array.
        /// </summary>
        int[] randomDance = new int[5];

        /// <summary>
        /// Samples with replacement. With myDance {201, 205, 207}, each of the five slots is a
        /// uniform pick from those three, so repeats are possible.
        /// </summary>
        public int[] GetRandomDance()
        {
            // 고르기 전에 시간이 다 되면 덱의 춤에서
            if (myDance == null) myDance = System.Array.FindAll(DanceChoiceControl.DanceList, _dance => _dance != -1);
            for(int i = 0; i < randomDance.Length; ++i)
            {
                randomDance[i] = myDance[Random.Range(0, myDance.Length)];
            }

            return randomDance;
        }

        public IEnumerator Rhythmgame()
        {
            // Stops the countdown when Rhythmgame was entered early through DanceReady.
            timer.StopAllCoroutines();
            CameraSet(1);
            danceBattleUI.SetDanceChoiceAnimator(false);
            danceBattleUI.SetRhythmGameAniamtor(true);

            // Gives the UI animators 1.5 s to switch panels before notes begin.
            yield return new WaitForSeconds(1.5f);

            // The routine runs on rhytymGameControl's own MonoBehaviour, so this component's
            // StopAllCoroutines does not cut it off.
            rhytymGameControl.StartCoroutine(rhytymGameControl.DanceRoutine(GetRandomDance()));

            yield return new WaitWhile(()=> rhytymGameControl.IsPlaying);

            // Only the local side's total grows here, from the singleton score of the round just
            // played.
            battleLepieStates[1].AddScore(NewRhythmScore.Instance.Score);

            yield return new WaitForSeconds(1.0f);
            CameraSet(3);
            danceBattleUI.SetRhythmGameAniamtor(false);

            // Rounds 1 and 2 return to choosing. Round 3 waits 2 s and then opens the result.
            if (round < 3)
            {
                round++;
                
                danceBattleUI.SetDanceChoiceAnimator(true);
                
                StartCoroutine(DanceChoice());
            }
            else
            {
                round++;
                yield return new WaitForSeconds(2.0f);
                OpenResult();
            }
        }

        public void OpenResult()
        {
            // A tie counts as a loss, because only a strictly higher local score opens winResult.
            if (battleLepieStates[1].Score > battleLepieStates[0].Score)
            {
                winResult.gameObject.SetActive(true);
            }
            else
            {
                loseResult.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Sets the camera animator's CameraMode integer: 1 during the rhythm game, 3 after it.
        /// </summary>
        public void CameraSet(int _type)
        {
            cameraAnimator.SetInteger("CameraMode", _type);
        }
    }
}
