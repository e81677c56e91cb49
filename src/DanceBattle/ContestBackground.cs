/*
 * Shows one stage backdrop from a set, chosen by a one-based background number. On the home screen
 * the number comes from the current stage's data, and elsewhere from the contest's stage data.
 * Outside the home screen it also decides whether the rank floor shows, and the whole background
 * can be switched on or off on its own.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DanceBattle
{
    public class ContestBackground : MonoBehaviour
    {
        [SerializeField] GameObject background;
        [SerializeField] GameObject[] stageBackgrounds;
        [SerializeField] GameObject rankFloor;
        [SerializeField] bool isHome;

        private void Start()
        {
            if (isHome)
            {
                //1스테이지 전으로 돌아가기.
                if (StageDataContainer.GetNowStage() == 1)
                {
                    // At home on stage 1, every backdrop is hidden and the stage data lookup is
                    // skipped.
                    for (int i = 0; i < stageBackgrounds.Length; i++)
                        stageBackgrounds[i].SetActive(false);

                    return;
                }
                // back ground 번호
                SetStageBackground(StageDataContainer.GetStageData(StageDataContainer.GetNowStage()).stage_background);
            }
            else
                SetStageBackground(DanceContestControl.StageData.stage_background);
        }
        /// <param name="_value"> 배경 번호</param>
        public  void SetStageBackground(int _value)
        {
            // Converts the one-based number to an index. For example, 1 activates element 0, while
            // 0 or a number past the array leaves every backdrop off.
            _value -= 1;
            for (int i = 0; i < stageBackgrounds.Length; i++)
            {
                stageBackgrounds[i].SetActive(i == _value);
            }
            if (isHome)
                return;

            // The rank floor hides for background numbers 7 and 9 (indexes 6 and 8) and shows for
            // any other number; the home screen returns before reaching this line.
            rankFloor.SetActive(!(_value == 6 || _value == 8));
        }

        /// <summary>
        /// 배경 UI를 끔 결과값을 보여줄때 사용
        /// </summary>
        /// <param name="_isActive"></param>
        public  void SetBackground(bool _isActive)
        {
            background.SetActive(_isActive);
        }
    }
}
