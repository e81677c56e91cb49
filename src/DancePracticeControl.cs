/*
 * On Start, waits a second, then runs the rhythm game for the one dance held in the static
 * PracticeDance. It waits while that plays, waits another second, and then loads the Main scene.
 */
using System.Collections;
using UnityEngine;

// 춤 연습 : 홈에서 고른 춤 하나를 리듬게임으로 추고 홈으로
public class DancePracticeControl : MonoBehaviour
{
    public static int PracticeDance = 0;

    [SerializeField] private NewRhythmControl rhythmControl;

    private void Start()
    {
        StartCoroutine(PracticeRoutine());
    }

    public IEnumerator PracticeRoutine()
    {
        yield return new WaitForSeconds(1);

        rhythmControl.StartCoroutine(rhythmControl.DanceRoutine(new int[] { PracticeDance }));
        yield return new WaitWhile(() => rhythmControl.IsPlaying);

        yield return new WaitForSeconds(1);
        SceneMove.SceneChange_s("Main");
    }
}
